/*
 * Runs in-app purchase and restore requests. The object is frozen and a darkness overlay is raised
 * before the store call starts. The store result arrives later as a message. On success or
 * failure, the overlay is lowered, the object is unfrozen and the stored callback runs. Only one
 * request is tracked at a time, because each call overwrites the stored callbacks.
 */
using UnityEngine;


public class ObjectIAP : ObjBase {
    private string product_id;
    System.Action<string> onSuccessAction;    
    System.Action onFailAction;

    public static string GetCost(string product_id) {
        return  IAP.GetProductPrice(product_id);
    }
    public void Purchase(string product_id, System.Action<string> onSuccessAction, System.Action onFailAction) {
        this.product_id = product_id;
        this.onSuccessAction = onSuccessAction;
        this.onFailAction = onFailAction;
        freeze();
        // The store call waits until the overlay has finished rising.
        PUBLIC.riseDarkness(startPurchase);
    }
    
    public void RestorePurchase(System.Action<string> onSuccessAction, System.Action onFailAction) {
        this.onSuccessAction = onSuccessAction;
        this.onFailAction = onFailAction;
        freeze();
        PUBLIC.riseDarkness(startRestore);
    }
    private void startPurchase() {
        IAP.Purchase(product_id);
    }
    private void startRestore() {
        // Restores a fixed product identifier, not the product_id field.
        IAP.RestorePurchase("ru.daldaza.rooms.full");
    }

    protected override void CatchMessage(string message) {
        Debug.Log("ObjectIAP --- CatchMessage: " + message);
        // Restore and purchase results share the same success and failure paths. Unknown messages
        // are ignored.
        switch (message) {
            case "IAP_PURCHASE_COMPLETE":
            onSuccess();
            break;
            case "IAP_RESTORE_COMPLETE":
            onSuccess();
            break;
            case "IAP_PURCHASE_FAILED":
            onFail();
            break;
            case "IAP_RESTORE_FAILED":
            onFail();
            break;
        }
    }
    private void onFail() {
        PUBLIC.downDarkness(onFailComplete);
    }
    private void onFailComplete() {
        unfreeze();
        if (onFailAction!=null) onFailAction();
    }
    private void onSuccess() {
        PUBLIC.downDarkness(onSuccessComplete);
    }
    private void onSuccessComplete() {
        unfreeze();
        // Passes the product_id field, which is whatever the last Purchase call stored.
        if (onSuccessAction!=null) onSuccessAction(product_id);
    }

    
}
