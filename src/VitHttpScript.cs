/*
 * Persistent network helper, kept as a single instance. It sends JSON form posts and GETs that
 * hand the parsed reply to a callback, and binary protobuf posts whose replies are split into
 * framed messages and passed to ProtobufDispatcher. Each request runs as a coroutine on this
 * component. On network errors the requests may show a tip or trigger the iOS third-party login
 * timeout check. Static flags on HttpMsgHandler decide when tips are suppressed.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using ProtoBuf;
using System.IO;

public class VitHttpScript : MonoBehaviour 
{
	
	static VitHttpScript instance;
	static GameObject container;

	/// <summary>
	/// Each frame starts with an 8-byte header: a 4-byte body length followed by a 4-byte message
	/// ID.
	/// </summary>
	private const int MsgHeadSize = 8;  //协议长度 + 消息ID

	public static VitHttpScript GetInstance()
	{
		
		// Creates a hosting GameObject on first use; Awake on the new component also stores itself
		// as the instance.
		if(!instance)
		{
			container = new GameObject();
			container.name = "HttpScript";
			instance = container.AddComponent(typeof(VitHttpScript)) as VitHttpScript;
		}
		return instance as VitHttpScript;
	}
	
	public void Awake()
	{
		instance = this;

		GlobalFunc.InitDefaultRemoteLog();
	}
	
	private void Start()
	{
		// DontDestroyOnLoad keeps this object, and any requests still running, alive across scene
		// loads.
		DontDestroyOnLoad(this);
		HttpMsgHandler.registerHandler();
	}

	public void request(string url, Dictionary<string, string> post, Fn callback, Fn failCB = null, bool bShowTip = false)
	{
		StartCoroutine(POST(url, post, callback, failCB, bShowTip));
	}
	
	public void request(string url, object msg, int messageID, bool bShowTip = false)
	{
		StartCoroutine(POST(url, msg, messageID, bShowTip));
	}
	
	/// <summary>
	///  json 协议request
	/// </summary>
	/// <param name="url"></param>
	/// <param name="post"></param>
	/// <param name="callback"></param>
	/// <returns></returns>
	IEnumerator POST(string url, Dictionary<string, string> post, Fn callback, Fn failCB = null, bool bShowTip = false)
    {
		Debug.Log("VitHttpScript.POST1 : url = " + url);
        WWWForm form = new WWWForm();
        // Every dictionary entry becomes one form field, so callers must pass a non-null
        // dictionary.
        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        WWW www = new WWW(url, form);
        yield return www;
		// On a transport error neither callback nor failCB is called; the only responses are
		// logging and the optional tip or login-timeout check.
		if (www.error != null)
		{
			Debug.LogError("www1 error is :" + www.error);
			if (HttpMsgHandler.bOnIOSThirdpartyLogin)
			{
				HttpMsgHandler.ShowCheckIOSThirdpartyLoginTimeout();
			}
			if (bShowTip)
			{
				UITipManager.instance.ShowNormal("Tip_PleaseCheckNetwork", null, null);		
			}
		}
		else 
		{
			JSONNode ret = JSON.Parse(www.text);
			// The reply must contain querySuccess and, on failure, code, both parsed as ints; a
			// value of 1 means success.
			int querySuccess = int.Parse(ret["querySuccess"].ToString());
			if (querySuccess == 1)
			{
				callback(ret);
			}
			else
			{
				int code = int.Parse(ret["code"].ToString());
				Debug.LogError(code);
				// Codes 1006 and 1007 show no tip and only trigger the iOS login timeout check.
				// Any other code shows its mapped description when bShowTip is set.
				if (code == 1007 ||
					code == 1006)
				{
					if (HttpMsgHandler.bOnIOSThirdpartyLogin)
					{
						HttpMsgHandler.ShowCheckIOSThirdpartyLoginTimeout();
					}
				}
				else if (bShowTip)
				{
					UITipManager.instance.ShowNormal(HttpErrorCode.GetCodeDesc(code), null, null);
				}
			
				// failCB receives the full parsed reply, and only when the server answers with a
				// failure.
				if(failCB != null)
					failCB(ret);
			}
		}
	}

	public void httpGet(string url, Fn callback, bool bShowTip = false)
	{
		StartCoroutine(GET(url, callback, bShowTip));
	}

	/// <summary>
	/// Unlike the JSON POST, this does not inspect querySuccess; any reply that arrives without a
	/// transport error is parsed and handed to callback.
	/// </summary>
	IEnumerator GET(string url, Fn callback, bool bShowTip = false)
	{
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("error is :" + www.error);
			if (bShowTip)
			{
				UITipManager.instance.ShowNormal("Tip_PleaseCheckNetwork", null, null);		
			}
		}
		else
		{
			JSONNode ret = JSON.Parse(www.text);
			callback(ret);
		}
	}
	
	/// <summary>
	/// 异步tcp request
	/// </summary>
	/// <returns>IEnumerator.</returns>
	/// <param name="url">URL.</param>
	/// <param name="msg">Message.</param>
	/// <param name="messageID">MessageID.</param>
	IEnumerator POST(string url, object msg, int messageID, bool bShowTip = false)
	{
		Debug.Log ("VitHttpScript.POST2 : url = " + url + ", messageID = " + messageID);
        
		byte[] data;
		using (MemoryStream ms = new MemoryStream())
		{           
			ProtoModelSerializer serializer = new ProtoModelSerializer();
			serializer.Serialize(ms, msg);
			data = new byte[ms.Length];
			ms.Position = 0;
			ms.Read(data, 0, data.Length);
		}
		
		// Example: a 10-byte serialized message is sent as 18 bytes, made of the length 10, then
		// the message ID, then the 10 body bytes.
		ByteArray arr = new ByteArray();  //sbyte长度 + int消息ID + 数据
		arr.WriteInt(data.Length);
		arr.WriteInt(messageID);
		if (data != null)
			arr.WriteBytes(data);

		
		WWW www = new WWW(url, arr.Buffer);
		
		yield return www;
		
		if (www.error != null)
		{
            Debug.LogError("www2 error is :" + www.error);
			if (bShowTip)
			{
				// The tip is suppressed during an arcade update, or when the achievement and
				// card-info flags are both set.
				if (HttpMsgHandler.isArcadeUpdate)
				{
					;
				}
				else if (HttpMsgHandler.isAchievement &&
					HttpMsgHandler.isCardInfo)
				{
					;
				}
				else 
				{
					UITipManager.instance.ShowNormal("Tip_PleaseCheckNetwork", null, null);
				}
			}
			// These request flags are cleared after every failed binary request, whether or not a
			// tip was shown.
			HttpMsgHandler.isAchievement = false;
			HttpMsgHandler.isCardInfo = false;
			HttpMsgHandler.isArcadeUpdate = false;
		}
		else 
		{
			parseMessage(www.bytes);
		}
	}

	void parseMessage(byte[] bytes)
	{	
		MemoryStream ms = new MemoryStream(bytes,0,bytes.Length);
		ByteArray buffer = new ByteArray(ms);
		
		// A reply may hold several frames back to back; each one is decoded and dispatched in
		// order until the buffer is used up.
		while (buffer.Postion < bytes.Length) 
		{
            int bodyLength = buffer.ReadInt();
			// Postion has already moved 4 bytes past the length, so subtracting 4 and adding the
			// 8-byte header gives the frame's end. Example: with a 30-byte reply and a body of 10,
			// 4+10-4+8=18 fits, and the next frame begins at 18.
			if (buffer.Postion + bodyLength - 4 + MsgHeadSize > bytes.Length) 
			{
                // A frame that would run past the end stops parsing; any frames already dispatched
                // stay handled.
                Debug.LogError("解析消息长度不一致[ "+bodyLength+ " ][ "+bytes.Length+" ]");
				break;
			}
            int messageID = buffer.ReadInt();
			
			SocketModel model = new SocketModel();
			model.bodyLength = bodyLength;
			model.messageID = messageID;
            
			byte[] dataBuf = new byte[bodyLength];
			buffer.ReadBytes(dataBuf,0,(uint)bodyLength);

			model.message = dataBuf;
			// Dispatch happens synchronously inside the loop, so handlers run before the next
			// frame is read.
			ProtobufDispatcher.getInstance().OnMessage(model); 
        }
	}
}


//数据包
public class SocketModel
{
	/// <summary>
	/// bodyLength counts only the message bytes and does not include the 8-byte header.
	/// </summary>
	public int bodyLength;
    public int messageID; // 消息ID
    public byte[] message; // 消息数据（二级制）
	/// <summary>
	/// strData is filled only by the three-argument constructor; frames parsed from binary replies
	/// leave it null.
	/// </summary>
	public string strData;
	
	public SocketModel()
	{
		
	}
	
	public SocketModel(int bodyLength, int messageID, string data)
	{
		this.bodyLength = bodyLength;
		this.messageID = messageID;
		this.strData = data;
	}
	/// <summary>
	/// The text includes strData rather than the binary message bytes.
	/// </summary>
	public string toString()
	{
		return "bodyLength  "+bodyLength+"   msgID  "+messageID+"   msg  "+strData;
	}
	public void setBytesMessage(byte[] msg)
	{
		message = msg;
	}

}
