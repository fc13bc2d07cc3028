/*
 * Shared helpers for menus. They find named descendants of a menu object and set price displays,
 * sprite pictures, label text and tap actions on every match.
 */
using UnityEngine;
using System;

public class MenuClass : ObjBase
{
    protected void SetPrice(string objName, Money money)
    {
        SetPrice(this.gameObject, objName, money);
    }

    /// <summary>
    /// Picks the coin icon and writes the price into "txt". A real price wins because it is written
    /// last: ingame 50 with real 2 shows the real coin and "2". When both are zero, the text is
    /// left as it was.
    /// </summary>
    public static void SetPrice(GameObject objParent, string objName, Money money)
    {
        GameObject goPrice = findWithNameDeep(objParent, objName);
        GameObject goCoinPicture = findWithNameDeep(goPrice, "coin");
        if (goCoinPicture != null)
        {
            string pic = "coin-ingame.png";
            if (money.real > 0)
            {
                pic = "coin-real.png";
            }
            goCoinPicture.GetComponent<SpriteTextureMap2D>().setPictureName(pic);
        }

        if (money.ingame > 0)
        {
            SetText(goPrice, "txt", money.ingame.ToString());
        }

        if (money.real > 0)
        {
            SetText(goPrice, "txt", money.real.ToString());
        }
    }

    public static void SetPicture(GameObject objParent, string objName, string picName)
    {
        GameObject obj = findWithNameDeep(objParent, objName);
        if (obj != null)
        {
            SpriteTextureMap2D picObj = obj.GetComponent<SpriteTextureMap2D>();
            picObj.setPictureName(picName);
        }
    }

    protected void SetPicture(string objName, string picName)
    {
        SetPicture(this.gameObject, objName, picName);
    }

    protected void SetText(string objName, int val)
    {
        this.SetText(objName, val.ToString());
    }

    protected void SetText(string objName, string str)
    {
        SetText(this.gameObject, objName, str);
    }

    /// <summary>
    /// A null string, or a match without an ObjectText, hides that object; otherwise the object is
    /// shown and its text redrawn.
    /// </summary>
    public static void SetText(GameObject objParent, string objName, string str)
    {
        GameObject[] labels = findWithNameDeepSet(objParent, objName);
        if (labels != null)
        {
            foreach (GameObject obj in labels)
            {
                ObjectText lblText = obj.GetComponent<ObjectText>();
                if (str != null && lblText != null)
                {
                    obj.SetActive(true);
                    lblText.setTextAll(str);
                    lblText.redraw();
                }
                else
                {
                    obj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Glow font types are kept; every other label is switched to the given font.
    /// </summary>
    public static void SetText(GameObject objParent, string objName, string str, FONT.FontType fontType)
    {
        GameObject[] labels = findWithNameDeepSet(objParent, objName);
        if (labels != null)
        {
            foreach (GameObject obj in labels)
            {
                ObjectText lblText = obj.GetComponent<ObjectText>();
                lblText.setTextAll(str);
                if (lblText.FontType != FONT.FontType.GLOW_BLACK && lblText.FontType != FONT.FontType.GLOW_WHITE)
                    lblText.setFontType(fontType);
                lblText.redraw();
            }
        }
    }

    /// <summary>
    /// Unlike Menu.attachTapAction, this adds a TouchObject when a match has none, so every matched
    /// object gets the action.
    /// </summary>
    public static void SetButtonAction(GameObject objParent, string buttonName, Action action)
    {
        GameObject[] buttons = findWithNameDeepSet(objParent, buttonName);
        if (buttons != null)
        {
            foreach (GameObject btn in buttons)
            {
                TouchObject to = btn.GetComponent<TouchObject>();
                if (to == null)
                {
                    to = btn.AddComponent<TouchObject>();
                }
                to.onTapActionExtern = action;
            }
        }
    }

    protected void setButton(string buttonName, Action action)
    {
        SetButtonAction(this.gameObject, buttonName, action);
    }
}
