/*
 * Stand-in for Unity's Transform and RectTransform: position, rotation and scale through the
 * parent chain, children, and a UI rectangle whose anchored position, size and offsets agree.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parentField;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyPlacement(Transform other) {
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			localScale = other.localScale;
			parentField = other.parentField;
			children = other.children;
			foreach(Transform c in children) c.parentField = this;
			if(parentField != null) parentField.children[parentField.children.IndexOf(other)] = this;
		}

		public Transform parent { get { return parentField; } set { SetParent(value); } }
		/// <summary>
		/// root, lossyScale, TransformPoint and InverseTransformPoint are internal here, while
		/// Unity's Transform makes all four public, so scripts outside this assembly cannot reach
		/// them.
		/// </summary>
		internal Transform root { get { Transform t = this; while(t.parentField != null) t = t.parentField; return t; } }

		internal Vector3 lossyScale {
			get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
		}
		public Quaternion rotation {
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		public Vector3 position {
			get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
			set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 p = position;
			Quaternion r = rotation;
			if(parentField != null) parentField.children.Remove(this);
			parentField = newParent;
			if(newParent != null) newParent.children.Add(this);
			if(worldPositionStays) { position = p; rotation = r; }
			Host.Refresh(gameObjectField);
		}

		public Transform FindChild(string path) {
			Transform t = this;
			foreach(string part in path.Split('/')) {
				t = t.children.Find(c => c.gameObjectField.name == part);
				if(t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
	}

	/* A UI rectangle centred on its anchor: anchoredPosition is the local x/y, and the offsets are
	   its edges, so moving an edge resizes it. */
	public sealed class RectTransform : Transform {
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector2 offsetMin {
			// Unity's offsetMin subtracts sizeDelta scaled by the pivot and also depends on the
			// anchors; this stub has neither and always uses half the size.
			get { return anchoredPosition - sizeDelta * 0.5f; }
			set { SetEdges(value, offsetMax); }
		}
		public Vector2 offsetMax {
			get { return anchoredPosition + sizeDelta * 0.5f; }
			set { SetEdges(offsetMin, value); }
		}
		void SetEdges(Vector2 min, Vector2 max) {
			sizeDelta = max - min;
			anchoredPosition = (min + max) * 0.5f;
		}
	}
}
