// Stand-in for the game server and the login server (the game's OFFLINE_GAME_HOST 127.0.0.1:36500 and OFFLINE_LOGIN_HOST 127.0.0.1:30000):
// game host = HTTP POST of frames [int length][int id][protobuf] (big-endian), answered by frames id + 1 (30001 for an error);
// login host = form POST under /api/user/, JSON reply. State lives in memory, per account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ElvoFen;

public static partial class GameServer
{
	public const int GamePort = 36500, LoginPort = 30000;
	static HttpListener listener;
	static readonly object gate = new object();
	static Action<string> log = s => { };
	static readonly Dictionary<string, (Type type, Func<Player, object, object> run)> paths = new Dictionary<string, (Type, Func<Player, object, object>)>();

	static void On<T>(string path, Func<Player, T, object> run) { paths[path] = (typeof(T), (p, o) => run(p, (T)o)); }

	public static void Main(string[] args)
	{
		log = Console.WriteLine;
		if (!Start()) { Console.Error.WriteLine("ports " + GamePort + "/" + LoginPort + " are in use"); Environment.Exit(1); }
		Console.WriteLine("game server on http://127.0.0.1:" + GamePort + ", login server on http://127.0.0.1:" + LoginPort);
		var stop = new ManualResetEventSlim();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
		AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
		Task.Run(() => { string line; while ((line = Console.ReadLine()) != null) Operate(line); });
		stop.Wait();
		Stop();
	}

	// The operator's console: `mail UID TITLE CONTENT [REWARD]`, `notice TEXT`, `activity ID TYPE CONTENT` (words separated by tabs when they hold spaces).
	static void Operate(string line)
	{
		string[] w = line.Split(line.Contains('\t') ? '\t' : ' ');
		if (w[0] == "mail" && w.Length >= 4) SendMail(int.Parse(w[1]), w[2], w[3], w.Length > 4 ? w[4] : "");
		else if (w[0] == "notice" && w.Length >= 2) PostNotice(line.Substring(7));
		else if (w[0] == "activity" && w.Length >= 4) AddActivity(new Activity { activityId = int.Parse(w[1]), type = int.Parse(w[2]), content = w[3] });
		else { Console.WriteLine("unknown: " + line); return; }
		Console.WriteLine("done: " + line);
	}

