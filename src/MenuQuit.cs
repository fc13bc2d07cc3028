/// <summary>
/// Confirmation menu: the yes button runs SCENE.Quit, and Android escape just closes it.
/// </summary>
public class MenuQuit : Menu {
    public MenuQuit() {
    }
    protected override void init() {
        MenuClass.SetButtonAction(base.gameObject, "button-yes", SCENE.Quit);
    }
    protected override void onAndroidEscape() {
        onClose();
    }
}
