/*
 * Inventory bar that turns each child object into a slot, in the order PUBLIC.SortByIndex gives,
 * and keeps item ids packed from the first slot on. Awake builds the slots, so it must run before
 * Init, Set, Add or Remove. Each frame it checks whether a slot is being dragged and freezes the
 * other slots until the drag ends. A dropped item is first offered to the slot under the pointer,
 * and otherwise it goes to the handler given to Init.
 */
using UnityEngine;
using System;

public class ItemsPanel : ObjBase 
{
    ItemsPanelElement[] items;
    bool isDrag = false;
    System.Action<ItemID, Vector2> onItemDropHandle;

    void Awake()
	{
		items = new ItemsPanelElement[transform.childCount];
		GameObject[] gos = new GameObject[items.Length];
		for (int i = 0; i < items.Length; i++) 
		{
			gos[i] = transform.GetChild(i).gameObject;
			
		}
		gos = PUBLIC.SortByIndex(gos);
		for (int i = 0; i < items.Length; i++) 
		{
			items[i] = gos[i].AddComponent<ItemsPanelElement>();
			items[i].Set(ItemID.NONE, null);
		}
	}
	void Update()
	{
		dragCheck ();
	}
	public void Init (ItemID[] ItemIDs, System.Action<ItemID, Vector2> onItemDropHandle)
	{
		this.onItemDropHandle = onItemDropHandle;
		// set
		for (int i = 0; i < items.Length; i++) 
		{
			if (ItemIDs != null && i < ItemIDs.Length) 
			{
				// Filled slots get this panel's drop callback, and empty slots get none.
				items[i].Set(ItemIDs[i], onItemDrop);
			}
			else
			{
				items[i].Set(ItemID.NONE, null);
			}
		}
	}
	public void Set (ItemID[] ItemIDs)
	{
		// set
		for (int i = 0; i < items.Length; i++) 
		{
			if (ItemIDs != null && i < ItemIDs.Length) 
			{
				items[i].Set(ItemIDs[i], onItemDrop);
			}
			else
			{
				items[i].Set(ItemID.NONE, null);
			}
		}
	}
	public void Add (ItemID ItemID)
	{
		// Fills the first empty slot. When every slot is full, the item is not placed.
		for (int i = 0; i < items.Length; i++) 
		{
			if (items[i].GetItemID() ==  ItemID.NONE)
			{
				items[i].Set(ItemID, onItemDrop);
				break;
			}
		}
	}
	public void Remove (ItemID ItemID)
	{
		ItemID[] res = null;
		System.Collections.ArrayList arr = new System.Collections.ArrayList ();
		for (int i = 0; i < items.Length; i++) 
		{
			// Every slot not holding this id is kept, empty ones too, so Set rewrites the slots in
			// order and later items move one slot left.
			if (items[i] != null && items[i].GetItemID() !=  ItemID)
			{
				arr.Add(items[i].GetItemID());
			}
		}
		if (arr.Count > 0)
		{
			res = new ItemID[arr.Count];
			for (int i = 0; i < arr.Count; i++)
			{
				res[i] = (ItemID)arr[i];
			}
			Set(res);
		}
	}
	private void onItemDrop (ItemID ItemID, Vector2 posScreen)
	{
		int touchId = TouchObject.getTouchId (posScreen);
		
		bool droppedOnInventory = false;
		foreach(ItemsPanelElement el in items)
		{
			if (el.GetItemID() != ItemID.NONE)
			{
				Debug.Log(el.gameObject.GetInstanceID() + " vs " + touchId);
				// Finds the slot under the drop by instance id. The item leaves the bar only when
				// that slot's Apply accepts it.
				if (el.gameObject.GetInstanceID() == touchId && el.Apply(ItemID))
				{
					Remove(ItemID);
					droppedOnInventory = true;
					break;
				}
			}
		}
		if (!droppedOnInventory && (onItemDropHandle != null))
		{
			onItemDropHandle(ItemID, posScreen);
		}
	}
	private void dragCheck ()
	{
		// 1. chech
		bool oneIsDrag = false;
		foreach (ItemsPanelElement v in items) 
		{
			if (v.IsDrag ()) 
			{
				oneIsDrag = true;
			}
		}
		// 2. change state
		if (oneIsDrag != isDrag) 
		{
			// Runs only when the drag state changes: when a drag starts every other slot is
			// frozen, and when it ends all slots are unfrozen.
			foreach (ItemsPanelElement el in items) 
			{
				if (oneIsDrag && !el.IsDrag()) 
				{
					el.freeze();
				}
				if (!oneIsDrag) 
				{
					el.unfreeze();
				}
			}
		}
		isDrag = oneIsDrag;
	}
	public bool IsDrag ()
	{
		return isDrag;
	}
	public bool HasItem (ItemID itemId)
	{
		if (items == null)
			return false;
		foreach (ItemsPanelElement i in items)
		{
			// HasItem(ItemID.NONE) is true whenever any slot is empty.
			if (i.GetItemID() == itemId)
			{
				return true;
			}
		}
		return false;
	}
}
