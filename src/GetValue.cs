/*
 * Extension readers for SerializationInfo that copy a keyed value into a ref target and swallow
 * any exception. A missing key or an unconvertible value therefore leaves the target holding
 * whatever it already had, so callers should preset defaults before reading.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
public static class GetValue {

	public static void MyGetObject<T>(this SerializationInfo info , ref T target , string key)
	{
		try{
			// The value is fetched as object and then cast, so a stored value of another type
			// throws InvalidCastException, which the catch absorbs.
			target = (T)info.GetValue(key , typeof(object));
		}
		catch{}
	}
	public static void MyGetBool(this SerializationInfo info , ref bool target , string key)
	{
		try{
			target = info.GetBoolean(key);
		}
		catch{}
	}
	public static void MyGetByte(this SerializationInfo info , ref byte target , string key)
	{
		try{
			target = info.GetByte(key);
		}
		catch{}
	}
	public static void MyGetEnum<T>(this SerializationInfo info , ref T target , string key)
	{
		try{
			// The stored value is read as a byte and then mapped to T's enum value; a failed read
			// or conversion leaves target unchanged.
			target = (T)Enum.ToObject(typeof(T) , info.GetByte(key));
		}
		catch{}
	}
	public static void MyGetInt(this SerializationInfo info , ref int target , string key)
	{
		try{
			target = info.GetInt32(key);
		}
		catch{}
	}
	public static void MyGetFloat (this SerializationInfo info , ref float target , string key)
	{
		try{
			target = info.GetSingle(key);
		}
		catch{}
	}
	public static void MyGetLong (this SerializationInfo info , ref long target , string key)
	{
		try{
			target = info.GetInt64(key);
		}
		catch{}
	}
	public static void MyGetString (this SerializationInfo info , ref string target , string key)
	{
		try{
			target = info.GetString(key);
		}
		catch{}
	}
}
