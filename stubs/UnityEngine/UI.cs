// Stand-in for the Unity engine's uGUI (not the real engine): UnityEngine.UI's Text, Image, RawImage and
// HorizontalLayoutGroup hold their data only (nothing is drawn; the row layout only places its children);
// UnityEngine.EventSystems' pointer handlers are called through the host's EventSystem hooks (the host decides
// which object the pointer is over); UnityEngine.Events' UnityEvent.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
		float m_FillAmount = 1f;
		public Sprite sprite { get; set; }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	// A row layout: after each frame's updates its active children stand side by side, spacing apart (local x).
	public class HorizontalLayoutGroup : MonoBehaviour
	{
		public float spacing = 100;
		void LateUpdate()
		{
			float x = 0;
			foreach (Transform t in transform)
				if (t.gameObject.activeSelf) { t.localPosition = new Vector3(x, 0, t.localPosition.z); x += spacing; }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public GameObject pointerPress { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		// Host hooks: the pointer (at Input's first touch, else the mouse) went down / up / clicked / entered /
		// left over go. Each calls the handlers of the nearest object, go or a parent, that has an active one of
		// that kind (as Unity bubbles) and returns that object, or null when nobody handles it.
		public static GameObject PointerDown(GameObject go) => Send<IPointerDownHandler>(go, (h, d) => h.OnPointerDown(d));
		public static GameObject PointerUp(GameObject go) => Send<IPointerUpHandler>(go, (h, d) => h.OnPointerUp(d));
		public static GameObject PointerClick(GameObject go) => Send<IPointerClickHandler>(go, (h, d) => h.OnPointerClick(d));
		public static GameObject PointerEnter(GameObject go) => Send<IPointerEnterHandler>(go, (h, d) => h.OnPointerEnter(d));
		public static GameObject PointerExit(GameObject go) => Send<IPointerExitHandler>(go, (h, d) => h.OnPointerExit(d));

		static GameObject Send<T>(GameObject go, System.Action<T, PointerEventData> call) where T : class, IEventSystemHandler
		{
			Vector2 pos = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
			{
				var handlers = new List<T>();
				foreach (var h in t.gameObject.GetComponents<T>())
					if (!(h is Behaviour b) || (b.enabled && b.gameObject.activeInHierarchy)) handlers.Add(h);
				if (handlers.Count == 0) continue;
				var data = new PointerEventData(current) { position = pos, pressPosition = pos, pointerPress = t.gameObject };
				foreach (var h in handlers) call(h, data);
				return t.gameObject;
			}
			return null;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Calls.Add(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		/// <summary>Calls the listeners in the order added (a listener added during the call waits for the next).</summary>
		public void Invoke()
		{
			foreach (var c in m_Calls.ToArray()) c();
		}
	}
}
