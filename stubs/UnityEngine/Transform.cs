// Stands in for UnityEngine.Transform: a parent hierarchy with local and world pose, no scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 localPos;
		private Quaternion localRot = Quaternion.identity;

		public Transform parent => parentTransform;

		public Transform root => parentTransform == null ? this : parentTransform.root;

		public Vector3 localPosition { get => localPos; set => localPos = value; }

		public Quaternion localRotation { get => localRot; set => localRot = value; }

		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value.x, value.y, value.z); }

		public Vector3 position
		{
			get => parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos;
			set => localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 up => rotation * Vector3.up;

		public Vector3 right => rotation * Vector3.right;

		/// <summary>
		/// An index out of range throws List's ArgumentOutOfRangeException here; Unity throws a
		/// UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) => children[index];

		/// <summary>Keeps the world pose, as Unity's SetParent(parent) does.</summary>
		public void SetParent(Transform newParent)
		{
			var pos = position;
			var rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			var turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
			if (relativeTo == Space.Self) localRot = localRot * turn;
			else rotation = turn * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void Translate(Vector3 translation) => position = position + TransformDirection(translation);

		public void LookAt(Vector3 worldPosition)
		{
			var dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		internal IEnumerable<Transform> Subtree()
		{
			yield return this;
			foreach (var child in children.ToArray())
				foreach (var t in child.Subtree())
					yield return t;
		}
	}
}
