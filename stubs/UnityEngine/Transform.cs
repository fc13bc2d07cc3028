// Stand-in for the Unity engine's Transform and RectTransform (not the real engine): ordered children, local
// position/rotation/scale, world values through the parent chain's TRS matrices.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each transform's local position, rotation and scale together with its parent and its
	/// ordered children. World matrices, position and rotation are rebuilt on every get by walking
	/// up the parent chain. World setters convert the value back into the parent's local space.
	/// SetParent with worldPositionStays restores the world position and rotation, rescales
	/// localScale by the new parent's lossyScale, then reports the activation change. RectTransform
	/// stores anchoredPosition in localPosition x and y, as the pivot's offset from the anchor
	/// point in the parent's rect.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();
		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Matrix4x4 localToWorldMatrix
		{
			get { Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls); return par == null ? m : par.localToWorldMatrix * m; }
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return par == null ? lp : par.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = par == null ? value : par.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) lr = lr * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 f = worldPosition - position;
			if (f.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(f, worldUp);
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }

		// ---- hierarchy ----
		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public Transform root { get { return par == null ? this : par.root; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		/// <summary>
		/// Iterates a snapshot of the children, so reparenting children inside a foreach neither
		/// skips nor adds any. Unity's enumerator instead reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.par) if (t == p) return true; return false; }

		// A child (or "a/b" path below this) by name, active or not.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform hit = null;
				foreach (Transform k in t.kids) if (k.go.name == part) { hit = k; break; }
				if (hit == null) return null;
				t = hit;
			}
			return t;
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == par) return;
			if (p != null && p.IsChildOf(this)) { Debug.LogError("SetParent: a transform can't be parented to its own child."); return; }
			bool was = go.activeInHierarchy;
			Vector3 wp = position, sc = lossyScale;
			Quaternion wr = rotation;
			SetParentRaw(p);
			if (worldPositionStays) {
				position = wp; rotation = wr;
				Vector3 ps = par == null ? Vector3.one : par.lossyScale;
				ls = new Vector3(ps.x != 0 ? sc.x / ps.x : sc.x, ps.y != 0 ? sc.y / ps.y : sc.y, ps.z != 0 ? sc.z / ps.z : sc.z);
			}
			Engine.ActivationChanged(go, was);
		}
		internal void SetParentRaw(Transform p)
		{
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
		}
	}

	// UI rectangle: anchors in the parent rectangle, pivot, anchoredPosition (pivot's offset from the anchor
	// reference point, kept in localPosition) and sizeDelta, with Unity's offsetMin/offsetMax and rect.
	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);
		internal RectTransform() { }

		Vector2 AnchorRef()
		{
			if (!(par is RectTransform p)) return Vector2.zero;
			Rect r = p.rect;
			Vector2 a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
			return new Vector2(r.xMin + r.width * a.x, r.yMin + r.height * a.y);
		}
		public Vector2 anchoredPosition
		{
			get { Vector2 a = AnchorRef(); return new Vector2(lp.x - a.x, lp.y - a.y); }
			set { Vector2 a = AnchorRef(); lp = new Vector3(a.x + value.x, a.y + value.y, lp.z); }
		}
		public Rect rect
		{
			get {
				Vector2 size = sizeDelta;
				if (par is RectTransform p) { Rect r = p.rect; size += Vector2.Scale(anchorMax - anchorMin, new Vector2(r.width, r.height)); }
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set {
				Vector2 d = value - offsetMin;
				sizeDelta -= d;
				anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set {
				Vector2 d = value - offsetMax;
				sizeDelta += d;
				anchoredPosition += Vector2.Scale(d, pivot);
			}
		}
	}
}
