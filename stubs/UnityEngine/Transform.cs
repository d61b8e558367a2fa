// Stand-in for UnityEngine.Transform, RectTransform and RectTransformUtility (Unity engine): a real parent/child tree with
// sibling order, paths, positions, rotation, scale, anchors and size.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return this.parentTransform; }
			set { this.SetParent(value); }
		}

		public Transform root
		{
			get { return this.parentTransform == null ? this : this.parentTransform.root; }
		}

		public int childCount
		{
			get { return this.children.Count; }
		}

		public Vector3 position
		{
			// Only the parents' positions are added here; parent rotation and scale are ignored,
			// while Unity applies both.
			get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition; }
			set { this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position; }
		}

		public Quaternion rotation
		{
			// This returns only the local rotation, not combined with the parents' rotations as in
			// Unity.
			get { return this.localRotation; }
			set { this.localRotation = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return this.localRotation.eulerAngles; }
			set { this.localRotation = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get { return this.localEulerAngles; }
			set { this.localEulerAngles = value; }
		}

		public Vector3 right
		{
			get { return this.localRotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return this.localRotation * Vector3.up; }
		}

		public Vector3 forward
		{
			get { return this.localRotation * Vector3.forward; }
		}

		public void SetParent(Transform newParent)
		{
			this.SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (this.parentTransform == newParent)
			{
				return;
			}
			Vector3 world = this.position;
			bool wasActive = this.gameObject.activeInHierarchy;
			if (this.parentTransform != null)
			{
				this.parentTransform.children.Remove(this);
			}
			else
			{
				Engine.RemoveRoot(this.gameObject);
			}
			this.parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			else
			{
				Engine.AddRoot(this.gameObject);
			}
			if (worldPositionStays)
			{
				this.position = world;
			}
			if (wasActive != this.gameObject.activeInHierarchy)
			{
				Engine.ActiveChanged(this.gameObject, !wasActive);
			}
		}

		public Transform GetChild(int index)
		{
			return this.children[index];
		}

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				if (part == "")
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.gameObject.name == part && !child.destroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					// Under a placeholder GameObject, a missing child is created on demand;
					// Unity's Find returns null for any missing child.
					if (!current.gameObject.placeholder)
					{
						return null;
					}
					next = Engine.MakeChild(current.gameObject, part).transform;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string path)
		{
			return this.Find(path);
		}

		public int GetSiblingIndex()
		{
			return this.parentTransform == null ? 0 : this.parentTransform.children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			if (this.parentTransform != null)
			{
				List<Transform> list = this.parentTransform.children;
				list.Remove(this);
				list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
			}
		}

		public void SetAsFirstSibling()
		{
			this.SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			this.SetSiblingIndex(int.MaxValue);
		}

		public void DetachChildren()
		{
			foreach (Transform child in this.children.ToArray())
			{
				child.SetParent(null);
			}
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
			{
				if (t == other)
				{
					return true;
				}
			}
			return false;
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return this.localRotation * direction;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			// This ignores rotation and scale; Unity applies both when mapping a point, and in
			// InverseTransformPoint below.
			return this.position + point;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return point - this.position;
		}

		public void Translate(Vector3 translation)
		{
			// The offset is added along the parent's axes; Unity's default Translate moves along
			// this transform's own rotated axes.
			this.localPosition += translation;
		}

		public void Rotate(Vector3 eulers)
		{
			this.localEulerAngles += eulers;
		}

		public IEnumerator GetEnumerator()
		{
			return this.children.ToArray().GetEnumerator();
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(this.localPosition.x, this.localPosition.y); }
			set { this.localPosition = new Vector3(value.x, value.y, this.localPosition.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return this.localPosition; }
			set { this.localPosition = value; }
		}

		public Rect rect
		{
			get { return new Rect(-this.pivot.x * this.sizeDelta.x, -this.pivot.y * this.sizeDelta.y, this.sizeDelta.x, this.sizeDelta.y); }
		}

		public Vector2 offsetMin
		{
			get { return this.anchoredPosition - Vector2.Scale(this.sizeDelta, this.pivot); }
			set
			{
				Vector2 max = this.offsetMax;
				this.sizeDelta = max - value;
				this.anchoredPosition = value + Vector2.Scale(this.sizeDelta, this.pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return this.anchoredPosition + Vector2.Scale(this.sizeDelta, Vector2.one - this.pivot); }
			set
			{
				Vector2 min = this.offsetMin;
				this.sizeDelta = value - min;
				this.anchoredPosition = min + Vector2.Scale(this.sizeDelta, this.pivot);
			}
		}

		public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size)
		{
			if (axis == RectTransform.Axis.Horizontal)
			{
				this.sizeDelta = new Vector2(size, this.sizeDelta.y);
			}
			else
			{
				this.sizeDelta = new Vector2(this.sizeDelta.x, size);
			}
		}

		public enum Axis
		{
			Horizontal,
			Vertical
		}
	}

	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera camera)
		{
			Rect r = rect.rect;
			Vector3 p = rect.position;
			return screenPoint.x >= p.x + r.x && screenPoint.x <= p.x + r.x + r.width && screenPoint.y >= p.y + r.y && screenPoint.y <= p.y + r.y + r.height;
		}
	}
}
