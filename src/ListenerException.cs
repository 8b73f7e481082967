/*
 * Signals listener errors raised by MessengerInternal, such as mismatched delegate types.
 */
using System;

public class ListenerException : Exception
{
	public ListenerException(string msg) : base(msg) { }
}
