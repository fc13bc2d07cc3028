// The quest scenes' parts: the game interface (InterfaceGame with its texts, uGUI buttons and the items panel)
// and, for quest-A, one view point per task of Task.cs's "Beginning" (RA_*), each with its camera and collider.
// A view point's box stands in front of the things inside it, so from afar a tap focuses it; in focus its
// collider goes (disableColliderOnFocus) and the things inside take the taps. The key on the table and the lock
// keep theirs: a tap in focus takes the key, a dropped item is ray-cast onto the lock.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	// scene-A: take the key from the table (tap), read the letter (its tap sends LETTER_READ), put the key into
	// the box's lock (drag the item), set the code (CODE_OK); then the box opens by itself and ends the quest.
	static void BuildQuestA(Transform root, Transform viewPoints)
	{
		viewPoints.localPosition = new Vector3(0, 0, 3);	// behind the menus, which open about z = 0
		ViewPoint key = Point("vp-key", TaskID.RA_GET_KEY, viewPoints, new Vector3(-4.5f, 1.5f, 0));
		key.disableColliderOnFocus = false;
		Skin(key, "skin-table", "key", root);

		ViewPoint letter = Point("vp-letter", TaskID.RA_SEE_MESSAGE, viewPoints, new Vector3(-1.5f, 1.5f, 0));
		Inside(letter, "letter").onTapMessage = letter.messageToComplete = "LETTER_READ";

		ViewPoint lockVP = Point("vp-lock", TaskID.RA_PUT_KEY, viewPoints, new Vector3(1.5f, 1.5f, 0));
		lockVP.disableColliderOnFocus = false;
		Skin(lockVP, "skin-box", "key-in-lock", root);

		ViewPoint code = Point("vp-code", TaskID.RA_CODE, viewPoints, new Vector3(4.5f, 1.5f, 0));
		Inside(code, "code-button").onTapMessage = code.messageToComplete = "CODE_OK";

		Point("vp-box", TaskID.RA_OPEN_BOX, viewPoints, new Vector3(0, -2, 0));
	}

	static ViewPoint Point(string name, TaskID task, Transform parent, Vector3 localPosition)
	{
		GameObject go = Add(name, parent, localPosition);
		go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		ViewPoint vp = go.AddComponent<ViewPoint>();
		vp.taskID = task;
		Add("camera", go.transform, new Vector3(0, 0, -4)).AddComponent<Camera>().enabled = false;	// where the main camera goes
		return vp;
	}

	// A button inside the view point's box, reached once the view point is in focus.
	static TouchObject Inside(ViewPoint vp, string name)
	{
		GameObject go = Add(name, vp.transform, Vector3.zero);
		go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
		return go.AddComponent<TouchObject>();
	}

	// The view point's skin (found by name) with its item inside.
	static void Skin(ViewPoint vp, string skin, string item, Transform root)
	{
		GameObject go = Add(skin, root, vp.transform.position + Vector3.forward);
		Add(item, go.transform, Vector3.zero);
		vp.skinName = skin;
		vp.itemName = item;
	}

	// Screen-space uGUI: positions are screen points (1024 x 768).
	static GameObject UI(string name, Transform parent, Vector3 position)
	{
		GameObject go = Add(name, parent, Vector3.zero);
		go.AddComponent<RectTransform>();
		go.transform.position = position;
		return go;
	}

	static GameObject UIButton(string name, Transform parent, Vector3 position, GameObject target, string method)
	{
		GameObject go = UI(name, parent, position);
		go.AddComponent<Image>();
		SceneButton button = go.AddComponent<SceneButton>();
		button.target = target;
		button.method = method;
		return go;
	}
}

// A scene file's uGUI button: a click calls the named method of the target (a persistent onClick listener).
public class SceneButton : MonoBehaviour, IPointerClickHandler
{
	public GameObject target;
	public string method;

	public void OnPointerClick(PointerEventData eventData)
	{
		target.SendMessage(method);
	}
}
