/*
 * Runs one inventory slot: it holds an Item, shows its 2D skin through a drag sprite and turns the
 * sprite's touch, release and tap events into callbacks for the owning panel. Apply is the combine
 * step: it replaces this slot's item with any recipe needing both items. A tap shows the item's
 * localized text in the game status line.
 */
using UnityEngine;
using System;

public class ItemsPanelGUIElement : MonoBehaviour
{
    public SpriteGuiDrag pic;
    public GameObject bg;

    Item item;
    Action<ItemID, Vector2> onItemDropHandle;
    Action<ItemID> onItemDragHandle;

    // Use this for initialization
    public void Set(ItemID itemID, Action<ItemID> onItemDragHandle, Action<ItemID, Vector2> onItemDropHandle)
    {
        this.item = Item.GetItem(itemID);
        this.onItemDropHandle = onItemDropHandle;
        this.onItemDragHandle = onItemDragHandle;

        if (GetPic() != null)
        {
            pic.onTouchAction = this.onTouchPic;
            pic.onReleaseAction = this.onReleasePic;
            pic.onTapAction = this.OnTapPic;

            if (pic.IsBack())
                pic.SetBack();
        }

        if (item != null && item.id != ItemID.NONE)
            this.Redraw();
        else
            SetActive(false);
    }

    void SetActive(bool active)
    {
        if (this.bg != null)
            this.bg.SetActive(active);
    }

    /// <summary>
    /// Looks for the first item in the global list whose required set contains both the dropped ID
    /// and this slot's ID, in either order. That item replaces this slot's item and skin. Dropping
    /// an item onto its own ID always returns false.
    /// </summary>
    public bool Apply(ItemID itemID)
    {
        if (item != null && item.id != itemID)
        {
            Debug.Log("----->> apply " + itemID + " to " + item.id);

            foreach (Item itm in Item.GetList())
            {
                bool has1 = hasItem(itm.required, itemID);
                bool has2 = hasItem(itm.required, item.id);
                if (has1 && has2)
                {
                    Debug.Log(GetInstanceID() + "-----!! apply " + itemID + " to " + item.id + " result=" + itm.id);
                    this.item = itm;
                    this.pic.SetSkin(item.skin2D);
                    return true;
                }
            }

        }
        return false;
    }

    /// <summary>
    /// Falls back to any child SpriteGuiDrag, then adds one to the first child; it stays null only
    /// when there are no children.
    /// </summary>
    private SpriteGuiDrag GetPic()
    {
        if (pic == null)
        {
            pic = this.GetComponentInChildren<SpriteGuiDrag>();
        }

        if (pic == null && transform.childCount > 0)
        {
            pic = transform.GetChild(0).gameObject.AddComponent<SpriteGuiDrag>();
        }

        return pic;
    }

    /// <summary>
    /// The status text is only set when a localized string exists and differs from the raw enum
    /// name, so items without a translation show nothing.
    /// </summary>
    void OnTapPic(int id)
    {
        if (this.item != null)
        {
            string name = this.item.id.ToString();
            StringLocalized sText = RecordLocalization.getStringLoc(name);
            if (sText != null && sText.getString() != name)
            {
                InterfaceGame.SetStatusText(sText.getString());
            }
        }
    }

    void onTouchPic(int id)
    {
        if (this.item != null && this.onItemDragHandle != null)
        {
            Debug.Log("---- onItemDragHandle " + item.id);
            this.onItemDragHandle(item.id);
        }
        else
        {
            Debug.Log("---- NULL");
        }
    }

    void onReleasePic(int id)
    {
        if (this.onItemDropHandle != null && item != null)
        {
            // Reports the sprite's screen position at release, which the panel uses to find the
            // target slot.
            this.onItemDropHandle(this.item.id, pic.GetScreenPosition());
        }
    }

    private bool hasItem(ItemID[] items, ItemID ItemID)
    {
        if (items != null)
        {
            foreach (ItemID id in items)
            {
                Debug.Log(id + " vs " + ItemID);
                if (id == ItemID)
                    return true;
            }
        }
        return false;
    }

    public ItemID GetItemID()
    {
        if (this.item != null)
            return this.item.id;

        return ItemID.NONE;
    }

    public void Redraw()
    {
        SetActive(true);
        if (this.pic == null)
            this.pic = GetPic();

        if (this.item != null)
        {
            this.pic.SetSkin(this.item.skin2D);
        }
    }

    public bool IsDrag()
    {
        if (pic == null)
            return false;
        return this.pic.IsDrag();
    }

    public void Freeze(bool freeze = true)
    {
        this.pic.enabled = !freeze;
    }

    public void UnFreeze()
    {
        Freeze(false);
    }

    public bool IsTouched()
    {
        if (this.pic != null)
            return this.pic.IsTouched();
        return false;
    }

    /// <summary>
    /// Treats the slot as a circle whose radius is half the diagonal of the sprite size; for a
    /// 100×100 sprite, points within about 70.7 units of the slot position count.
    /// </summary>
    public bool IsTouched(Vector2 screenPos)
    {
        if (this.pic != null)
        {
            Vector2 dist = ((Vector2)this.transform.position - screenPos);
            return (dist.magnitude <= pic.GetSize().magnitude/2.0f);
        }
        return false;
    }

}
