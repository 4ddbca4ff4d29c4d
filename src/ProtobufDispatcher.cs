using System;
using System.IO;
using System.Collections.Generic;

// 协议分发：按消息ID登记回复类型和回调，收到包后反序列化并回调
public class ProtobufDispatcher
{
	private static ProtobufDispatcher m_instance;
	private Dictionary<int, Type> m_types = new Dictionary<int, Type>();
	private Dictionary<int, ProtobufCallback> m_callbacks = new Dictionary<int, ProtobufCallback>();
	private ProtoModelSerializer m_serializer = new ProtoModelSerializer();

	public static ProtobufDispatcher getInstance()
	{
		if (m_instance == null)
			m_instance = new ProtobufDispatcher();
		return m_instance;
	}

	/// <summary>
	/// Registering a messageID again replaces both its type and its callback. The two dictionaries
	/// are only filled here, so they always share the same keys.
	/// </summary>
	internal void RegisterMessageCallback<T>(ProtobufCallbackT<T>.MessageCallback callback, int messageID)
	{
		m_types[messageID] = typeof(T);
		m_callbacks[messageID] = new ProtobufCallbackT<T>(callback);
	}

	/// <summary>
	/// 没人登记的消息ID直接忽略
	/// </summary>
	public void OnMessage(SocketModel model)
	{
		ProtobufCallback callback;
		if (!m_callbacks.TryGetValue(model.messageID, out callback))
			return;
		// A null payload is read as an empty stream, so a message with no body still reaches its
		// callback.
		using (MemoryStream ms = new MemoryStream(model.message ?? new byte[0]))
		{
			// The key is known to exist here because RegisterMessageCallback fills m_types
			// together with m_callbacks.
			object msg = m_serializer.Deserialize(ms, null, m_types[model.messageID]);
			callback.OnMessage(msg);
		}
	}
}
