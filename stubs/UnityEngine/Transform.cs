// Stand-in for Unity's engine: Transform, a node with parent and children, local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Transform as a parent/child tree. World position, rotation and scale are
	/// composed from the local values up the parent chain.
	/// </summary>
	public class Transform : Component
	{
		internal Transform up;
		internal readonly List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return (object)up == null ? lp : up.TransformPoint(lp); }
			set { lp = (object)up == null ? value : up.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)up == null ? lr : up.rotation * lr; }
			set { lr = (object)up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return (object)up == null ? ls : Vector3.Scale(up.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform parent { get { return up; } set { SetParent(value); } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }

		public Transform root
		{
			get { Transform t = this; while ((object)t.up != null) t = t.up; return t; }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			p = lr * Vector3.Scale(ls, p) + lp;
			return (object)up == null ? p : up.TransformPoint(p);
		}

		/// <summary>
		/// Unlike Unity, where InverseTransformPoint is public, this stub keeps it internal.
		/// </summary>
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if ((object)up != null) p = up.InverseTransformPoint(p);
			p = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void SetParent(Transform p)
		{
			if ((object)p == (object)up) return;
			for (Transform t = p; (object)t != null; t = t.up) if (t == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			GameObject oldRoot = root.go;
			bool was = EngineHost.Live(go);
			if ((object)up != null) up.kids.Remove(this);
			up = p;
			if ((object)p != null) p.kids.Add(this);
			else { go.keep = oldRoot.keep; go.prefab = oldRoot.prefab; }
			position = wp;
			rotation = wr;
			ls = (object)p == null ? ws : new Vector3(Div(ws.x, p.lossyScale.x), Div(ws.y, p.lossyScale.y), Div(ws.z, p.lossyScale.z));
			EngineHost.Changed(go, was);
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}
	}
}
