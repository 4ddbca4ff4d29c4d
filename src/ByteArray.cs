using System.IO;

// 大端字节流，协议包的读写
public class ByteArray
{
	private MemoryStream m_stream;

	public ByteArray()
	{
		m_stream = new MemoryStream();
	}

	public ByteArray(MemoryStream ms)
	{
		m_stream = ms;
	}

	/// <summary>
	/// 已写入的全部字节
	/// </summary>
	public byte[] Buffer
	{
		// ToArray copies the whole contents regardless of Position.
		get { return m_stream.ToArray(); }
	}

	public int Postion
	{
		get { return (int)m_stream.Position; }
		set { m_stream.Position = value; }
	}

	public void WriteInt(int value)
	{
		// Most significant byte first. Example: 258 writes 00 00 01 02.
		m_stream.WriteByte((byte)(value >> 24));
		m_stream.WriteByte((byte)(value >> 16));
		m_stream.WriteByte((byte)(value >> 8));
		m_stream.WriteByte((byte)value);
	}

	public void WriteBytes(byte[] bytes)
	{
		m_stream.Write(bytes, 0, bytes.Length);
	}

	public int ReadInt()
	{
		byte[] b = new byte[4];
		// With fewer than 4 bytes left this throws, and the position has still advanced past what
		// was read.
		if (m_stream.Read(b, 0, 4) < 4)
			throw new EndOfStreamException();
		// Shifting b[0] by 24 restores the sign, so FF FF FF FE reads as -2.
		return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
	}

	public void ReadBytes(byte[] bytes, int offset, uint length)
	{
		int read = 0;
		while (read < length)
		{
			// Read may return fewer bytes than asked, so this loops until length bytes arrive.
			int n = m_stream.Read(bytes, offset + read, (int)length - read);
			if (n <= 0)
				throw new EndOfStreamException();
			read += n;
		}
	}
}
