/*
 * Shows held items as draggable panel slots and handles dropping one item onto another to combine
 * them. Each slot is cloned from a hidden prototype and reports drag start and release back to
 * this panel. On a drag, the other slots are frozen; on release, the slot under the release point
 * is asked to combine. If that fails, the drop goes to the external handler given to Init. In help
 * mode, a pointer is stretched between two slots whose items form a recipe; redraws wait one
 * second so bursts of changes share one redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemsPanelGUI : ObjBase
{
    public ItemsPanelGUIElement itemProto;
    public Image helpPointer;

    /// <summary>
    /// Set while a slot is being dragged, between onItemDrag and onItemDrop, and read through
    /// IsDrag.
    /// </summary>
    private bool isDrag = false;
    private bool helpMode = false;
    private Action<ItemID, Vector2> onItemDropHandle = null;

    /// <summary>
    /// Holds the pending delayed redraw; while it is non-null, further RedrawPointer calls start no
    /// second coroutine.
    /// </summary>
    IEnumerator ieRedrawPointer = null;

    List<ItemsPanelGUIElement> itemsList;

    void Awake()
    {
        itemsList = new List<ItemsPanelGUIElement>();
        // The prototype stays hidden and is only cloned, so it never counts as a slot itself.
        itemProto.gameObject.SetActive(false);
        helpPointer.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        RedrawPointer();
    }

    void OnDestroy()
    {
        if (this.ieRedrawPointer != null)
        {
            this.StopCoroutine(this.ieRedrawPointer);
        }
    }

    /// <summary>
    /// Starts a redraw only in help mode, and only if none is already waiting; for example, three
    /// Add calls within one second lead to a single DoRedrawPointer.
    /// </summary>
    private void RedrawPointer()
    {
        if (helpPointer != null)
        {
            if (helpMode && this.ieRedrawPointer == null)
            {
                this.ieRedrawPointer = IERedrawPointer();
                this.StartCoroutine(this.ieRedrawPointer);
            }
        }
    }

    IEnumerator IERedrawPointer()
    {
        yield return new WaitForSeconds(1.0f);

        // Cleared before redrawing so that changes made after this point can schedule a new
        // delayed redraw.
        this.ieRedrawPointer = null;
        DoRedrawPointer();
    }

    /// <summary>
    /// Searches for a recipe whose first required item is in slot i and whose second is in slot j.
    /// The outer loop stops after the first i that yields a pair. Later matches for that same i
    /// overwrite j. If no pair is found, both indexes stay -1 and the pointer is hidden.
    /// </summary>
    private void DoRedrawPointer()
    {
        if (helpPointer != null)
        {
            if (helpMode)
            {
                helpPointer.gameObject.SetActive(false);
                int nFrom = -1;
                int nTo = -1;
                Item[] items = Item.GetList();
                for (int i = 0; i < this.itemsList.Count && (nFrom < 0 || nTo < 0); i++)
                {
                    ItemsPanelGUIElement element = this.itemsList[i];
                    if (element.GetItemID() == ItemID.NONE)
                        continue;

                    foreach (Item item in items)
                    {
                        if (item.required != null && item.required[0] == element.GetItemID())
                        {
                            for (int j = 0; j < this.itemsList.Count; j++)
                            {
                                if (this.itemsList[j].GetItemID() == item.required[1])
                                {
                                    nFrom = i;
                                    nTo = j;
                                }
                            }
                        }
                    }
                }
                // DrawHelpPointer orders the two indexes with Min and Max, so the order of the
                // arguments has no effect.
                DrawHelpPointer(nTo, nFrom);
            }
        }
    }

    /// <summary>
    /// Stretches the pointer horizontally from the leftmost to the rightmost of the two slots. It
    /// sets the left and right offsets to the slot positions, converted into the local space of the
    /// pointer's parent through the canvas camera. A negative index hides the pointer.
    /// </summary>
    private void DrawHelpPointer(int nFrom, int nTo)
    {
        if (nFrom >= 0 && nTo >= 0)
        {
            int left = Mathf.Min(nFrom, nTo);
            int right = Mathf.Max(nFrom, nTo);
            helpPointer.gameObject.SetActive(true);

            Vector2 leftScreenPos = this.itemsList[left].transform.position;
            Vector2 rightScreenPos = this.itemsList[right].transform.position;
            Debug.Log(helpPointer.transform.position);

            Debug.Log("n1=" + left + " name1=" + this.itemsList[left].name + " pos1=" + leftScreenPos +
                      " n2=" + right + " name2=" + this.itemsList[right].name + " pos2=" + rightScreenPos);

            RectTransform parent = helpPointer.transform.parent.GetComponent<RectTransform>();
            Canvas canvas = this.GetComponentInParent<Canvas>();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, leftScreenPos, canvas.worldCamera, out leftScreenPos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, rightScreenPos, canvas.worldCamera, out rightScreenPos);

            RectTransform pointerRect = helpPointer.GetComponent<RectTransform>();

            // Only the x offsets change, so the pointer keeps its height and vertical placement.
            pointerRect.offsetMin = new Vector2(leftScreenPos.x, pointerRect.offsetMin.y);
            pointerRect.offsetMax = new Vector2(rightScreenPos.x, pointerRect.offsetMax.y);
        }
        else
        {
            helpPointer.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// The handler must be stored before Set, because Add passes onItemDrop to each new slot and
    /// that method calls the handler.
    /// </summary>
    public void Init(ItemID[] ItemIDs, Action<ItemID, Vector2> onItemDropHandle)
    {
        this.onItemDropHandle = onItemDropHandle;
        Set(ItemIDs);
    }

    /// <summary>
    /// Duplicate IDs in the array are added once, because HasItem is checked before each Add.
    /// </summary>
    private void Set(ItemID[] ItemIDs)
    {
        if (ItemIDs != null && ItemIDs.Length > 0)
        {
            foreach (ItemID id in ItemIDs)
            {
                if (!HasItem(id))
                    Add(id);
            }
        }
    }

    public void HelpMode(bool helpMode)
    {
        if (this.helpMode != helpMode)
        {
            this.helpMode = helpMode;
            if (!helpMode)
                DrawHelpPointer(-1, -1);
            RedrawPointer();
        }
    }

    public void Add(ItemID itemID)
    {
        // NONE and IDs already shown are ignored, so each item appears in at most one slot.
        if (itemID != ItemID.NONE && !HasItem(itemID))
        {
            ItemsPanelGUIElement element = MonoBehaviour.Instantiate<ItemsPanelGUIElement>(itemProto);
            // The clone goes under the prototype's parent and copies its scale, so it lays out
            // like the prototype.
            element.transform.SetParent(itemProto.transform.parent);
            element.gameObject.SetActive(true);
            element.transform.localScale = itemProto.transform.localScale;

            element.Set(itemID, this.onItemDrag, onItemDrop);

            itemsList.Add(element);
            // The name uses the slot's index at creation time; it is not renumbered after later
            // removals.
            element.name = "item-" + itemsList.IndexOf(element);
            RedrawPointer();
        }
    }


    IEnumerator IEDrawPointer()
    {
        yield return new WaitForSeconds(1.0f);
        DrawHelpPointer(itemsList.Count - 1, 0);
    }

    /// <summary>
    /// Removes the first slot holding the ID and destroys its object. The immediate break keeps the
    /// foreach from continuing over the list it just changed.
    /// </summary>
    public void Remove(ItemID itemID)
    {
        if (this.itemsList != null)
        {
            foreach (ItemsPanelGUIElement itemGUI in itemsList)
            {
                if (itemGUI != null && itemGUI.GetItemID() == itemID)
                {
                    this.itemsList.Remove(itemGUI);
                    Destroy(itemGUI.gameObject);
                    RedrawPointer();
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Returns the first slot whose touch circle contains the point, or -1; this can be the dragged
    /// slot itself.
    /// </summary>
    private int getTouchItemIndex(Vector2 screenPos)
    {
        for (int k = 0; k < itemsList.Count; k++)
        {
            if (this.itemsList[k] != null)
            {
                if (this.itemsList[k].IsTouched(screenPos))
                    return k;
            }
        }
        return -1;
    }

    /// <summary>
    /// Disables dragging on every other slot, so only the held item can move.
    /// </summary>
    private void onItemDrag(ItemID itemID)
    {
        foreach (ItemsPanelGUIElement itemGUI in itemsList)
        {
            if (itemGUI.GetItemID() != itemID)
                itemGUI.Freeze(true);
        }
        this.isDrag = true;
    }

    /// <summary>
    /// If Apply succeeds, the target slot now shows the combined result and the dragged item's slot
    /// is removed. If the drop lands on no slot, or on the dragged slot itself (Apply rejects the
    /// same ID), or on a pair with no recipe, the drop goes to the external handler instead.
    /// </summary>
    private void onItemDrop(ItemID itemID, Vector2 posScreen)
    {
        foreach (ItemsPanelGUIElement itemGUI in itemsList)
        {
            if (itemGUI.GetItemID() != itemID)
                itemGUI.UnFreeze();
        }
        this.isDrag = false;

        int nItem = getTouchItemIndex(posScreen);
        Debug.Log("indem touched index=" + nItem);
        if (nItem >= 0 && this.itemsList[nItem].Apply(itemID))
        {
            Remove(itemID);
        }
        else
        {
            if (this.onItemDropHandle != null)
                onItemDropHandle(itemID, posScreen);
        }
    }

    public bool IsDrag()
    {
        return this.isDrag;
    }

    public bool HasItem(ItemID itemId)
    {
        if (this.itemsList == null)
            return false;

        foreach (ItemsPanelGUIElement itemGUI in this.itemsList)
        {
            if (itemGUI != null && itemGUI.GetItemID() == itemId)
                return true;
        }

        return false;
    }
}
