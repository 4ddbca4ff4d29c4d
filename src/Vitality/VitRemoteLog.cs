/*
 * Forwards every Unity log message to a remote HTTP collector. The lazily created instance
 * survives scene loads. The first start call registers a Unity log callback; after that, start and
 * stop just switch forwarding on and off and set the target host and port. Each log becomes a form
 * post to /log on that host, carrying the message prefixed with the user's guid, the stack trace
 * and the log type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace Vitality
{
public class VitRemoteLog : MonoBehaviour
{
	private static VitRemoteLog _instance;

	public static VitRemoteLog Instance
	{
		get
		{
			if (!_instance)
				{
					GameObject container = new GameObject();
					container.AddComponent<VitRemoteLog>();
					container.name = "VitRemoteLog";
					
					// DontDestroyOnLoad keeps log forwarding running across scene changes.
					DontDestroyOnLoad(container);

					_instance = container.GetComponent<VitRemoteLog>();
				}
			
			return _instance;
		}
	}

	private string m_app;
	private bool m_sending;
	private string m_host;
	private int m_port;

    void Init()
    {
        // bInit makes sure the log callback is registered only once, however many times start is
        // called.
        if (!bInit)
        {
            bInit = true;
            m_app = Application.platform.ToString();
            Application.RegisterLogCallback(UnityLogHandler);
        }
    }

	public void start(string host, int port)
	{
        Init();

		m_host = host;
		m_port = port;
		// Calling start again only changes the destination; it does not register the callback a
		// second time.
		m_sending = true;
	}

	IEnumerator POST(Dictionary<string, string> post)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> post_arg in post)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}

		// The URL is built on every send, so a later start call sends new logs to the new host.
		string httpHost = "http://" + m_host + ":" + m_port + "/log";
		WWW www = new WWW(httpHost, form);
		yield return www;
	}

	void SendLog(LogItem log)
	{
		// After stop, the callback stays registered but drops every log.
		if (m_sending)
		{
			// Each log starts its own coroutine, and the response is not checked.
			StartCoroutine(POST(log.ToJsonString()));
		}
	}
	
	public void stop()
	{
		m_sending = false;
	}

	void UnityLogHandler(string logString, string stackTrace, LogType type)
	{
		LogItem log = new LogItem ();

		log.log = logString;
		log.stack = stackTrace;
		log.type = type;

		SendLog(log);
	}

    bool bInit = false;

	struct LogItem
	{
		public string log;
		public string stack;
		public LogType type;

		public Dictionary<string, string> ToJsonString()
		{
			Dictionary<string, string> log_json = new Dictionary<string, string>();

			// Each message is prefixed with UserData.instance.guid so the collector can group logs
			// by user.
			string _log = UserData.instance.guid + " : " + this.log;
			log_json.Add("log", _log);
			log_json.Add("stack", this.stack);
			log_json.Add("type", this.type.ToString());		

			return log_json;
		}
	}
}
}
