// Stands in for UnityEngine's camera, renderers, textures, sound and immediate GUI: they only record what would be shown or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public DepthTextureMode depthTextureMode { get; set; }

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main => Engine.components.OfType<Camera>()
			.FirstOrDefault(c => c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset);

		public int pixelWidth => Screen.width;

		public int pixelHeight => Screen.height;

		private float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		private float Aspect => (float)pixelWidth / pixelHeight;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(0.5f + p.x / (p.z * TanHalf * Aspect) / 2, 0.5f + p.y / (p.z * TanHalf) / 2, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / pixelWidth * 2 - 1, ny = position.y / pixelHeight * 2 - 1;
			return new Ray(transform.position, transform.rotation * new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1));
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped, so the texture has no size or pixels, unlike Unity's
		/// Texture2D.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string name, Texture value) => textures[name] = value;

		public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
	}

	public class Renderer : Component
	{
		private Material ownMaterial;

		public Material material { get => ownMaterial ?? (ownMaterial = new Material()); set => ownMaterial = value; }

		/// <summary>In front of the main camera and inside its view.</summary>
		public bool isVisible
		{
			get
			{
				// Only the main camera and the object's position count here; Unity's isVisible
				// uses the renderer's bounds and any camera, scene view included.
				var cam = Camera.main;
				if (cam == null) return false;
				var v = cam.WorldToViewportPoint(transform.position);
				return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public class Animator : Behaviour { }

	public class ParticleSystem : Component
	{
		public float startLifetime = 5f;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		/// <summary>Every clip played, in order.</summary>
		public readonly List<AudioClip> Played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) => Played.Add(clip);
	}

	public class AudioListener : Behaviour { }

	public enum EventType { Repaint = 7 }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	/// <summary>Only the Repaint pass is run.</summary>
	public sealed class Event
	{
		public static Event current { get; } = new Event();

		public EventType type => EventType.Repaint;
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) => Record(position, image, null);

		/// <summary>True when Engine.Click named this text since the last pass.</summary>
		public static bool Button(Rect position, string text)
		{
			Record(position, null, text);
			return Engine.clicks.Contains(text);
		}

		internal static void Record(Rect rect, Texture texture, string text) =>
			Engine.Drawn.Add(new Engine.Drawing { rect = rect, texture = texture, text = text, rotation = Engine.guiRotation });
	}

	public static class GUIUtility
	{
		/// <summary>
		/// pivotPoint is ignored and angles are only summed into Engine.guiRotation; Unity rotates
		/// GUI.matrix about the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => Engine.guiRotation += angle;
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) => GUI.Record(screenRect, texture, null);
	}
}
