/*
 * A serializable UnityEvent whose listeners each receive a single argument of type object.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class EventObject : UnityEvent<object>
{
}
