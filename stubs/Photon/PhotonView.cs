// Stand-in for Photon PUN's view, RPC attribute, stream and Photon.MonoBehaviour: RPCs run locally at once.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonView : UnityEngine.MonoBehaviour
{
	public int viewID;
	/// <summary>
	/// Always true here; PUN answers true only for views the local player owns.
	/// </summary>
	public bool isMine { get { return true; } }

	public void RPC(string methodName, PhotonTargets target, params object[] args)
	{
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
		args = args ?? new object[0];
		bool found = false;
		foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
		{
			object[] call;
			MethodInfo m = Find(mb.GetType(), methodName, args, out call);
			if (m == null) continue;
			found = true;
			try { m.Invoke(mb, call); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
		if (!found) Debug.Log("PhotonView " + viewID + " has no [PunRPC] method " + methodName);
	}

	static MethodInfo Find(Type type, string name, object[] args, out object[] call)
	{
		const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(f))
				if (m.Name == name && m.IsDefined(typeof(PunRPC), false) && Fits(m.GetParameters(), args, out call))
					return m;
		call = null;
		return null;
	}

	static bool Fits(ParameterInfo[] ps, object[] args, out object[] call)
	{
		call = new object[ps.Length];
		if (args.Length > ps.Length) return false;
		for (int i = 0; i < ps.Length; i++)
		{
			Type pt = ps[i].ParameterType;
			if (i >= args.Length)
			{
				if (!ps[i].HasDefaultValue) return false;
				call[i] = ps[i].DefaultValue;
			}
			else if (args[i] == null ? pt.IsValueType && Nullable.GetUnderlyingType(pt) == null : !pt.IsInstanceOfType(args[i])) return false;
			else call[i] = args[i];
		}
		return true;
	}
}

// Nothing crosses the wire on a server of one player: writes go nowhere, reads leave the value as it is.
public class PhotonStream
{
	public PhotonStream(bool write) { isWriting = write; }

	public bool isWriting { get; private set; }

	/// <summary>
	/// Empty here; PUN writes the value when writing and replaces it from the stream when reading.
	/// </summary>
	public void Serialize(ref float v) { }
	public void Serialize(ref Vector3 v) { }
	public void Serialize(ref Quaternion v) { }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}
