/*
 * Clones a value by serializing it with StSerializer and deserializing the bytes; a
 * non-serializable type throws, and null returns default.
 */
using UnityEngine;
using System;

public static class DeepCopy
{
	public static T DeepClone<T>(this T source)
	{
		if (!typeof(T).IsSerializable) {
			throw new ArgumentException("The type must be serializable.", "source");
		}
		
		if (object.ReferenceEquals(source, null)) {
			return default(T);
		}
		
		return (T)StSerializer.DeserializeObj(StSerializer.SerializeObj(source));
	}
}
