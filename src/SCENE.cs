/*
 * Base behaviour for each game scene. It holds static pointers to the current scene, quest, result
 * and award, and picks the scene after a quest from free-level limits, purchase state and store
 * readiness. Awake sets up language, root, sound and banner and registers the scene. Start calls
 * the subclass Init and, when START.complete is set, strips extra cameras and fades in to Go,
 * which starts the timer. Close fades to dark, then Kill sends the stored message and deletes the
 * scene.
 */
using System;
using System.IO;

using UnityEngine;

using Prime31;
using UnityEngine.Advertisements;

public class SCENE : ObjBase
{
	public const string SCENE_PURCHASE = "purchase";
	public const string SCENE_DOWNLOAD = "download";
	public const string SCENE_MAIN			= "main"	;
	public const string SCENE_RESULTS = "results";
	public const string SCENE_GAMEOVER = "gameover";
	public static SCENE currScene;	public static RecordQuest currQuest;	public static RecordResult currResult;
	public static RecordAward currAward;
	protected static int award;
	
	/// <summary>
	/// Nesting counter. Only the 0→1 and 1→0 transitions call OnPause, so two overlapping pauses
	/// resume only after both are released; the decrement is clamped at 0.
	/// </summary>
	protected static int pauseCount = 0;

	public static void AddPauseCount()
	{
		if(pauseCount < 1 && currScene != null)
		{
			currScene.OnPause(true);
		}
		pauseCount ++;
	}
	
	public static void DecPauseCount()
	{
		if(pauseCount == 1 && currScene != null)
		{
			currScene.OnPause(false);
		}
		pauseCount = Mathf.Max(0, pauseCount-1);
	}

	/// <summary>
	/// If the next quest's index is below MaxFreeLevels, or the account is full, its scene is used.
	/// Otherwise the result is purchase, or download when IAP is not ready. With no next quest, the
	/// same purchase/download rule applies unless the current quest is the last, which gives
	/// gameover. With no current quest, the result is main. For example, a limit of 5 and a next
	/// index of 5 on a non-full account gives purchase.
	/// </summary>
	public static string GetNextSceneName()
	{
		string nextSceneName = SCENE_MAIN;
		if(currQuest != null)
		{
			RecordQuest nextQuest = Task.GetNextQuest(currQuest.id);
			if(nextQuest != null)
			{
				int nextIndex = Task.GetQuestIndex(nextQuest.id);
				if(nextIndex < ACCOUNT.MaxFreeLevels() || ACCOUNT.IsFull())
				{
					nextSceneName = nextQuest.scene_name;
				}
				else
				{
					nextSceneName = SCENE_PURCHASE;
					if(! IAP.IsReady())
					{
						nextSceneName = SCENE_DOWNLOAD;
					}
				}
			}
			else if(Task.GetQuestIndex(currQuest.id) < Task.GetQuestCount() - 1)
			{
				nextSceneName = SCENE_PURCHASE;
				if(! IAP.IsReady())
				{
					nextSceneName = SCENE_DOWNLOAD;
				}
			}
			else
			{
				nextSceneName = SCENE_GAMEOVER;
			}
		}

		return nextSceneName;
	}
	
	public AudioClip soundEnvironment;
	protected float pauseTime = -1;
	
	protected float startTime = -1;
	protected string onKillMessage = null;
	protected bool isClosing = false;
	
	/// <summary>
	/// Shifting startTime removes paused time. Starting at 10, pausing at 25 and resuming at 40
	/// moves startTime to 25, so elapsed time at 40 reads 15. Pauses before Go (startTime -1) are
	/// not recorded, and a repeated pause keeps the first pauseTime.
	/// </summary>
	protected override void OnPause(bool pause)
	{
		if(pause && pauseTime < 0f && startTime >= 0f)
		{
			pauseTime = Time.time;
		}
		if(! pause && pauseTime > 0f)
		{
			startTime += Time.time - pauseTime;
			pauseTime = -1f;
		}
	}
	
