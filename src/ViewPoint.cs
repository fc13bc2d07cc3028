/*
 * Drives one task point in a scene. It looks up a Task by taskID, finds the point's camera, skin
 * and item objects, and moves through available, complete and finished states. A controller calls
 * CheckAvailable with all points to unlock this one once every point carrying a required task is
 * finished. It calls SetFocus when the camera changes and receives callbacks through Init.
 * Completion comes from a tap or matching item (ApplyItem), a matching message (CatchMessage) or a
 * subclass. Complete plays the clip and sound, and Update_This calls checkFinish once they end.
 * Subclasses hook in through init, onAvailable, onUpdate and the focus methods, and hold isDone
 * false until their puzzle is solved.
 */
using System;
using UnityEngine;

/// <summary>
/// View point base mech.
/// </summary>

public class ViewPoint : TouchObject {

	/// <summary>
	/// When non-empty, only a received message equal to this completes the point; ApplyItem then
	/// does nothing, and CheckAvailable does not auto-complete unless startAutomatically is set.
	/// </summary>
	public string messageToComplete = string.Empty;
	public string onCompleteMessage = string.Empty;
	public TaskID taskID = TaskID.NONE;

	public string skinName = string.Empty;
	public string itemName = string.Empty;

	public AnimationClip taskClip;
	public bool startAutomatically = false;
	public bool disableColliderOnFocus = true;

	/// <summary>
	/// Divides the clip length when estimating how long the completion animation runs; for example
	/// a 3 s clip at 1.5 lasts 2 s.
	/// </summary>
	public float taskClipSpeed = 1.0f;

	private Camera cameraView = null;
	private Task task;

	// SKIN AND ITEM
	protected GameObject skin;
	protected GameObject item;

	protected bool isAvailable = false;
	protected bool isComplete = false;
	protected bool isFinished = false;
	protected bool focusOn = false;

	/// <summary>
	/// Set once WithdrawItem has handed out the task's item, so it is handed out at most once.
	/// </summary>
	private bool withdrawItem = false;
	/// <summary>
	/// True after a Restart called outside Awake, until the next Complete; while set, IsFinished
	/// reports true.
	/// </summary>
	private bool restarted = false;
	
	// SOUNDS
	protected AudioClip audioReaction;
	
	/// <summary>
	/// Gate for finishing: base points keep it true, subclasses clear it in init and set it when
	/// their puzzle is solved; Update_This calls checkFinish only while it is true.
	/// </summary>
	protected bool isDone = true;
	
	/// <summary>
	/// Time of the last Complete; it stays -1 until then, which keeps Update_This from finishing.
	/// </summary>
	private float completeTime = -1;
	
	private Action<TaskID> onTapExtern = null;
	private Action<TaskID> onFinish = null;
	private Action onGameOver = null;

	/// <summary>
	/// Stores the controller callbacks; any may be null, and each call site checks for it.
	/// </summary>
	public void Init(Action<TaskID> onTap, Action<TaskID> onFinish, Action onGameOver){
		this.onTapExtern = onTap;
		this.onFinish = onFinish;
		this.onGameOver = onGameOver;
	}
	
	protected virtual Task getTask (){
		return Task.GetTask(taskID);
	} 

	protected virtual void init(){
		// DEFAULT
	}
	
	/// <summary>
	/// Restart runs init before audioAction is moved into audioReaction, so subclass init still
	/// sees the inspector sound (ViewPointCode copies it to its keys); clearing restarted
	/// afterwards keeps a fresh point from counting as finished.
	/// </summary>
	void Awake(){
		task = getTask(); 
		Restart();
		restarted = false;

		// The sound is played later by Complete as the reaction.
		audioReaction = audioAction;
		audioAction = null;

		if (gameObject.GetComponent<AudioSource> () != null) {
			gameObject.GetComponent<AudioSource> ().clip = null;
		}
	}

	protected virtual void onStart(){}

	public bool IsRepeatable(){
		return (task != null ? task.repeatable : false );
	}

	public bool IsRestarted(){
		return restarted;
	}

	public virtual void Restart(){
		isComplete = false;
		isDone = true;
		isFinished = false;
		restarted = true;

		init();
	}

	/// <summary>
	/// Looks the skin up by name once and caches it; an empty name leaves it null.
	/// </summary>
	protected GameObject getSkin(){
		if (skin == null && skinName != null && skinName.Length > 0 ) {
			skin = GameObject.Find(skinName);
		}
		
		return skin;
	}

