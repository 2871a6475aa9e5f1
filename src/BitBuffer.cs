using Google.ProtocolBuffers;

public class BitBuffer
{
	private byte[] m_bytes;
	private int m_bitSize;

    public BitBuffer(byte[] bytes, int bitSize)
	{
		m_bytes = bytes;
		m_bitSize = bitSize;
	}

    /// <summary>
    /// One character a byte (ISO-8859-1), so every byte value survives the round trip.
    /// </summary>
    public static string Encode(BitBuffer buff)
	{
        return System.Text.Encoding.GetEncoding(28591).GetString(buff.m_bytes);
	}

    public static BitBuffer Decode(string str, int bitSize)
    {
        byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(str);
        // Text stored before as UTF-8 holds characters past 0xFF (U+FFFD where its bytes were not
        // valid UTF-8), which one byte a character cannot hold; it is read as UTF-8, as it was.
        if (System.Text.Encoding.GetEncoding(28591).GetString(bytes) != str)
            bytes = ByteString.CopyFromUtf8(str).ToByteArray();
        return new BitBuffer(bytes, bitSize);
    }

	/// <summary>
	/// The length must be 1 to 32. At 0 the shift count of 32 is masked to 0, so the whole mask is
	/// returned instead of none.
	/// </summary>
	public static uint KeepHighBits(int len)
	{
		return uint.MaxValue << (32 - len);
	}

    public static uint KeepLowBits(int len)
    {
        return uint.MaxValue >> (32 - len);
    }

    public int Length
	{
		get
		{
            // Counts the whole values of m_bitSize bits that fit. For example, 3 bytes with 4-bit
            // values gives 6.
            return m_bytes.Length * 8 / m_bitSize;
		}
	}
    public int lengthInBit { get { return Length; } }
    public int numOfBits { get { return Length; } }
    public int size { get { return Length; } }
    public int length { get { return Length; } }
    public int capacity { get { return Length; } }

    /// <summary>
    /// Bits are numbered from the most significant bit of each byte. Past the end it returns
    /// defValue instead of throwing.
    /// </summary>
    public bool CheckBit(int idx, bool defValue = false)
    {
        int v = idx >> 3;
        if (v >= m_bytes.Length)
        {
            return defValue;
        }

        int v2 = idx % 8;
        return ((m_bytes[v] & (0x80 >> v2)) != 0);
    }

    /// <summary>
    /// 设置idx位置的位
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="val"></param>
    public void SetBit(int idx, bool val)
    {
        // No bounds check is done, so call Malloc first to grow the buffer.
        int byteOrdinal = idx / 8;
        int bitOffset = idx % 8;

        uint u = m_bytes[byteOrdinal];
        uint bit = 0x80u >> bitOffset;

        if (val)
        {
            u |= bit;
        }
        else
        {
            u &= ~bit;
        }

        m_bytes[byteOrdinal] = (byte)u;
    }

    /// <summary>
    /// get the value of idx
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public uint GetValue(int idx)
    {
        // The first bit of a value is its most significant. For example, with a size of 4, bits
        // 1,0,1,1 read as 11.
        int beginIndex = idx * m_bitSize;
        uint bit = 1;
        uint result = 0;
        for (int j = beginIndex + m_bitSize - 1; j >= beginIndex; j--)
        {
            if (CheckBit(j))
            {
                result |= bit;
            }

            bit <<= 1;
        }
        return result;
    }

    /// <summary>
    /// Only the low m_bitSize bits of val are stored, and the higher bits are dropped.
    /// </summary>
    public void SetValue(int idx, uint val)
    {
		int beginIndex = idx * m_bitSize;
        uint bit = 1;
        for (int j = beginIndex + m_bitSize - 1; j >= beginIndex; j--, bit <<= 1)
        {
            SetBit(j, ((val & bit) == 0) ? false : true);
        }
    }

    public void Malloc(int size, bool concat = true)
	{
        // With concat, the buffer grows by size bytes. Otherwise size is the total, and the buffer
        // never shrinks. Existing bytes are copied and the new ones are zero.
        int s = (concat == false) ? size : m_bytes.Length + size;
        if (s <= m_bytes.Length)
            return;

        byte[] newBytes = new byte[s];
        for (int i = 0; i < m_bytes.Length; ++i)
            newBytes[i] = m_bytes[i];
        m_bytes = newBytes;
	}

	/// <summary>
	/// Gets the bytes.
	/// </summary>
	/// <value>The bytes.</value>
	public byte[] Bytes
	{
		get
		{
			return m_bytes;
		}
	}
}
