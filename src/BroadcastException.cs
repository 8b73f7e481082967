/*
 * Defines an exception type that carries only a message and adds no members of its own.
 */
using System;

public class BroadcastException : Exception
{
	public BroadcastException(string msg) : base(msg) { }
}