	/// <summary>
	/// Uses the first child carrying a Camera as this point's view camera, then applies the task's
	/// hide flags: the skin when hide_skin_before, the item found deep inside the skin when it is
	/// hidden until available or complete, and the whole point when it waits on required tasks.
	/// </summary>
	void Start () {
		onStart();

		if (task != null) {
			GameObject[] childs = GetChilds();

			if (childs != null) {
				foreach (GameObject child in childs){
					Camera cam = child.GetComponent<Camera>();
					if (cam != null){
						cameraView = cam;
						break;
					}
				}
			}

			// ITEM & SKIN.
			if (getSkin() != null) {
				if (task.hide_skin_before){
					skin.SetActive(false);
				}

				item = ObjBase.findWithNameDeep(skin, itemName);
				if(item != null){
					if (task.hide_item_incomplete || task.hide_item_unavailable){
						item.SetActive(false);
					}
				}
			}

			if (task.hide_view_before && task.required_tasks != null){
				gameObject.SetActive(false);
			}
			
		}
	}

	protected virtual void onUpdate(){}
	
	protected virtual void onUpdateAlways(){}
	
	/// <summary>
	/// Finishing waits at least 1 s after Complete and then until the skin animation and audio
	/// stop; if either still plays, it finishes anyway once the longer of the audio length and
	/// scaled clip length has passed, e.g. a 2 s clip and 3 s of audio finish after 3 s.
	/// </summary>
	protected override void Update_This(){
		// UPDATE INSISTS 
		if (	focusOn	) onUpdate();
			
		onUpdateAlways();

		// WAIT COMPLETE BEFOR CHECK FINISHED
		if (isComplete && completeTime >= 0 && Time.time - completeTime >= 1.0f){

			// Once the sound has stopped, the clip and both sound fields are dropped, so a later
			// Complete plays no reaction sound.
			if(gameObject.GetComponent<AudioSource>() != null
				&& !gameObject.GetComponent<AudioSource>().isPlaying)
			{
				gameObject.GetComponent<AudioSource>().clip = null;
				audioAction = null;
				audioReaction = null;
			}

			if (	!isFinished 
			    && 	isDone)
			{
				if (	(skin == null 
				    || skin.GetComponent<Animation>() == null
				    || !skin.GetComponent<Animation>().isPlaying)
				    &&	(gameObject.GetComponent<AudioSource>() == null
				     ||	gameObject.GetComponent<AudioSource>().clip == null
				     ||	!gameObject.GetComponent<AudioSource>().isPlaying)
				    )
				{
					checkFinish();
				}
				else if (Time.time - completeTime > Mathf.Max(audioTime(), animationTime()))
				{
					checkFinish();
				}
			}
		}
	}

	/// <summary>
	/// Length of the skin's current default clip scaled by taskClipSpeed, or 0 without an
	/// animation.
	/// </summary>
	private float animationTime(){
		if (skin != null
		    && skin.GetComponent<Animation>() != null
		    && skin.GetComponent<Animation>().clip != null)
		{
			return skin.GetComponent<Animation>().clip.length / taskClipSpeed;
		}

		return 0f;
	}

	private float audioTime(){
		if (gameObject.GetComponent<AudioSource>() != null
		    && gameObject.GetComponent<AudioSource>().clip != null)
		{
			return gameObject.GetComponent<AudioSource>().clip.length;
		}

		return 0f;
	}
	
	/// <summary>
	/// The point is marked finished and its collider re-enabled before the tap message, the
	/// onFinish callback and onCompleteMessage go out, so receivers already see it finished; hiding
	/// the skin or view follows, and the game-over callback comes last.
	/// </summary>
	protected void checkFinish(){
		// STATE
		isFinished = true;

		// TAP 
		enableCollider(true);

		// TO TASK
		SendMessage (onTapMessage); 
		
		// TO FINISH HANDLER
		if (onFinish != null){
			if (task != null){
				onFinish (task.id);
			} else {
				// Points without a task still report finishing, with TaskID.NONE.
				onFinish (TaskID.NONE);
			}
		}
		
		SendMessage (onCompleteMessage); 
		
		if (task != null) {
			if (task.hide_skin_on_complete && skin != null) {
				skin.SetActive (false);
			}
			
			if (task.hide_view_on_complete) {
				gameObject.SetActive (false);
			}
		}
		
		if (task != null && task.game_over && onGameOver != null) {
			onGameOver();
		}
	}

