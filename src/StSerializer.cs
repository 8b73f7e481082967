/*
 * Turns objects and typed lists into byte arrays and back. SerializeObj and DeserializeObj wrap
 * BinaryFormatter over a MemoryStream. The Serialize overloads pack lists in a fixed layout, and
 * the To methods read that layout back into the type it was written from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Buffers.Binary;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

/// <summary>
/// Objects go through BinaryFormatter. Pack payloads are one byte per byte, sbyte or bool, four
/// little-endian bytes per int or float, and UTF-8 for strings.
/// </summary>
public static class StSerializer
{
	public static byte[] SerializeObj(object obj)
	{
		using(MemoryStream stream = new MemoryStream())
		{
			new BinaryFormatter().Serialize(stream, obj);
			// ToArray returns only the written length, not the stream's larger buffer.
			return stream.ToArray();
		}
	}

	public static object DeserializeObj(byte[] data)
	{
		// A missing save gives null; an array that is not a BinaryFormatter stream still throws
		// SerializationException.
		if(data == null) return null;

		using(MemoryStream stream = new MemoryStream(data))
		{
			return new BinaryFormatter().Deserialize(stream);
		}
	}

	public static byte[] Serialize(List<byte> data)
	{
		return data.ToArray();
	}
	public static byte[] Serialize(List<sbyte> data)
	{
		byte[] bytes = new byte[data.Count];
		// The cast keeps the bits: -1 becomes 255, and ToSBytes turns 255 back into -1.
		for(int i = 0; i < bytes.Length; i++) bytes[i] = (byte)data[i];
		return bytes;
	}
	public static byte[] Serialize(List<bool> data)
	{
		byte[] bytes = new byte[data.Count];
		// ToBools reads any nonzero byte as true, not only 1.
		for(int i = 0; i < bytes.Length; i++) bytes[i] = (byte)(data[i] ? 1 : 0);
		return bytes;
	}
	public static byte[] Serialize(List<int> data)
	{
		byte[] bytes = new byte[data.Count * 4];
		// Value i starts at offset i*4: [1, 256] gives 01 00 00 00 00 01 00 00.
		for(int i = 0; i < data.Count; i++) BinaryPrimitives.WriteInt32LittleEndian(bytes.AsSpan(i * 4), data[i]);
		return bytes;
	}
	public static byte[] Serialize(List<float> data)
	{
		byte[] bytes = new byte[data.Count * 4];
		for(int i = 0; i < data.Count; i++) BinaryPrimitives.WriteSingleLittleEndian(bytes.AsSpan(i * 4), data[i]);
		return bytes;
	}
	public static byte[] Serialize(string data)
	{
		// A null string throws ArgumentNullException.
		return Encoding.UTF8.GetBytes(data);
	}

	public static List<sbyte> ToSBytes(byte[] data)
	{
		List<sbyte> list = new List<sbyte>(data.Length);
		foreach(byte b in data) list.Add((sbyte)b);
		return list;
	}
	public static List<bool> ToBools(byte[] data)
	{
		List<bool> list = new List<bool>(data.Length);
		foreach(byte b in data) list.Add(b != 0);
		return list;
	}
	public static List<int> ToInts(byte[] data)
	{
		List<int> list = new List<int>(data.Length / 4);
		// The loop stops once fewer than 4 bytes remain, so a 10-byte array gives 2 ints and the
		// last 2 bytes are dropped.
		for(int i = 0; i + 4 <= data.Length; i += 4) list.Add(BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(i)));
		return list;
	}
	public static List<float> ToFloats(byte[] data)
	{
		List<float> list = new List<float>(data.Length / 4);
		for(int i = 0; i + 4 <= data.Length; i += 4) list.Add(BinaryPrimitives.ReadSingleLittleEndian(data.AsSpan(i)));
		return list;
	}
	public static string ToString(byte[] data)
	{
		return Encoding.UTF8.GetString(data);
	}
}
