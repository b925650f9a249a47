// Stand-in for the Unity engine (not Unity's code): the transform hierarchy and UI rect transforms.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 scale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
		}

		public virtual Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}
		/// <summary>
		/// Only world position and rotation are restored when worldPositionStays is true;
		/// localScale is left unchanged, whereas Unity also adjusts it to keep the world scale.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) { position = p; rotation = r; }
			Engine.Refresh(gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>
		/// Only direct children whose name equals the argument match, so a path such as "a/b" gives
		/// null here, whereas Unity's Find follows slash-separated paths.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

		internal override void Cloned() { children = new List<Transform>(); }
	}

	/// <summary>
	/// A UI object's transform: a rect set by anchors (fractions of the parent's rect) and pixel offsets.
	/// A rect transform without a rect parent fills the screen.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 anchorMin = Vector2.zero;
		public Vector2 anchorMax = Vector2.one;
		public Vector2 offsetMin = Vector2.zero;
		public Vector2 offsetMax = Vector2.zero;

		Rect ParentRect()
		{
			RectTransform p = parent as RectTransform;
			return p == null ? new Rect(0, 0, Screen.width, Screen.height) : p.WorldRect();
		}

		internal Rect WorldRect()
		{
			Rect pr = ParentRect();
			float xMin = pr.x + pr.width * anchorMin.x + offsetMin.x;
			float yMin = pr.y + pr.height * anchorMin.y + offsetMin.y;
			float xMax = pr.x + pr.width * anchorMax.x + offsetMax.x;
			float yMax = pr.y + pr.height * anchorMax.y + offsetMax.y;
			return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}

		/// <summary>
		/// This stub has no pivot: the rect is always centred on the transform, which in Unity
		/// holds only for a pivot of (0.5, 0.5).
		/// </summary>
		public Rect rect
		{
			get { Rect w = WorldRect(); return new Rect(-w.width / 2, -w.height / 2, w.width, w.height); }
		}

		/// <summary>The centre of the rect on screen; moving it shifts both offsets.</summary>
		public override Vector3 position
		{
			get { Rect w = WorldRect(); return new Vector3(w.x + w.width / 2, w.y + w.height / 2, 0); }
			set
			{
				Vector2 delta = (Vector2)(value - position);
				offsetMin += delta;
				offsetMax += delta;
			}
		}
	}
}
