/*
 * A draggable inventory slot: Set binds an item and a drop handler, and Redraw shows the item's
 * picture. Update_This, driven by the TouchObject base, starts a drag when the touch is held still
 * on this object and moves the picture by the screen-space touch delta. On release it reports the
 * item id and drop position, then tweens the picture back. Apply merges an item into this slot
 * when some item requires both.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemsPanelElement : TouchObject 
{
	private Item item;
	private SpriteTextureMap2D pic;
	private Vector2 lastTouchPoint = NULL_VECTOR2;
	private Vector3 basePosition = Vector3.zero;
	private bool isDrag;
	private bool isGoBack;
	private Action<ItemID, Vector2> onItemDropHandle;

	public void Set(ItemID ItemID, Action<ItemID, Vector2> onItemDropHandle) {
		this.item = Item.GetItem (ItemID);
		this.onItemDropHandle = onItemDropHandle;

		// Set during the return tween snaps the picture home at once.
		if (isGoBack) {
			onBackComplete ();
		}

		// Id 0 counts as empty, so the slot is hidden.
		if (item != null && item.id != 0) {
			Redraw ();
		} else {
			gameObject.SetActive (false);
		}
	}

	public bool Apply(ItemID ItemID) {
		// Same item does nothing. Example: slot holds A, B is applied, and item C requires [A, B]:
		// slot becomes C and returns true. The first match in GetList order wins.
		if (item != null && item.id != ItemID) {
			Debug.Log ("----->> apply " + ItemID + " to " + item.id);
			foreach (Item o in Item.GetList ()) {
				bool o_has_item = hasItem (o.required, ItemID);
				bool result_has_item = hasItem (o.required, item.id);
				if (o_has_item && result_has_item) {
					Debug.Log ("-----!! apply " + ItemID + " to " + item.id + " result=" + o.id);
					Set (o.id, onItemDropHandle);
					return true;
				}
			}
		}

		return false;
	}

	private bool hasItem(ItemID[] items, ItemID ItemID) {
		if (items != null) {
			foreach (ItemID id in items) {
				Debug.Log (id + " vs " + ItemID);
				if (id == ItemID)
					return true;
			}
		}

		return false;
	}

	public ItemID GetItemID() {
		if (item != null)
			return item.id;
		return ItemID.NONE;
	}

	public void Redraw() {
		gameObject.SetActive (true);
		if (pic == null)
			pic = findWithNameDeep ("pic").GetComponent<SpriteTextureMap2D> ();
		if (item != null)
			pic.setPictureName (item.skin2D + ".png");
	}

	public bool IsDrag() {
		return isDrag;
	}

	#region TouchObject implementation
	protected override void Update_This () {
		
		Vector2 t = getTouchPointScreen ();
		if (t != NULL_VECTOR2 && !isGoBack) {
			
			// A drag starts only on a frame where the touch point equals last frame's, i.e. the
			// finger is held still on this object.
			if (t != lastTouchPoint) {
				if (lastTouchPoint != NULL_VECTOR2 && isDrag) {
					// The pixel delta is added in screen space and converted back to world, so a
					// move of (10, -5) px shifts the picture by that on screen; z is then reset to
					// keep its depth.
					Vector3 vt = t - lastTouchPoint;
					Vector3 pos = Camera.main.WorldToScreenPoint (pic.transform.position);
					pos += vt;
					pic.transform.position = Camera.main.ScreenToWorldPoint (pos);

					Vector3 lpos = pic.transform.localPosition;
					lpos.z = basePosition.z;
					pic.transform.localPosition = lpos;
				}
			} else {
				if (!isDrag && isTouchID (gameObject.GetInstanceID ())) {
					basePosition = pic.transform.localPosition;
					isDrag = true;
				}
			}

		} else {
			// A null touch point means release; isGoBack blocks new drags until the tween ends.
			if (isDrag) {
				isDrag = false;
				isGoBack = true;

				onItemDrop(Camera.main.WorldToScreenPoint (pic.transform.position));
			}
		}

		// Stored even when null, so the next touch starts without a stale delta.
		lastTouchPoint = t;
	}
	#endregion

	private void onItemDrop(Vector2 posScreen) {
		// The tween calls onBackComplete by name on this gameObject, so renaming that method
		// breaks the return.
		iTween.MoveTo (pic.gameObject, iTween.Hash(
			"position", basePosition, 
			"islocal", true, 
			"time", 1f,
			"oncompletetarget", gameObject,
			"oncomplete", "onBackComplete"
			));

		if (onItemDropHandle != null && item != null) {
			onItemDropHandle (item.id, posScreen);
		}
	}

	private void onBackComplete() {
		isGoBack = false;
		pic.transform.localPosition = basePosition;
	}
}
