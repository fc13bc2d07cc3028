/*
 * Menu that shows the stored in-game coin count in the txt-coins text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuReceived : Menu
{
	private int ingame;
	
	private bool started;
	
	public MenuReceived()
	{
	}

	public void SetIngame(int ingame) {
		this.ingame = ingame;
		// Before init runs, the value is only stored; init draws it.
		if (started) {
			Redraw();
		}
	}

	private void Redraw() {
		SetText("txt-coins", ingame.ToString());
	}

	protected override void init () {
		started = true;
		Redraw();
	}

	protected override void onAndroidEscape () {
		onClose();
	}
}