	// FOCUS
	
	protected virtual void OnFocusIn (){
		// Drops its own collider while focused only if it is available and not yet complete;
		// OnFocusOut turns it back on.
		if (isAvailable && !isComplete && disableColliderOnFocus){
			GetComponent<Collider>().enabled = false;
		}
	}
	
	protected virtual void OnFocusOut (){
		if (disableColliderOnFocus){
			GetComponent<Collider>().enabled = true;
		}
	}
	
	/// <summary>
	/// Focus is on only when the given camera is the same instance as the child camera found in
	/// Start; a null camera, or a point without one, loses focus.
	/// </summary>
	public void SetFocus(Camera focusCamera){
		if (	focusCamera != null 
		    && cameraView != null 
		    && focusCamera.GetInstanceID() == cameraView.GetInstanceID())
		    {
				focusOn = true;
				OnFocusIn();
			} else {
				focusOn = false;
				OnFocusOut();
		}
	}
	
	public bool IsDone(){
		return isDone;
	}

	public bool IsComplete(){
		return isComplete;
	}
	
	public bool IsAvailable(){
		return isAvailable;
	}

	protected virtual void onAvailable(){}

	/// <summary>
	/// Becomes available when no unfinished point in the list carries a task this task requires,
	/// and a restarted point counts as finished. The reveal block runs only on the change to
	/// available, and isAvailable never returns to false here. A point needing no action (no item,
	/// no given item, no clip, no message) or set to start automatically completes at once, unless
	/// a subclass holds isDone false.
	/// </summary>
	public void CheckAvailable(ViewPoint[] viewPointList){
		if (task != null) {
			bool available = true; 
			
			foreach(ViewPoint vp in viewPointList){
				if (!vp.IsFinished() && HasRequiredTask(vp.taskID)){
					available = false;
				}
			}
			
			if (available && !isAvailable){
				if (task.hide_skin_before){
					if (skin != null)
						skin.SetActive(true);
				}

				if (task.hide_item_unavailable){
					if (item != null){
						// The item is shown here only when the task needs no item applied.
						if (task == null || task.required_item == ItemID.NONE){
							item.SetActive(true);
						}
					}
				}

				gameObject.SetActive(true);

				onAvailable();
			
				if (isDone){
					if (item == null && GetItemId () == ItemID.NONE && taskClip == null && (messageToComplete == null || messageToComplete.Length < 1))
					{
						Complete();
					}
					else if (startAutomatically)
					{
						Complete ();
					}
				}
			}

			if (!isAvailable){
				isAvailable = available; 
			}
		}
	}
	
	/// <summary>
	/// Points hidden before availability give no camera until they become available.
	/// </summary>
	public Camera getCamera (){
		if (task != null && task.hide_view_before && ! isAvailable){
			return null;
		}

		return cameraView;
	}
	
	/// <summary>
	/// Ignored once complete, while unavailable, or when a message is required. With a task, a bare
	/// tap (ItemID.NONE) completes only while focused and only if no item is needed, and a given
	/// item completes only if it equals required_item; without a task any call completes.
	/// </summary>
	public void ApplyItem (ItemID item){
		
		if (	isAvailable 
		    && 	!isComplete
		    && ((messageToComplete == null ||  messageToComplete.Length < 1))
		    && task != null ) {
			// NO ITEM
			if (	item == ItemID.NONE
			    &&	task.required_item == ItemID.NONE
			    && 	focusOn)
			    {
					Complete ();
			}
			
			
			// WITH ITEM
			if (item != ItemID.NONE && item == task.required_item){
				Complete ();
			}
		}
		
		if (	isAvailable 
		    && 	!isComplete
		    && (messageToComplete == null ||  messageToComplete.Length < 1)
		    && task == null)
		    {
				Complete ();
		}
		
	}
	
	private void enableCollider(bool state){
		if(GetComponent<Collider>() != null){
			GetComponent<Collider>().enabled = state;
		}
	}
	
