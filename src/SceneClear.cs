/*
 * A scene whose close button returns to the main scene.
 */
using UnityEngine;

public class SceneClear : SCENE
{
  protected override void Init()
  {
    MenuClass.SetButtonAction(gameObject, "button-close", onClose);
  }

  void onClose()
  {
    Close("STARTLEVEL:main");
  }
}