	// Starts both hosts once per process; false if the ports are taken (by another running stand-in, for example).
	public static bool Start(int gamePort = GamePort, int loginPort = LoginPort)
	{
		lock (gate)
		{
			if (listener != null) return true;
			if (paths.Count == 0) Register();
			var l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + gamePort + "/");
			l.Prefixes.Add("http://127.0.0.1:" + loginPort + "/");
			try { l.Start(); } catch (HttpListenerException) { return false; }
			listener = l;
			Task.Run(() => Serve(l, loginPort));
			return true;
		}
	}

	public static void Stop()
	{
		lock (gate) { if (listener != null) { listener.Close(); listener = null; } }
	}

	static async Task Serve(HttpListener l, int loginPort)
	{
		while (l.IsListening)
		{
			HttpListenerContext c;
			try { c = await l.GetContextAsync(); } catch (Exception) { return; }
			_ = Task.Run(() => Answer(c, loginPort));
		}
	}

	// Always HTTP 200: the game drops a reply with an HTTP error silently.
	static void Answer(HttpListenerContext c, int loginPort)
	{
		byte[] reply;
		try
		{
			var body = new MemoryStream();
			c.Request.InputStream.CopyTo(body);
			string path = c.Request.Url.AbsolutePath;
			lock (gate)
				reply = c.Request.Url.Port == loginPort ? Encoding.UTF8.GetBytes(Login(path, Form(Encoding.UTF8.GetString(body.ToArray()))))
					: Frames(path, body.ToArray());
		}
		catch (Exception e) { log("error: " + e); reply = new byte[0]; }
		c.Response.StatusCode = 200;
		c.Response.ContentLength64 = reply.Length;
		c.Response.OutputStream.Write(reply, 0, reply.Length);
		c.Response.Close();
	}

	static byte[] Frames(string path, byte[] data)
	{
		var outp = new MemoryStream();
		for (int pos = 0; pos + 8 <= data.Length;)
		{
			int len = Int(data, pos), id = Int(data, pos + 4);
			if (len < 0 || pos + 8 + len > data.Length) break;
			var body = new MemoryStream(data, pos + 8, len);
			pos += 8 + len;
			if (!paths.TryGetValue(path, out var h)) { log(path + " " + id + ": no such path"); continue; }
			object req = new ProtoModelSerializer().Deserialize(body, null, h.type);
			// A request that carries a token the login host never gave out gets HttpErrorCode 1003 (empty) or 1301 (not verified).
			var tok = h.type.GetProperty("token");
			string token = tok == null ? null : (string)tok.GetValue(req);
			Player p = PlayerOf(token);
			object rep = tok != null && p == null ? Error(string.IsNullOrEmpty(token) ? 1003 : 1301) : h.run(p, req);
			int repId = rep is MsgErrorCodeRep ? (int)GAME_PROTOCOL_MSG_ID.ID_S2C_ERROR_CODE : id + 1;
			log(path + " " + id + " -> " + repId);
			var ms = new MemoryStream();
			new ProtoModelSerializer().Serialize(ms, rep);
			WriteInt(outp, (int)ms.Length);
			WriteInt(outp, repId);
			ms.WriteTo(outp);
		}
		return outp.ToArray();
	}

	static int Int(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	static void WriteInt(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

	// An error frame; the game shows str (or "Error : code"); codes 20005, 20025, 20027, 20029 have their own tips.
	static MsgErrorCodeRep Error(int code) { return new MsgErrorCodeRep { code = code, type = 0 }; }

	// ---- login host -------------------------------------------------------------------------

	class Account { public int uid; public string token, email, password, boundDevice; }
	static readonly List<Account> accounts = new List<Account>();
	static readonly Dictionary<string, Account> devices = new Dictionary<string, Account>();
	static int nextUid = 10001;

	static Account NewAccount()
	{
		var a = new Account { uid = nextUid++, token = Guid.NewGuid().ToString("N") };
		accounts.Add(a);
		return a;
	}

	static Dictionary<string, string> Form(string text)
	{
		var d = new Dictionary<string, string>();
		foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? "" : pair.Substring(eq + 1);
			d[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
		}
		return d;
	}

	// Codes as the game's HttpErrorCode lists them: 1000 device id, 1002 gameid empty, 1004 email, 1005 password, 1200 account exists, 1304 email not registered, 1305 wrong password.
	static string Login(string path, Dictionary<string, string> f)
	{
		string Get(string k) { return f.TryGetValue(k, out var v) ? v : ""; }
		string email = Get("email").Trim().ToLowerInvariant(), password = Get("password");
		Account known = accounts.Find(a => a.email != null && a.email == email);
		log(path);
		if (Get("gameid") == "") return Fail(1002);
		switch (path)
		{
			case "/api/user/guest":
			case "/api/user/login":
				string device = Get("deviceid");
				if (device == "") return Fail(1000);
				// A device comes back as the account last registered or logged in on it, else as its own guest.
				if (!devices.TryGetValue(device, out Account g)) devices[device] = g = NewAccount();
				return Ok(g);
			case "/api/user/mail":
				if (email == "") return Fail(1004);
				return "{\"querySuccess\":1,\"result\":" + (known == null ? "true" : "false") + "}";
			case "/api/user/register":
				if (email == "") return Fail(1004);
				if (password == "") return Fail(1005);
				if (known != null) return Fail(1200);
				Account r = NewAccount();
				r.email = email;
				r.password = password;
				devices[Get("deviceid")] = r;
				return Ok(r);
			case "/api/user/check":
				if (known == null) return Fail(1304);
				if (known.password != password) return Fail(1305);
				devices[Get("deviceid")] = known;
				return Ok(known);
		}
		return Fail(1001);
	}

	static string Ok(Account a) { return "{\"querySuccess\":1,\"account\":{\"token\":\"" + a.token + "\",\"uid\":" + a.uid + "}}"; }
	static string Fail(int code) { return "{\"querySuccess\":0,\"code\":" + code + "}"; }
}
