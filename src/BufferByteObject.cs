/// <summary>
/// Records where one named entry sits in ByteBuffer's shared array, as its start offset and byte
/// count.
/// </summary>
public class BufferByteObject
{
	public string name;

	public int startIndex;

	public int length;

	public BufferByteObject(string name)
	{
		this.name = name;
	}

	public BufferByteObject(string name, int startIndex, int length)
		: this(name)
	{
		this.startIndex = startIndex;
		this.length = length;
	}
}