	protected MenuReceived menuReceived;
	void Awake()
	{
		if(PUBLIC.language == Language.Unknown)
		{
			PUBLIC.language = PUBLIC.getSystemLanguage();
		}
		ObjBase.initROOT();

		if(currQuest == null)
		{
			currQuest = defineCurrentQuest();
		}

		currScene = this;
		SoundManager.init ();
		SoundManager.MANAGER.startSound(soundEnvironment);
		
		transform.parent = ROOT.transform;
		
		if(ACCOUNT.GetVersion() != RecordAccount.Version.FULL)
		{
			BANNER.Create();
		}
		
		ACCOUNT.Save();
	}
	
	void Start () 
	{
		Init ();
		// Without START.complete, the cameras stay and Go is not called here, so the timer and key
		// handling stay inactive.
		if(START.complete)
		{
			RemoveCameras();
			PUBLIC.downDarkness(Go);			
		}
	}

	private RecordQuest defineCurrentQuest()
	{
		return Task.GetQuestByScene(Application.loadedLevelName);
	}

    /// <summary>
    /// Keeps only MainCamera-tagged cameras parented directly to this scene, making each current
    /// and attaching darkness just past its near plane; other tagged objects are destroyed.
    /// </summary>
    public void RemoveCameras() 
    {
        GameObject[] cameraObjects = GameObject.FindGameObjectsWithTag("MainCamera");
        foreach (GameObject cameraObject in cameraObjects)
        {
            if ((cameraObject.transform.parent != null)&&(cameraObject.transform.parent.gameObject.GetInstanceID() == this.gameObject.GetInstanceID()))
            {
                Camera.SetupCurrent(cameraObject.GetComponent<Camera>());
				PUBLIC.attachDarkness(cameraObject.transform, cameraObject.GetComponent<Camera>().nearClipPlane * 1.05f);
            }
            else
            {
                GameObject.Destroy(cameraObject);
            }
        }
    }
	
	protected ObjectText createObjectText(StringLocalized str, int size, FONT.FontType type, GameObject container)
	{
		GameObject obj = new GameObject("txtTitle");
		ObjectText ot = obj.AddComponent<ObjectText>();
		
		ot.setFontType(type);
		ot.setSize(size);
		ot.setVAlign(FONT.VAlign.TOP);
		
		ot.setText(str);
		obj.transform.position = container.transform.position;
		
		obj.transform.rotation = container.transform.rotation;
		obj.transform.localScale = container.transform.localScale;
	
		
		obj.transform.parent = container.transform;
		return ot;
	}

	protected virtual Menu GetMenu(string menuName, System.Action action)
	{
		Menu menu = PUBLIC.OpenMenu(menuName, ROOT.transform).GetComponent<Menu>();
		menu.transform.parent = ROOT.transform;
		menu.SetOnKillAction(action);
		return menu;
	}
	
	protected virtual void Init () {}

	public virtual void Go()
	{
		startTime =  Time.time;
	}

	protected virtual void Update_This() {}
	
	void Update()
	{
		Update_This();
		checkAndroidButtons();
	}

	public void Close(string onKillMessage)
	{
		this.onKillMessage = onKillMessage;
		Close();
	}

	/// <summary>
	/// Freezing first stops input and key handling; Kill runs only once the darkness has risen.
	/// </summary>
	public void Close()
	{
		isClosing = true;
		freeze();
		PUBLIC.riseDarkness(Kill);
	}

	public virtual void Kill()
	{
		DoKill();
	}

	protected void DoKill()
	{
		// Moves the main camera out of this object's hierarchy before delete.
		Camera.main.transform.parent = transform.root;
		currScene = null;
		SendMessage(onKillMessage);
		delete();
	}
	
	void OnDestroy()
	{
		ACCOUNT.Save();
	}
	
	public static void Quit()
	{
		Application.Quit();
		FLURRY.close();
	}
	
	
	protected static int ratingN = -1;
	
	
	
	protected virtual void onAndroidEscape()
	{
		Quit();
	}
	protected virtual void onAndroidHome()
	{
	}
	protected virtual void onAndroidMenu()
	{
	}
	/// <summary>
	/// Keys are ignored while frozen, while closing, or before Go sets startTime.
	/// </summary>
	private void checkAndroidButtons()
	{
		if(!frozen && startTime >=0 && !isClosing)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				onAndroidEscape();
			}
			if(Input.GetKeyDown(KeyCode.Home))
			{
				onAndroidHome();
			}
			if(Input.GetKeyDown(KeyCode.Menu))
			{
				onAndroidMenu();
			}
		}
	}
}
