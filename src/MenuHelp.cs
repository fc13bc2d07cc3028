/*
 * Help popup that offers a hint for in-game coins or by purchase. Init chooses what to show from
 * the cost, purchase availability and coin balance. The start button closes the menu, and the
 * callback given to Init runs only in Kill after the close animation.
 */
using UnityEngine;
using System;

public class MenuHelp : Menu
{
    Action onEnable;
    GameObject objFacebook;

    public void Init(int helpCost, Action onEnable)
    {
        this.onEnable = onEnable;

        SetButtonAction(this.gameObject, "button-start", onBuy);

        objFacebook = findWithNameDeep("FACEBOOK");
        if (objFacebook != null)
        {
            objFacebook.SetActive(true);
        }

        if (helpCost > 0)
        {
            findWithNameDeep("COST").SetActive(true);
            SetText("txt-cost", helpCost.ToString());
        }
        else
        {
            findWithNameDeep("COST").SetActive(false);
        }

        // When purchasing is possible, the buttons are shown whatever the balance. Otherwise the
        // balance decides: with a cost of 30, 50 coins give diff -20, so the buttons show with the
        // "for" prefix. With 10 coins, diff is 20, so the buttons are hidden and the "required"
        // text and "cost" prefix are shown.
        if (purchaseAvailable())
        {
            findWithNameDeep("BUTTONS").SetActive(true);
            findWithNameDeep("txt-required").SetActive(false);
            findWithNameDeep("txt-cost-prefix").SetActive(true);
        }
        else
        {
            SetText("txt-cost", helpCost.ToString());
            int diff = helpCost - ACCOUNT.GetMoney().ingame;
            if (diff <= 0)
            {
                findWithNameDeep("BUTTONS").SetActive(true);
                findWithNameDeep("txt-required").SetActive(false);
                SetText("txt-cost-prefix", RecordLocalization.getStringLoc("for").getString());
            }
            else
            {
                findWithNameDeep("BUTTONS").SetActive(false);
                findWithNameDeep("txt-required").SetActive(true);
                SetText("txt-cost-prefix", RecordLocalization.getStringLoc("cost").getString());
            }
        }
    }

    private bool purchaseAvailable()
    {
        // While hack is set, purchasing is treated as unavailable and only the coin balance
        // decides.
        if (hack)
            return false;
        return (IAP.IsReady());
    }

    private void onBuy()
    {
        onKillAction = onEnable;
        Close();
    }


    /// <summary>
    /// Escape closes this popup instead of leaving for the main scene as the base menu does.
    /// </summary>
    protected override void onAndroidEscape()
    {
        this.onClose();
    }

    protected override void CatchMessage_This(string message)
    {
    }
}
