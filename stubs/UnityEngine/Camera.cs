// Stand-in for the Unity engine's Camera, Light, Canvas, CanvasGroup and RectTransformUtility (not the real
// engine): nothing is drawn; the camera projects between world and screen through its transform (position and
// rotation, looking along +z), perspective by the vertical fieldOfView or orthographic by orthographicSize,
// with the aspect of the screen (or of its targetTexture).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static Camera s_Current;
		float m_Aspect = -1f;

		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public RenderTexture targetTexture { get; set; }

		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		/// <summary>pixelWidth / pixelHeight unless set (ResetAspect returns to that).</summary>
		public float aspect
		{
			get => m_Aspect > 0f ? m_Aspect : (float)pixelWidth / Mathf.Max(1, pixelHeight);
			set => m_Aspect = value;
		}
		public void ResetAspect() => m_Aspect = -1f;

		/// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (var c in allCameras) if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		/// <summary>The enabled cameras of active objects.</summary>
		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					var c = (Camera)o;
					if (c != null && c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
				}
				return list.ToArray();
			}
		}

		/// <summary>The camera set by SetupCurrent while it lives (Unity: the camera now rendering).</summary>
		public static Camera current => s_Current != null ? s_Current : null;
		public static void SetupCurrent(Camera cam) => s_Current = cam;

		Vector3 Pos => transform.position;
		Quaternion Rot => transform.rotation;
		float HalfHeight(float depth) => orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		/// <summary>Screen pixels (origin bottom left) and z = distance along the camera's forward.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(Rot) * (position - Pos);
			float z = l.z;
			float depthForSize = Mathf.Abs(z) < 1e-7f ? 1e-7f : z;
			float hh = HalfHeight(depthForSize), hw = hh * aspect;
			return new Vector3((l.x / hw + 1f) * 0.5f * pixelWidth, (l.y / hh + 1f) * 0.5f * pixelHeight, z);
		}

		/// <summary>The world point at the screen pixel (x, y) and distance z along the camera's forward.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float hh = HalfHeight(position.z), hw = hh * aspect;
			float nx = position.x / pixelWidth * 2f - 1f, ny = position.y / pixelHeight * 2f - 1f;
			return Pos + Rot * new Vector3(nx * hw, ny * hh, position.z);
		}

		/// <summary>A ray from the near plane through the screen pixel (along forward when orthographic).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? Rot * Vector3.forward : (origin - Pos).normalized;
			return new Ray(origin, dir);
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public Color color { get; set; } = Color.white;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;
		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
	}

	public static class RectTransformUtility
	{
		/// <summary>The screen point's ray (from cam, or straight into the screen when cam is null, as for an
		/// overlay canvas) meets the rect's plane there; false when the ray runs along the plane.</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector3.zero;
			Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint)
				: new Ray(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - 1000f), Vector3.forward);
			Vector3 normal = rect.rotation * Vector3.back;
			float denom = Vector3.Dot(ray.direction, normal);
			if (Mathf.Abs(denom) < 1e-7f) return false;
			worldPoint = ray.GetPoint(Vector3.Dot(rect.position - ray.origin, normal) / denom);
			return true;
		}

		/// <summary>The screen point in the rect's local space (on its plane).</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world)) return false;
			localPoint = rect.worldToLocalMatrix.MultiplyPoint(world);
			return true;
		}
	}
}
