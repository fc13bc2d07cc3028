/// <summary>
/// Sells three coin packs: each button shows a product's coin amount and store price, and a tap
/// stores the chosen product id, freezes the menu and starts the purchase after the darkness
/// overlay rises. CatchMessage receives the result and lowers the darkness. On failure it unfreezes
/// the menu; on success it unfreezes and closes it.
/// </summary>
public class MenuIAP : Menu {
    private string product_id;
    public MenuIAP() {
    }
    public void Init(int ingameRequired) {
        // Every "#" in the localized text is replaced by the count, so 120 puts "120" wherever a
        // "#" appears.
        string subtitle = RecordLocalization.getStringLoc("missing-coins").getString().Replace("#", ingameRequired.ToString());
        this.SetText("txt-subtitle", subtitle);
    }
    protected override void init() {
        MenuClass.SetButtonAction(base.gameObject, "BUTTON-TAPJOY", new System.Action(onTapJoy));
        setButton("BUTTON-IAP1", "ru.daldaza.rooms.1", new System.Action(onBuy1));
        setButton("BUTTON-IAP2", "ru.daldaza.rooms.2", new System.Action(onBuy2));
        setButton("BUTTON-IAP3", "ru.daldaza.rooms.3", new System.Action(onBuy3));
    }
    private void setButton(string objName, string product_id, System.Action onTap) {
        UnityEngine.GameObject button = this.findWithNameDeep(objName);
        MenuClass.SetText(button, "txt-coins", getCoins(product_id).ToString());
        MenuClass.SetText(button, "txt-cost", getCost(product_id).ToString());
        // Reuses an existing TouchObject or adds one, then overwrites its tap action, so a second
        // call keeps only the latest handler.
        TouchObject touch = button.GetComponent<TouchObject>();
        if (touch == null) {
            touch = button.AddComponent<TouchObject>();
        }
        touch.onTapActionExtern = onTap;
    }
    private int getCoins(string product_id) {
        Money money = IAP.GetMoney(product_id);
        UnityEngine.Debug.Log("getCoins: id=" + product_id + " money=" + (money != null ? money.ToString() : "NULL"));
        if (money != null) {
            return money.ingame;
        }
        // An id with no Money entry shows 0 coins instead of failing.
        return 0;
    }
    private string getCost(string product_id) {
        return IAP.GetProductPrice(product_id);
    }
    private void onBuy1() {
        product_id = "ru.daldaza.rooms.1";
        onBuy();
    }
    private void onBuy2() {
        product_id = "ru.daldaza.rooms.2";
        onBuy();
    }
    private void onBuy3() {
        product_id = "ru.daldaza.rooms.3";
        onBuy();
    }
    private void startPurchase() {
        IAP.Purchase(product_id);
    }
    private void onBuy() {
        // Freezing first blocks further taps until onFail or onSuccessComplete unfreezes the menu;
        // startPurchase is passed as the callback and reads the product_id the tap handler just
        // set.
        this.freeze();
        PUBLIC.riseDarkness(new System.Action(startPurchase));
    }
    private void onFail() {
        PUBLIC.downDarkness(new System.Action(unfreeze));
    }
    private void onSuccess() {
        PUBLIC.downDarkness(new System.Action(onSuccessComplete));
    }
    private void onSuccessComplete() {
        unfreeze();
        Close();
    }
    private void onTapJoy() {
    }
    protected override void onAndroidEscape() {
        onClose();
    }
    protected override void CatchMessage(string message) {
        UnityEngine.Debug.Log("GameIAP --- CatchMessage: " + message);
        switch (message) {
        // Restores count as success too; any other message is ignored.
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
}
