/*
 * Runs one quest level. It collects the ViewPoint components on the direct children of objects
 * named VIEWPOINTS, gives each one tap, finish and game-over callbacks, and then drives the timer,
 * camera moves and a paid help mode. Go freezes the scene and opens the stars menu. That menu's
 * kill action, StartGame, records startTime and unfreezes. While the level runs, Update_This
 * updates the timer, freezes the camera rotor during item drags and rechecks the viewpoints every
 * half second. Tapping a viewpoint tweens the camera to that viewpoint's camera, and Back returns
 * it to the saved pose. onGameOver scores the run, saves the results and sets finish, and the
 * scene closes once its audio stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneQuest : SCENE {

	public string onStartMessage;
	public AudioClip onFinishAudio;

	/// <summary>
	/// Filled once in Init. Every lookup by task id scans this array and returns the first match.
	/// </summary>
	private ViewPoint[] viewPoints;
	/// <summary>
	/// The viewpoint the hint points at. It is kept between checkHelp calls so the hint target
	/// changes at most once per helpDelay period.
	/// </summary>
	private ViewPoint currHelpViewPoint; 
	private CameraRotor3D cameraRotor;
	private ItemsPanelGUI itemsPanel;
	/// <summary>
	/// Camera pose saved when leaving the free view (currentTaskId NONE). OnBack tweens back to it.
	/// </summary>
	private Vector3 lastCamPos = Vector3.zero;
	private Quaternion lastCamRot;
	/// <summary>
	/// The task whose camera is being shown. NONE means the free rotating view.
	/// </summary>
	private TaskID currentTaskId = TaskID.NONE;
	private bool finish = false;
	/// <summary>
	/// Records whether the rotor was frozen before an item drag began, so the drag end does not
	/// unfreeze a camera that a viewpoint view froze.
	/// </summary>
	private bool lastCameraFrozen = false;
	private bool isDrag = false;
	private bool isCameraMoving = false;
	/// <summary>
	/// Starts at a value no rounded time can equal, so the first outTime call always writes the
	/// timer.
	/// </summary>
	private float lastOutTime = -99;
	/// <summary>
	/// A value of -1 means no check has run yet, so the first throttled check fires at once.
	/// </summary>
	private float lastCheckTime = -1;
	/// <summary>
	/// Time at which the help menu pops up by itself. Any negative value means none is scheduled.
	/// </summary>
	private float helpCheckTime = -1;
	/// <summary>
	/// Start of the current help period. A negative value makes the next checkHelp start a new
	/// period.
	/// </summary>
	private float lastCheckHelpTime = -1;
	private bool helpMode = false;
	private GameObject helpPointer = null;
	public float helperScale = 1;
	private MenuStars menu;
	private MenuHelp menuHelp;
	private MenuIAP menuIAP;
	private Menu menuReview;

	protected override void Init()
	{
		// Falls back to the first quest when none was selected before this scene loaded.
		if ( currQuest == null ) {
			currQuest = Task.GetQuest(0);
		}
		
		// кнопка назад
		initArrowBack();
		
		// кнопка пауза
		initPauseButton();
		
		// кнопка помощь
		initHelpButton();
		
		// инициализация viewPoint-точек
		GameObject[] root = findWithNameDeepSet ( "VIEWPOINTS" );

		// A child may carry several ViewPoint components. Each one becomes its own entry, so
		// several tasks can share one GameObject and its collider.
		System.Collections.ArrayList arrList = new System.Collections.ArrayList();
		
		for ( int i = 0; i < root.Length; i ++ ) {
			GameObject areaV = root[i];
			
			for ( int j = 0; j < areaV.transform.childCount; j ++ ) {
				GameObject child = areaV.transform.GetChild (j).gameObject;
				ViewPoint[] vp = child.GetComponents<ViewPoint>();
				
				if ( vp != null && vp.Length > 0 ) {
					foreach ( ViewPoint vpT in vp ) {
						arrList.Add(vpT);	
					}
				}
			}
		}
		
		viewPoints = new ViewPoint[arrList.Count];
		
		for ( int j = 0; j < viewPoints.Length; j ++ ) {
			viewPoints[j] = (ViewPoint) arrList[j];	
		}
		
		for ( int i = 0; i < viewPoints.Length; i ++ ) {
			viewPoints[i].Init(onTapViewPoint, onFinishViewPoint, onGameOver);
		}
		
		itemsPanel = InterfaceGame.Instance.itemsPanel;
		// Only the drop callback is given. The panel reports where an item was released, and
		// onItemDrop resolves the target.
		itemsPanel.Init(null, onItemDrop);
		
		// Clears the status to "..." and blanks the timer, because outTime prints nothing for
		// non-positive times.
		outStatusText("...");
		outTime(-1);
		
		// A negative helpCost turns help mode on from the start, with no menu or payment.
		if ( currQuest != null && currQuest.helpCost < 0 ) {
			helpEnable();
		}
	}
	
	// -------------------------------------------------------------
	// TOP BUTTONS
	// -------------------------------------------------------------
	
	void initArrowBack()
	{
		InterfaceGame.SetBackAction(OnBack);
		InterfaceGame.ButtonBackEnable(false);
	}

	// -------------------------------------------------------------
	// buttons action
	// -------------------------------------------------------------

	void initPauseButton()
	{
		InterfaceGame.SetPauseAction(onPause);
	}
	
	// -------------------------------------------------------------

	void initHelpButton()
	{
		InterfaceGame.SetHelpAction(OnHelp);
		// Here the help button is enabled only when helpDelay is negative. StartGame later enables
		// it anyway unless help mode is already on.
		InterfaceGame.ButtonHelpEnable(currQuest.helpDelay < 0);
	}

	public override void Go()
	{
		// A negative startTime keeps Update_This and the Android pause handlers idle until
		// StartGame runs.
		startTime = -1;
		freeze();
		ShowIntro();
	}

	private void ShowReview()
	{
		// Opens the review menu only if none is open. Closing it clears the reference and shows
		// the intro.
		if ( !menuReview ) {
			menuReview = PUBLIC.OpenMenu("MENU-REVIEW", 0.5f).GetComponent<Menu>();
			menuReview.SetOnKillAction(ShowReviewComplete);
			menuReview.gameObject.SetActive(true);
		}
	}

	void ShowReviewComplete()
	{
		menuReview	= null;
		ShowIntro();
	}

	void ShowIntroInt(int award)
	{
		ShowIntro();
	}

	void ShowIntro()
	{
		// StartGame is the menu's kill action, so the level begins when the player closes the
		// intro menu.
		menu	= GetMenuStars(StartGame);
		menu.Init(currQuest.id);
	}
	
	void StartGame()
	{
		startTime = Time.time;
		// Schedules the automatic help prompt a quest-specific number of seconds after the start.
		helpCheckTime = Time.time + currQuest.GetHelpRemindTime();
		// This is the only place cameraRotor is set, so the drag and camera code in Update_This
		// and onTapViewPoint must run after StartGame.
		cameraRotor	= Camera.main.GetComponent<CameraRotor3D>();
		menu = null;
		if ( !helpMode )
			InterfaceGame.ButtonHelpEnable(true);
		InterfaceGame.ButtonPauseEnable(true);
		
		unfreeze();
		
		SendMessage(onStartMessage);
	}
	
	//------------------------------------------------

	void outTime(float time)
	{
		// Rounds to tenths so the timer text is rewritten only when the shown value changes. For
		// example, 12.34 becomes 123.4, rounds to 123 and gives 12.3.
		time	= Mathf.RoundToInt(time * 10) / 10.0f;
		
		if ( time != lastOutTime ) {
			string str	= string.Empty;
			if ( time > 0 ) {
				str = PUBLIC.GetTime(time);
			}
			InterfaceGame.SetTimer(str);
			lastOutTime	= time;
		}
	}
	
	//------------------------------------------------

	protected override void Update_This() {
		// Runs only after StartGame, while nothing has frozen the scene and no pause is counted.
		if ( !frozen && startTime >= 0 && pauseCount < 1 ) {
			if ( !finish ) {
				outTime(Time.time - startTime);
				
				// At the start of a drag, the rotor is frozen once and its prior state is saved.
				// At the end, the rotor is unfrozen only if it was not frozen before the drag.
				if ( itemsPanel != null && itemsPanel.IsDrag() ) {
					if ( !isDrag ) {
						isDrag = true;
						lastCameraFrozen	= cameraRotor.IsFrozen();
						cameraRotor.freeze();
					}
				} else {
					if ( isDrag ) {
						isDrag = false;
						
						if ( !lastCameraFrozen ) {
							cameraRotor.unfreeze();
						}
						lastCameraFrozen	= cameraRotor.IsFrozen();
					}
				}
				
				// Throttles the viewpoint scan to once every half second. onFinishViewPoint also
				// calls it directly.
				if ( Time.time - lastCheckTime > 0.5f ) {
					checkViewPoints();
				}
				
				// The reminder fires once, because OnHelp resets helpCheckTime to -1.
				if ( !helpMode && helpCheckTime >= 0 && Time.time >= helpCheckTime ) {
					OnHelp();
				}
			} else {
				// After game over, closing waits until the finish audio stops, then loads the
				// results scene.
				if ( GetComponent<AudioSource>() == null || !GetComponent<AudioSource>().isPlaying ) {
					Close("STARTLEVEL:results");
				}
			}
		}
	}
	
	//------------------------------------------------

	void checkViewPoints() {
		
		lastCheckTime	= Time.time;
		
		// проверяем вьюпоинты не закрыты ли уже
		foreach ( ViewPoint viewPoint in viewPoints ) {
			// Unfinished viewpoints recheck their availability against all viewpoints. Finished
			// repeatable ones are restarted once, guarded by IsRestarted.
			if ( !viewPoint.IsFinished() ) {
				viewPoint.CheckAvailable(viewPoints);
			} else {
				if ( viewPoint.IsRepeatable() && !viewPoint.IsRestarted() ) {
					viewPoint.Restart();
				}
			}
		}
		
		// The help target is re-evaluated at the same throttled rate.
		checkHelp();
	}

	//------------------------------------------------
	
	GameObject getGameObject(TaskID id)
	{
		foreach ( ViewPoint viewPoint in viewPoints ) {
			if ( viewPoint.taskID == id ) {
				return viewPoint.gameObject;	
			}
		}
		return null;
	}

	ViewPoint getViewPoint(TaskID id)
	{
		foreach ( ViewPoint viewPoint in viewPoints ) {
			if ( viewPoint.taskID == id ) {
				return viewPoint;	
			}
		}
		return null;
	}

	//------------------------------------------------
	// MENU
	//------------------------------------------------

	Menu GetMenu(string menuName, System.Action action)
	{
		// Every menu disables the help and pause buttons. Each menu's kill action is responsible
		// for enabling them again.
		InterfaceGame.ButtonHelpEnable(false);
		InterfaceGame.ButtonPauseEnable(false);
		Menu menu	= PUBLIC.OpenMenu(menuName, ObjBase.ROOT.transform).GetComponent<Menu>();
		menu.transform.parent	= ObjBase.ROOT.transform;
		menu.SetOnKillAction(action);
		return menu;
	}
	
	MenuStars GetMenuStars(System.Action action)
	{
		return GetMenu("MENU-COMMON", action).gameObject.GetComponent<MenuStars>();
	}

	//------------------------------------------------
	// помощь
	//------------------------------------------------
	
	bool noMenu()
	{
		// Counts only the stars, help and IAP menus. An open review menu does not block pause or
		// help here.
		if ( menu == null && menuIAP == null && menuHelp == null ) {
			return true;
		}
		return false;
	}
	
	void OnHelp()
	{
		// Clears the scheduled reminder even when no menu can be opened, so a blocked reminder is
		// not retried.
		helpCheckTime	= -1;
		
		if ( !helpMode && noMenu() && !finish ) {
			menuHelp	= GetMenu("MENU-HELP", onMenuHelpOff).gameObject.GetComponent<MenuHelp>();
			menuHelp.gameObject.SetActive(true);
			// onHelpEnable runs when the player confirms buying help at currQuest.helpCost.
			menuHelp.Init(currQuest.helpCost, onHelpEnable);
		}
	}

	//-------------------------------------

	void onMenuHelpOff()
	{
		InterfaceGame.ButtonHelpEnable(!helpMode);
		// Pause is re-enabled only in the free view, because moving to a viewpoint camera disables
		// it.
		InterfaceGame.ButtonPauseEnable(currentTaskId == TaskID.NONE);
		menuHelp	= null;
	}
	
	/// <summary>
	/// If the player can afford help, the cost is deducted (nothing is deducted for zero) and help
	/// mode turns on. Otherwise the IAP menu opens for the shortfall: cost 5 with 3 coins asks for
	/// 2. Closing the IAP menu reopens the help menu through onMenuIAPOff so the player can try
	/// again.
	/// </summary>
	void onHelpEnable()
	{
		int money	= ACCOUNT.GetMoney().ingame;
		int cost	= currQuest.helpCost;
		menuHelp	= null;
		
		if ( cost <= money ) {
			if ( cost > 0 ) {
				ACCOUNT.DecMoney(new Money { ingame = currQuest.helpCost });
			}
			helpEnable();

			onMenuHelpOff();
		} else {
			// покупка
			menuIAP	= GetMenu("MENU-IAP", onMenuIAPOff).gameObject.GetComponent<MenuIAP>();
			menuIAP.Init(cost - money);
		}
	}
	
	//-------------------------------------

	void helpEnable()
	{
		// Nothing in this class sets helpMode back to false, so help stays on for the rest of the
		// level.
		helpMode	= true;
		itemsPanel.HelpMode(helpMode);
		
		InterfaceGame.ButtonHelpEnable(false);
	}
	
	//-------------------------------------

	void onMenuIAPOff()
	{
		menuIAP	= null;
		OnHelp();
	}

	//------------------------------------------------
	// пауза
	//------------------------------------------------
	
	void onPause()
	{
		onPause(0);
	}
	
	void onPause(int id)
	{
		// Pausing reuses the intro stars menu, but its kill action is onMenuStarsOff, which
		// unfreezes the scene.
		if ( noMenu() && !finish ) {
			freeze();
			menu = GetMenuStars(onMenuStarsOff);
			menu.Init(currQuest.id);
			menu.gameObject.SetActive(true);
		}
	}

	//-------------------------------------

	void onMenuStarsOff()
	{
		InterfaceGame.ButtonHelpEnable(!helpMode);
		InterfaceGame.ButtonPauseEnable(true);
		
		menu = null;
		unfreeze();
	}

	//------------------------------------------------
	// BACK
	//------------------------------------------------

	void OnBack()
	{
		// Acts only while a viewpoint camera is shown. It clears the focus of every viewpoint and
		// tweens back to the saved free pose. onCameraMoved with NONE then unfreezes the rotor and
		// re-enables pause.
		if ( currentTaskId != TaskID.NONE ) {
			foreach ( ViewPoint viewPoint in viewPoints ) {
				viewPoint.SetFocus(null);	
			}
			
			CameraMove(lastCamPos, lastCamRot.eulerAngles, TaskID.NONE);
			
			InterfaceGame.ButtonBackEnable(false);
			outStatusText("...");
		}
	}

	//------------------------------------------------
	// PANEL
	//------------------------------------------------

	void onItemDrop(ItemID item, Vector2 posScreen)
	{
		// The drop target is matched by the instance id of the touched object. Viewpoints sharing
		// that object are tried in order, and the item leaves the panel only when ApplyItem
		// actually activates one of them.
		int touchId	= TouchObject.getTouchId(posScreen);
		
		foreach ( ViewPoint viewPoint in viewPoints ) {
			if ( viewPoint != null ) {
				if ( viewPoint.gameObject.GetInstanceID() == touchId ) {
					if ( !viewPoint.IsActivated() ) {
						viewPoint.ApplyItem(item);
						if ( viewPoint.IsActivated() ) {
							itemsPanel.Remove(item);
							outStatusText(viewPoint.GetTextResult());
							break;
						}
					}
				}
			}
		}
	}
	
	// ------------------------------------

	void outStatusText(string str) {
		// A plain string is shown the same way in both languages.
		outStatusText(new StringLocalized { ru = str, en = str });
	}

	void outStatusText(StringLocalized strLoc) {
		InterfaceGame.SetStatusText(strLoc != null ? strLoc.getString() : string.Empty);
	}

	// ------------------------------------

	bool availableTextTask(ViewPoint viewPoint)
	{
		// Decides whether this viewpoint's task text may be shown. A finished viewpoint is
		// rejected. An available one that is done and needs no item is also rejected. Otherwise it
		// is blocked while any other available viewpoint on the same object, whose task this one
		// requires, is not yet finished, done and emptied of its item.
		if ( viewPoint != null && !viewPoint.IsFinished() ) {
			
			if ( viewPoint.IsAvailable() ) {
				Task task = Task.GetTask(viewPoint.GetTaskId());
				if ( viewPoint.IsDone() && task != null && task.required_item == ItemID.NONE ) {
					return false;
				}
			}
			
			System.Collections.ArrayList arrList = new System.Collections.ArrayList();
			
			foreach ( ViewPoint vp in viewPoints ) {
				if ( vp.taskID != viewPoint.taskID && vp.gameObject.GetInstanceID() == viewPoint.gameObject.GetInstanceID() ) {
					arrList.Add(vp);
				}
			}
			
			if ( arrList.Count > 0 ) {
				for ( int i = 0; i < arrList.Count; i ++ ) {
					ViewPoint vp	= (ViewPoint) arrList[i];
					if ( viewPoint.HasRequiredTask(vp.GetTaskId()) ) {
						if ( vp.IsAvailable() ) {
							if ( !vp.IsFinished() || !vp.IsDone() || !vp.ItemWithdrawed() ) {
								return false;
							}
						}
					}
				}
			}
			return true;
		}
		
		return false;
	}
	
	// ------------------------------------

	StringLocalized getActualTask(GameObject obj)
	{
		// This local array holds only the tapped object's viewpoints and shadows the field. The
		// first one that passes availableTextTask supplies the text, which is help text in help
		// mode.
		ViewPoint[] viewPoints = obj.GetComponents<ViewPoint>();
		
		foreach ( ViewPoint viewPoint in viewPoints ) {
			
			if ( availableTextTask(viewPoint) ) {
				if ( helpMode ) {
					return viewPoint.GetTextHelp();
				}
				return viewPoint.GetTextTask();
			}
		}
		
		return null;
	}
	
	// ------------------------------------

	void onTapViewPoint(TaskID taskId)
	{
		// Taps during a camera tween are ignored.
		if ( !isCameraMoving ) {
			GameObject curObj	= getGameObject(currentTaskId);
			GameObject obj		= getGameObject(taskId);
			ViewPoint v			= getViewPoint(taskId);

			// Tapping the object already in view only refreshes the status text and does not move
			// the camera.
			if ( curObj != null && obj != null && curObj.GetInstanceID() == obj.GetInstanceID() ) {
				outStatusText( getActualTask(v.gameObject) );
				
			} else {
				outStatusText( getActualTask(v.gameObject) );
				
				// The camera moves only if the viewpoint has its own camera. Any hint pointer is
				// removed and pause is disabled until the tween returns to the free view.
				if ( v != null && v.getCamera() != null ) {
					
					delHelp();
					cameraRotor.freeze();
					InterfaceGame.ButtonPauseEnable(false);
					
					// The pose is saved only when leaving the free view, so hopping between
					// viewpoints still lets Back return to the original pose.
					if ( currentTaskId == TaskID.NONE ) {
						lastCamPos	= cameraRotor.transform.position;
						lastCamRot	= cameraRotor.transform.rotation;
					}
					
					Transform camT	= v.getCamera().transform;
					
					CameraMove(camT.position, camT.rotation.eulerAngles, taskId);
				}
			}
		}
	}

	//-------------------------------------

	void onFinishViewPoint(TaskID taskId)
	{
		// Read before any state changes, so it refers to the view the player is in when the task
		// finishes.
		ViewPoint oldVP		= getViewPoint(currentTaskId);
		ViewPoint viewPoint	= getViewPoint(taskId);
		
		if ( viewPoint != null && viewPoint.IsAvailable() ) {
			// The viewpoint's item moves into the panel. Its result text is shown only outside
			// help mode.
			ItemID item	= viewPoint.WithdrawItem();
			itemsPanel.Add(item);
			
			if ( !helpMode ) {
				StringLocalized strLoc	= viewPoint.GetTextResult();
				if ( strLoc != null ) {
					outStatusText(strLoc);
				}
			}
		}
		
		// Rechecks at once instead of waiting for the half-second throttle, so newly unlocked
		// viewpoints and the help target update immediately.
		checkViewPoints();
		
		if ( viewPoint != null ) {
			// Refocuses every viewpoint on the finished viewpoint's camera when there is no
			// current view or the current view uses that same camera.
			if ( oldVP == null || oldVP.getCamera() == viewPoint.getCamera() ) {
				Camera camera	= viewPoint.getCamera();
				viewPoint.SetFocus(null);
				
				foreach ( ViewPoint vp in viewPoints ) {
					vp.SetFocus(camera);	
				}
			}
		}
	}

	//------------------------------------------------
	// CAMERA
	//------------------------------------------------

	void CameraMove(Vector3 pos, Vector3 rot, TaskID toID)
	{
		// currentTaskId changes when the move starts, not when it ends. isCameraMoving blocks taps
		// until onCameraMoved runs.
		isCameraMoving	= true;
		float time		= 0.5f;
		currentTaskId	= toID;
		
		// Both tweens last 0.5 s and are linear. Only the rotation tween reports completion,
		// calling onCameraMoved with toID.
		iTween.MoveTo(cameraRotor.gameObject, iTween.Hash("position", pos, "time", time, "easetype", "linear" ) );
		iTween.RotateTo(cameraRotor.gameObject, iTween.Hash("rotation", rot, 
															"time", time, 
															"easetype", "linear", 
															"oncompletetarget", gameObject, 
															"oncomplete", "onCameraMoved",
															"oncompleteparams", toID) );

		// Viewpoint colliders are disabled during the move so nothing can be tapped. onCameraMoved
		// enables them again.
		foreach ( ViewPoint viewPoint in viewPoints ) {
			if ( viewPoint.gameObject.GetComponent<Collider>() != null ) {
				viewPoint.gameObject.GetComponent<Collider>().enabled = false;
			}
		}
	}

	//-------------------------------------

	void onCameraMoved(TaskID id)
	{
		isCameraMoving	= false;

		foreach ( ViewPoint viewPoint in viewPoints ) {
			if ( viewPoint.gameObject.GetComponent<Collider>() != null ) {
				viewPoint.gameObject.GetComponent<Collider>().enabled = true;
			}
		}
		
		// Arriving in the free view gives rotation back to the player. Arriving at a viewpoint
		// enables Back and focuses every viewpoint on that viewpoint's camera.
		if ( id == TaskID.NONE ) {
			cameraRotor.unfreeze();
			InterfaceGame.ButtonPauseEnable(true);
		} else {
			InterfaceGame.ButtonBackEnable(true);
			ViewPoint viewPoint	= getViewPoint(id);
			
			if ( viewPoint != null ) {
				foreach ( ViewPoint vp in viewPoints ) {
					vp.SetFocus(viewPoint.getCamera());	
				}
			}
		}
	}

	//------------------------------------------------

	RecordAward calcAward(int stars, int starsBest)
	{
		// The quest's money is split into fl + fl + ceil, where fl = floor(mod / 3) and ceil = mod
		// - 2*fl, and each newly earned star pays a share. Reaching three stars pays ceil plus fl
		// for each further new star. For example, with mod 10 (fl 3, ceil 4): going from 0 to 3
		// stars pays 10, from 1 to 2 pays 3, and from 2 to 3 pays 4. Without improvement, the
		// award is 2 for three stars and 1 otherwise.
		int award		= 0;
		int mod			= SCENE.currQuest.award.money.ingame;
		int fl			= Mathf.FloorToInt(mod / 3.0f);
		int ceil		= mod - fl * 2 ;

		if ( stars > starsBest ) {
			int diff	= stars - starsBest;
			
			if ( stars == 3 ) {
				award	= ceil + (diff - 1) * fl;
			} else {
				award	= fl * diff;
			}
		} else {
			if ( stars == 3 ) {
				award	= 2;
			} else {
				award	= 1;
			}
		}

		return new RecordAward { money = new Money { ingame = award } };
	}

	//------------------------------------------------

	void onGameOver()
	{
		if ( onFinishAudio != null ) {
			playAudio(onFinishAudio);
		}

		// Time is counted in whole seconds. Reaching time_gold or less earns 3 stars, time_silver
		// or less earns 2, and anything slower earns 1.
		float time	= Mathf.Floor(Time.time - startTime);
		int stars	= 1;

		if ( time <= SCENE.currQuest.time_gold ) {
			stars = 3;
		} else if (time <= SCENE.currQuest.time_silver) {
			stars = 2;
		}
		
		SCENE.currResult	= new RecordResult { scene_id = SCENE.currQuest.id, stars = stars, time = time };
		// The best stars are read before AddResults stores this run, so the award compares against
		// the previous record.
		SCENE.currAward		= calcAward(stars, ACCOUNT.GetStars(SCENE.currQuest.id)); 
		
		FLURRY.ReportResults(SCENE.currQuest.id, stars, time, helpMode);

		ACCOUNT.AddMoney(SCENE.currAward.money);
		ACCOUNT.AddResults(currResult);
		// save local results
		ACCOUNT.Save();
			
		// Set last. From here Update_This stops gameplay and closes the scene when the audio ends.
		finish	= true;
	}
	
	//----------------------------------------

	void checkHelp() {
		// Picks the first viewpoint ready for help. A new period starts once helpDelay has passed
		// since the last one. Inside a period, if the first ready viewpoint is no longer the
		// current target, the hint is hidden instead of switched. For example, with helpDelay 10
		// the target changes at most once every 10 s.
		if ( helpMode ) {
			ViewPoint viewPointHelp = null;
			
			foreach ( ViewPoint viewPoint in viewPoints ) {
				if ( viewPointHelp == null && readyToHelp(viewPoint) ) {
					viewPointHelp = viewPoint;
				}
			}

			if ( lastCheckHelpTime < 0 || Time.time - lastCheckHelpTime >= SCENE.currQuest.helpDelay ) {
				lastCheckHelpTime = Time.time;
			} else {
				if ( viewPointHelp != currHelpViewPoint ) {
					viewPointHelp = null;
				}
			}
			
			currHelpViewPoint = viewPointHelp;
			outHelp(currHelpViewPoint);
		}
	}
	
	//-------------------------------------

	bool readyToHelp(ViewPoint viewPoint)
	{
		// A viewpoint is ready for help when it is unfinished, available, not restarted and has a
		// camera, and it either needs no item or the panel already holds that item. A missing task
		// record gives false.
		if ( !viewPoint.IsFinished() && viewPoint.IsAvailable() && !viewPoint.IsRestarted() && viewPoint.getCamera() != null ) {
			
			Task task	= Task.GetTask(viewPoint.taskID);
			
			if ( task != null ) {
				if ( task.required_item	== ItemID.NONE ) {
					return true;
				} else {
					if ( itemsPanel.HasItem(task.required_item) ) {
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	//-------------------------------------

	void outHelp(ViewPoint viewPoint)
	{

		// With no target or no camera, the pointer is removed.
		if ( viewPoint != null && viewPoint.getCamera() != null ) {
			Camera camera		= viewPoint.getCamera();
			ViewPoint currVP	= getViewPoint(currentTaskId);

			outStatusText(viewPoint.GetTextHelp() );
			
			if ( camera != null ) {
				// The pointer is placed only when the target's camera is not the one in view. It
				// is created once and reused.
				if ( currVP == null || currVP.getCamera() != camera ) {
					if ( helpPointer == null ) {
						helpPointer = Instantiate(Resources.Load("HELP-POINTER")) as GameObject;
						helpPointer.transform.localScale = Vector3.one * helperScale;
						helpPointer.transform.parent	= transform;
					}
						
					// The pointer sits halfway between the viewpoint and its camera and faces the
					// same way as that camera.
					Vector3 pos			= ( viewPoint.transform.position + camera.transform.position ) / 2;
					helpPointer.transform.position	= pos;
					helpPointer.transform.rotation	= camera.transform.rotation;
				}
			}
		} else {
			delHelp();
		}
	}

	//-------------------------------------

	private void delHelp()
	{
		if ( helpPointer != null ) {
			ObjBase.Delete(helpPointer);
		}
		helpPointer	= null;
	}

	//------------------------------------------------
	// ANDROID
	//------------------------------------------------

	protected override void onAndroidEscape()
	{
		// Escape pauses only after the level has started, while unfrozen, and not while the review
		// menu is open.
		if ( menuReview == null && startTime > 0 && !frozen ) {
			onPause();
		}
	}
	
	//-------------------------------------

	protected override void onAndroidMenu()
	{
		if ( startTime > 0 && !frozen ) {
			onPause();
		}
	}
	
	//-------------------------------------

	protected override void onAndroidHome()
	{
		if ( startTime > 0 && !frozen ) {
			onPause();
		}
	}

}
