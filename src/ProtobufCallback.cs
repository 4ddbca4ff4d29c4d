/*
 * Adapts a typed message handler to a callback that takes an untyped object. The generic subclass
 * casts the object to T and forwards it; a value of the wrong type makes the cast throw.
 */
using ProtoBuf;

class ProtobufCallback
{
	public ProtobufCallback()
	{
	}	
	
	public virtual int OnMessage(object message)
	{
		// Without a typed callback, the base class returns 1.
		return 1;
	}
}

class ProtobufCallbackT<T>: ProtobufCallback
{
	public delegate int MessageCallback(T message);
	private MessageCallback callback_;
	public ProtobufCallbackT(MessageCallback callback)
	{
		callback_ = callback;
	}
	public override int OnMessage(object message)
	{
		T msg = (T)message;
		return callback_(msg);
	}
}