	/// <summary>
	/// Shows the point, skin and item so the clip can play on them, then hides the item again if
	/// the task hands out an item; the collider stays off until checkFinish re-enables it.
	/// </summary>
	protected void Complete (){
		// ---> MAIN ACTION!!! <---
		completeTime = Time.time;
		
		gameObject.SetActive(true);
		if(skin != null) skin.SetActive(true);
		if(item != null) item.SetActive(true);

		if (taskClip != null){
			playAnimation(taskClip, taskClipSpeed);
		}

		if(item != null && task != null && task.item_id != ItemID.NONE){
			item.SetActive(false);
		}
		
		playAudio(audioReaction);

		isComplete = true;
		restarted = false;
		enableCollider(false);
	}
	
	public bool IsActivated(){
		return isComplete;
	} 

	/// <summary>
	/// Restarted points report finished, so they do not block points that require them in
	/// CheckAvailable.
	/// </summary>
	public bool IsFinished(){
		if (restarted) return true;
		return isFinished;
	} 
	
	public bool HasRequiredTask(TaskID task_id){
		if (	task != null
		    && 	task.required_tasks != null)
		    {

				foreach (TaskID task_cmp in task.required_tasks){
					if (task_cmp == task_id) return true;
				}
		}
		
		return false;
	}

	public TaskID GetTaskId(){
		return isAvailable ? taskID : TaskID.NONE;
	}

	public ItemID GetItemId(){
		return task != null ? task.item_id : ItemID.NONE;
	}

	/// <summary>
	/// Hands out the task's item id once the point is finished; later calls return ItemID.NONE.
	/// </summary>
	public ItemID WithdrawItem(){
		if ( !withdrawItem && IsFinished()){
			withdrawItem = true;
			return task.item_id;
		}

		return ItemID.NONE;
	}

	/// <summary>
	/// True when the task gives no item, or once it has been withdrawn.
	/// </summary>
	public bool ItemWithdrawed(){
		if (task != null && task.item_id != ItemID.NONE){
			return withdrawItem;
		}

		return true;
	}
	
	public StringLocalized GetTextTask(){
		if (task == null) return null; 
		return task.text_task;
	}
	
	public StringLocalized GetTextResult(){
		if (task == null) return null;
		return task.text_result;
	}
	
	/// <summary>
	/// Falls back to the task text when no help text is set.
	/// </summary>
	public StringLocalized GetTextHelp(){
		if (task == null) return null;
		return task.text_help != null ? task.text_help : task.text_task;
	}
	
	/// <summary>
	/// Adds an Animation component to the skin if needed, registers the clip under its own name
	/// once, makes it the default clip that animationTime measures, and plays it at the given
	/// speed.
	/// </summary>
	private void playAnimation(AnimationClip clip, float speedRate){
		GameObject _skin = getSkin();
		
		// CONTROLLS
		
		if (_skin.GetComponent<Animation>() == null){
			_skin.AddComponent<Animation>();
		}
		
		// LOCALS
		Animation anm = _skin.GetComponent<Animation>();
		
		// PLAY
		if(anm != null && clip != null){
			if (anm.GetClip(clip.name) == null){
				anm.AddClip(clip, clip.name);
			}
			
			anm.clip = anm.GetClip(clip.name);
			
			anm.Play();
			
			ObjBase.SetAnimationSpeed(anm, speedRate);
		}
	}
	
	private bool isViewAvailable(){
		return true;
	}
	
	protected void tapReport (){
		if (onTapExtern != null && task != null && isViewAvailable()){
			onTapExtern(task.id);
		}
	}
	
	/// <summary>
	/// A tap counts as applying no item, then it is reported to the controller.
	/// </summary>
	protected override void onTapAction (){
		ApplyItem(ItemID.NONE);
		tapReport();
	}

	/// <summary>
	/// Declared with new rather than override, so it is used only when called through a
	/// ViewPoint-typed reference.
	/// </summary>
	public new string ToString(){
		return "[taskId=" + GetTaskId().ToString() + ", isDone=" + isDone.ToString() + ", isAvailable=" + isAvailable.ToString() + ", isComplete=" + isComplete.ToString() + ", isFinished=" + isFinished.ToString() + "]";
	}

	// COMMUNICATION
	
	protected virtual void onCatchMessage(string message){}

	/// <summary>
	/// Subclasses see every message first; a message equal to messageToComplete forces isDone and
	/// completes.
	/// </summary>
	protected override void CatchMessage(string message)
	{
        onCatchMessage(message);
        if (message == messageToComplete)
        {
            isDone = true;
            Complete();
        }

    }
	
}
