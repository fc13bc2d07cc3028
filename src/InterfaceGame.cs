/*
 * Game screen controller reached through a static instance. Awake registers the component and
 * resets the status and timer texts. The static setters forward to that instance and do nothing
 * before one exists. The help, back and pause handlers run whichever single action was last
 * registered.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InterfaceGame : MonoBehaviour 
{
    public static InterfaceGame Instance
    {
		get
        {
            return instance;
        }
    }

	private static InterfaceGame instance;
	public ItemsPanelGUI itemsPanel;
	public Text      textMessage;
	public Text      textTimer;
	public GameObject buttonHelp;  
	public GameObject buttonPause;
	public GameObject buttonBack;
	public Action onHelp;
	public Action onBack;
	public Action onPause;
	void Awake()
	{
		// The last component to wake replaces any earlier one as the shared instance.
		instance = this;
		SetStatusTextThis ("...");
		SetTimerThis ("...");
	}
	private void SetStatusTextThis (string message)
	{
		textMessage.text = message;
	}
	private void SetTimerThis (string strTime)
	{
		textTimer.text = strTime;
	}
	public void OnHelp ()
	{
		// With no action registered, the call does nothing.
		if (onHelp != null)
		{
			onHelp();
		}
	}
	public void OnBack ()
	{
		if (onBack != null)
		{
			onBack();
		}
	}
	public void OnPause ()
	{
		if (onPause != null)
		{
			onPause();
		}
	}
	public static void SetStatusText (string message)
	{
		if (Instance != null)
		{
			Instance.SetStatusTextThis(message);
		}
	}
	public static void SetTimer (string strTime)
	{
		if (null != Instance)
		{
			Instance.SetTimerThis(strTime);
		}
	}
	public static void ButtonHelpEnable (bool enable = true)
	{
		if (null != Instance && null != Instance.buttonHelp)
		{
			// Shows or hides the whole button object, and a null button reference is skipped.
			Instance.buttonHelp.SetActive(enable);
		}
	}
	public static void ButtonBackEnable (bool enable = true)
	{
		if (null != Instance && null != Instance.buttonBack)
		{
			Instance.buttonBack.SetActive(enable);
		}
	}
	public static void ButtonPauseEnable (bool enable = true)
	{
		if (null != Instance && null != Instance.buttonPause)
		{
			Instance.buttonPause.SetActive(enable);
		}
	}
	public static void SetHelpAction (Action onHelp)
	{
		if (Instance != null)
		{
			// Replaces any earlier action rather than adding to it, and passing null clears it.
			Instance.onHelp = onHelp;
		}
	}
	public static void SetPauseAction (Action action)
	{
		if (Instance != null)
		{
			Instance.onPause = action;
		}
	}
	public static void SetBackAction (Action action)
	{
		if (Instance != null)
		{
			Instance.onBack = action;
		}
	}
}
