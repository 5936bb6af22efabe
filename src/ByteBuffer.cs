/*
 * Keeps file contents in one large static byte array, appending each entry at the end and tracking
 * its name, offset and length in a list. SetSize must come before Initialize, and until Initialize
 * runs the other calls do nothing or return null or false. Reads return copies.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

public static class ByteBuffer {

	private static byte[] buffer;

	private static List< BufferByteObject > bufferedObjects = new List<BufferByteObject>();

	private static int currentEndIndex;

	/// <summary>
	/// In megabytes: the default 100 gives 104,857,600 bytes at Initialize.
	/// </summary>
	private static int _size = 100;

	/// <summary>
	/// Growth step in megabytes, used when an add does not fit.
	/// </summary>
	private static int _expandSize = 25;

	public static bool _isInited = false;

	public static int Size
	{
		get
		{
			return _size;
		}
		private set
		{
			_size = value;
		}
	}

	public static float UsedPercent
	{
		get
		{
			return (float)currentEndIndex / (float)buffer.Length * 100f;
		}
	}

	public static float FreePercent
	{
		get
		{
			return 100f - UsedPercent;
		}
	}

	public static void SetSize(int size)
	{
		if (!_isInited)
		{
			Size = size;
		}
	}

	public static void Initialize()
	{
		if (!_isInited)
		{
			_isInited = true;
			buffer = new byte[Size * 1024 * 1024];
		}
	}

	public static void AddBytes(string fileName, byte[] bytes)
	{
		if (_isInited && bytes != null && bytes.Length >= 1)
		{
			// Grows in whole steps until the entry fits: with 100 MB allocated, 99 MB used and 30
			// MB to add, it grows to 125 MB, then 150 MB.
			while (currentEndIndex + bytes.Length > buffer.Length)
			{
				ExpandBufferInternal();
			}

			// A repeated name gets another entry, and lookups find the first one added.
			BufferByteObject bufferByteObject = new BufferByteObject(fileName, currentEndIndex, bytes.Length);
			bufferedObjects.Add(bufferByteObject);
			Array.Copy(bytes, 0, buffer, currentEndIndex, bytes.Length);
			currentEndIndex += bytes.Length;
		}
	}

	public static bool HasBytes(string fileName)
	{
		if (!_isInited)
		{
			return false;
		}

		BufferByteObject bufferByteObject = GetBufferByteObject(fileName);
		return bufferByteObject != null && bufferByteObject.length > 0;
	}

	public static byte[] GetBytes(string fileName, bool autoAddIfNotExists = false)
	{
		if (!_isInited)
		{
			return null;
		}

		BufferByteObject bufferByteObject = GetBufferByteObject(fileName);
		if (bufferByteObject == null || bufferByteObject.length == 0)
		{
			if (!autoAddIfNotExists)
			{
				return null;
			}
			// The name is read as a file path; if the file is missing or unreadable, nothing is
			// added and the second call returns null.
			AddBytes(fileName, ReadFile(fileName));
			return GetBytes(fileName, autoAddIfNotExists: false);
		}

		byte[] array = new byte[bufferByteObject.length];
		Array.Copy(buffer, bufferByteObject.startIndex, array, 0, bufferByteObject.length);
		return array;
	}

	public static void RemoveBytes(string fileName)
	{
		if (!_isInited)
		{
			return;
		}

		BufferByteObject bufferByteObject = GetBufferByteObject(fileName);
		if (bufferByteObject != null && bufferByteObject.length != 0)
		{
			// Rebuilds the array from the parts before and after the entry, so the array also
			// shrinks by the entry's length. Example: A at 0 len 10, B at 10 len 5, C at 15 len
			// 20; removing B moves C to 10.
			byte[] array = new byte[bufferByteObject.startIndex];
			Array.Copy(buffer, 0, array, 0, array.Length);
			byte[] array2 = new byte[buffer.Length - bufferByteObject.startIndex - bufferByteObject.length];
			Array.Copy(buffer, bufferByteObject.startIndex + bufferByteObject.length, array2, 0, array2.Length);
			buffer = array.Concat(array2).ToArray();
			currentEndIndex -= bufferByteObject.length;
			bufferedObjects.Remove(bufferByteObject);
			foreach (BufferByteObject item in bufferedObjects)
			{
				if (item.startIndex > bufferByteObject.startIndex)
				{
					item.startIndex -= bufferByteObject.length;
				}
			}
		}
	}

	private static BufferByteObject GetBufferByteObject(string fileName)
	{
		return bufferedObjects.Find((BufferByteObject x) => x.name == fileName);
	}

	public static void ExpandBuffer(int increment)
	{
		// Swaps in the caller's step for one growth, then restores the usual step.
		int num = _expandSize;
		_expandSize = increment;
		ExpandBufferInternal();
		_expandSize = num;
	}

	private static void ExpandBufferInternal()
	{
		if (_isInited)
		{
			Array.Resize(ref buffer, buffer.Length + _expandSize * 1024 * 1024);
		}
	}

	private static byte[] ReadFile(string fileName)
	{
		try
		{
			if (File.Exists(fileName))
			{
				byte[] result = File.ReadAllBytes(fileName);
				return result;
			}
			return null;
		}
		catch
		{
			return null;
		}
	}
}
