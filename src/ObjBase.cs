/*
 * Shared base class for game objects: static helpers and per-object methods for sound, messaging,
 * hierarchy search, freezing, transparency, sprite redraw, animation, number formatting and
 * deletion. All instances share one static list of recently started clips, so `playAudio` skips a
 * clip whose name already started within the last 0.25 seconds anywhere in the game. Freezing,
 * alpha, redraw and deletion walk the whole child tree recursively. Lookups report "not found"
 * with null, not with an empty array. The static ROOT object is created lazily by the first static
 * message send.
 */
using UnityEngine;
using System.Collections;

public class ObjBase : MonoBehaviour
{
	public static bool mute; // mute all sounds of game
	private bool free; // if pooling class, Instantiate object used this field.
	protected bool frozen;
	public static GameObject ROOT;
	/// <summary>
	/// Static and shared by every instance: clips that began playing recently, each with its start
	/// time, kept as a plain array that grows by copying.
	/// </summary>
	private static AudioData[] audioList;
	public static bool phoophell;
	public static bool hack = false;

	/// <summary>
	/// Runs at most once while ROOT exists: it creates a GameObject named ROOT and adds a ROOT
	/// component, which the two static senders then look up.
	/// </summary>
	public static void initROOT()
	{
		if(ROOT == null){
			ROOT = new GameObject ("ROOT");
			ROOT.AddComponent<ROOT> ();
		}
	}

	// Send a Messet from bottom to top.
	// Message called MessageManager():
	public static void SendMessageDown(string message)
	{
		// Null or empty messages are ignored, and ROOT is not created for them.
		if(message != null && message.Length > 0){
			if(ROOT == null){
				ObjBase.initROOT();
			}
			
			ROOT r = ROOT.GetComponent<ROOT>();
			r.SendMessageDown(message);
		}
	}

	// Send a Message from top to bottom.
	// Message called MessageManager():
	public static void SendMessageUp(string message)
	{
		if(message != null && message.Length > 0){
			if(ROOT == null){
				ObjBase.initROOT();
			}
			
			// Despite the name, this routes through ROOT's MessageManager, while SendMessageDown
			// calls ROOT's SendMessageDown.
			ROOT r = ROOT.GetComponent<ROOT>();
			r.MessageManager(message);
		}
	}

	/// <summary>
	/// Keeps only entries started at most 0.25 s ago and sets the list to null when none remain.
	/// Example: a clip started at t=10.0 is kept at t=10.2 and dropped at t=10.3.
	/// </summary>
	private static void CheckAudioList()
	{
		if(ObjBase.audioList != null){
			ArrayList list = new ArrayList();
			foreach(AudioData ad in ObjBase.audioList){
				if(Time.time - ad.startTime <= 0.25f){
					list.Add(ad);
				}
			}
			
			if(list.Count > 0){
				ObjBase.audioList = new AudioData[list.Count];
				for(int n =0; n < list.Count; n++){
					ObjBase.audioList[n] = (AudioData)list[n];
				}
				
			}else{
				ObjBase.audioList = null;
			}
		}
	}

	// Check if the audio is played.
	private static bool HasAudio(AudioClip clip)
	{
		CheckAudioList();

		// Called only after the purge above, so only entries from the last 0.25 s can block a
		// clip.
		if(ObjBase.audioList == null || clip == null){
			return false;
		}
		
		foreach(AudioData ad in ObjBase.audioList){
			// Matches by clip name, so two different AudioClip objects with the same name count as
			// the same sound.
			if(ad.clip != null && ad.clip.name == clip.name){
				return true;
			}
		}
		return false;
	}

	private static void AddAudio(AudioClip clip)
	{
		AudioData audiodata = new AudioData();
		audiodata.clip = clip;
		audiodata.startTime = Time.time;

		if(ObjBase.audioList == null){
			ObjBase.audioList = new AudioData[]{audiodata};

		}else{
			// Appends by copying into an array one element longer; stale entries are removed only
			// on the next HasAudio call.
			AudioData[] array = new AudioData[ObjBase.audioList.Length+1];
			ObjBase.audioList.CopyTo(array, 0);
			array[array.Length-1] = audiodata;
			
			ObjBase.audioList = array;
		}
	}

	private bool isFree()
	{
		return this.free;
	}

	protected void flip()
	{
		flip(this.gameObject);
	}

	// Flip Object.
	protected void flip(GameObject obj)
	{
		// Mirrors depth by negating z scale, then turns 180° about the world up axis.
		Vector3 scale = obj.transform.localScale;
		obj.transform.localScale = new Vector3(scale.x, scale.y, -scale.z);
		obj.transform.Rotate(Vector3.up, 180f);
	}

	// Play Audio.
	public void playAudio(AudioClip[] clips)
	{
		// Random.Range with ints excludes the upper bound, so indexes run from 0 to Length-1; the
		// array must not be empty.
		this.playAudio(clips[Random.Range(0,clips.Length)]);
	}

	// Play Audio
	public void playAudio(string clipName)
	{
		AudioClip clip = Resources.Load(clipName) as AudioClip;
		if(clip != null){
			playAudio(clip);
		}
	}

	// Play Audio
	public void playAudio(AudioClip clip)
	{
		if(clip != null && ObjBase.mute == false){
			// Adds an AudioSource on first use and turns off playOnAwake on it; later calls reuse
			// that source.
			if(this.GetComponent<AudioSource>() == null){
				gameObject.AddComponent<AudioSource>();
				this.GetComponent<AudioSource>().playOnAwake = false;
			}

			this.GetComponent<AudioSource>().clip = clip;
			this.playAudio();
		}
	}

	// Play Audio
	public void playAudio()
	{
		// Skips playback when muted, when no AudioSource exists, or when a clip with the same name
		// started within 0.25 s. The clip is registered before Play, so another call in the same
		// frame is blocked.
		if(this.GetComponent<AudioSource>() != null && ObjBase.mute == false && ObjBase.HasAudio(this.GetComponent<AudioSource>().clip) == false){
			ObjBase.AddAudio(this.GetComponent<AudioSource>().clip);

			// Zero doppler, linear rolloff and a very large max distance keep the volume from
			// dropping noticeably with distance from the listener.
			this.GetComponent<AudioSource>().dopplerLevel = 0;
			this.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
			this.GetComponent<AudioSource>().maxDistance = 10000000000f;
			this.GetComponent<AudioSource>().Play();
		}
	}

	// Send a Message from top to bottom.
	public void SendMessage(string message)
	{
		if(message != null && message.Length > 0){
			// Calls MessageManager on this object and then on each ancestor. DontRequireReceiver
			// avoids an error when no component handles it.
			this.SendMessageUpwards("MessageManager", message, SendMessageOptions.DontRequireReceiver);
		}
	}

	public GameObject[] findWithNameDeepSet(string findName)
	{
		return findWithNameDeepSet(this.gameObject, findName);
	}

	// 再帰的にNameを検索する.
	public static GameObject[] findWithNameDeepSet(GameObject objParent, string findName)
	{
		GameObject[] result = null;
		ArrayList list = findWithNameDeepArray( objParent, findName); 
		// An empty search result becomes null rather than a zero-length array.
		if(list != null && list.Count > 0){
			result = new GameObject[list.Count];
			for(int n = 0; n < list.Count; n++){
				result[n] = (GameObject)list[n];
			}
		}
		return result;
	}
	
	/// <summary>
	/// Depth-first over children in order. A matching child is added, but its own descendants are
	/// not searched, so nested objects with the same name are missed.
	/// </summary>
	private static ArrayList findWithNameDeepArray(GameObject objParent, string findName)
	{
		ArrayList result = new ArrayList();
		
		for(int n = 0; n < objParent.transform.childCount; n++){
			GameObject child = objParent.transform.GetChild(n).gameObject;
			if(child.name == findName){
				result.Add (child);
				
			}else{
				ArrayList list = findWithNameDeepArray( child, findName ); 
				if(list != null && list.Count > 0){
					for(int m = 0; m < list.Count; m++){
						result.Add(list[m]);
					}
				}
			}
		}
		return result;
	}
	
	// 再帰的にNameを検索する.
	public GameObject findWithNameDeep(string findName)
	{
		return findWithNameDeep(this.gameObject, findName);
	}

	public static GameObject findWithNameDeep(GameObject objParent, string findName)
	{
		GameObject result = null;
		
		// Returns the first match in depth-first order: a child's whole subtree is searched before
		// its next sibling. The loop stops as soon as result is set.
		for(int n = 0; n < objParent.transform.childCount && result == null ; n++){
			GameObject child = objParent.transform.GetChild(n).gameObject;
			if(child.name == findName){
				result = child;
			}else{
				result = findWithNameDeep( child, findName ); 
			}
		}
		return result;
	}

	protected virtual void OnPause(bool pause)
	{
	}

	protected virtual void CatchMessage(string message)
	{
	}

	protected virtual void onFreeze()
	{
	}

	protected virtual void onUnfreeze()
	{
	}
	
	/// <summary>
	/// Calls the hook every time, even when the state does not change, so repeated freeze calls run
	/// onFreeze again.
	/// </summary>
	private void setFrozen(bool frozen)
	{
		this.frozen = frozen;
		if(frozen){
			this.onFreeze();
		}else{
			this.onUnfreeze();
		}
	}

	/// <summary>
	/// Sets the state on every ObjBase component on obj and then on all descendants.
	/// </summary>
	private static void freeze(GameObject obj, bool frozen)
	{
		ObjBase[] components = obj.GetComponents<ObjBase>();
		
		if(components != null){
			foreach(ObjBase component in components){
				component.setFrozen(frozen);
			}
		}
		Transform transform = obj.transform;
		if(transform.childCount > 0){
			for(int n = 0; n < transform.childCount; n++){
				freeze(transform.GetChild(n).gameObject, frozen);
			}
		}
	}

	// freeze object including child object.
	public void freeze()
	{
		freeze(this.gameObject, true);
	}

	// unfreeze.
	public void unfreeze()
	{
		freeze(this.gameObject, false);
	}

	// Hash
	public static Hashtable Hash(params object[] args)
	{
		// With an odd argument count it logs an error and returns null. Keys are added with
		// Hashtable.Add, so a duplicate key throws ArgumentException.
		Hashtable hash = new Hashtable(args.Length/2);
		if (args.Length % 2 != 0) {
			UnityEngine.Debug.LogError("Error: Hash requires an even number of arguments!");
			return null;
		}else{
			for(int n = 0; n < args.Length-1; n += 2) {
				hash.Add(args[n], args[n+1]);
			}
		}
		
		return hash;
	}

	private static string invertString(string str)
	{
		string result = string.Empty;
		for(int n = 0; n < str.Length; n++){
			result += str[str.Length-n-1];
		}
		return result;
	}
	
	/// <summary>
	/// Groups digits in threes by reversing the string, inserting a space between each group of three
	/// digits (not before a minus sign), then reversing back. Example: 1234 → "4321" → "432 1" → "1 234".
	/// </summary>
	public static string intToString(int n)
	{
		string str = null;
		string score = n.ToString();
		score = ObjBase.invertString(score);
		for(int m = 0; m < score.Length; m++){
			if( m > 0 && m - Mathf.FloorToInt(m / 3) * 3 == 0 && score[m] != '-' ){
				str += " ";
			}
			str += score[m];
		}
		
		str = ObjBase.invertString(str);
		
		return str;
	}

	public bool PointInRange(Vector3 pos)
	{
		BoxCollider col = this.GetComponent<BoxCollider>();
		if( col != null){
			// Compares x and y only against half the collider size. It uses center and size
			// without rotation or scale and ignores z.
			Vector3 pos2 = this.transform.position + col.center;
			if( Mathf.Abs(pos.x - pos2.x) <= col.size.x / 2 ){
				if(Mathf.Abs(pos.y - pos2.y) <= col.size.y / 2){
					return true;
				}
			}
			return false;
		}else{
			// Without a BoxCollider, it casts a ray from the main camera through pos's screen
			// point. The result is true only if the first hit is this object. With no hit,
			// hit.collider is null.
			Ray ray = Camera.main.ScreenPointToRay( Camera.main.WorldToScreenPoint( pos ) );
			RaycastHit hit;
			Physics.Raycast(ray, out hit);
			
			if(hit.collider != null && hit.collider.gameObject.GetInstanceID() == this.gameObject.GetInstanceID()){
				return true;
			}
		}
		return false;
	}

	// Get Alpha.
	public static float GetAlpha(GameObject obj)
	{
		// CanvasGroup alpha comes first, then the renderer material's alpha. An object with
		// neither reports 1.
		CanvasGroup cg = obj.GetComponent<CanvasGroup>();
		if(cg != null){
			return cg.alpha;
		}
		
		Renderer ren = obj.GetComponent<Renderer>();
		if(ren != null && ren.material != null){
			return ren.material.color.a;
		}
		
		return 1;
	}

	public float GetAlpha()
	{
		return GetAlpha(this.gameObject);
	}

	// Set Alpha.
	public static void SetAlpha(GameObject obj, float a)
	{
		if(obj != null){
			CanvasGroup cg = obj.GetComponent<CanvasGroup>();
			// Returns right after setting the CanvasGroup, so children are not visited on this
			// branch. Only the renderer branch recurses.
			if(cg != null){
				cg.alpha = a;
				return;
			}else{
				Renderer ren = obj.GetComponent<Renderer>();
				if(ren != null && ren.material != null){
					Color color = ren.material.color;
					color.a = a;
					ren.material.color = color;
				}
			}
			if(obj.transform.childCount > 0){
				for(int n = 0; n < obj.transform.childCount; n++){
					SetAlpha(obj.transform.GetChild(n).gameObject, a);
				}
			}
		}
	}

	// Set Alpha.
	public void SetAlpha(float a)
	{
		SetAlpha(gameObject, a);
	}

	// Redraw Sprite.
	public void RedrawSprite()
	{
		RedrawSprite(this.gameObject);
	}

	// Redraw Sprite
	public void RedrawSprite(GameObject obj)
	{
		// A SpriteTextureMap2D takes precedence over a Sprite2D on the same object. Children are
		// visited either way.
		SpriteTextureMap2D spTex = obj.GetComponent<SpriteTextureMap2D>();
		if(spTex != null){
			spTex.Redraw();
		}else{
			Sprite2D sp = obj.GetComponent<Sprite2D>();
			if(sp != null){
				sp.Redraw();
			}
		}
		
		if(obj.transform.childCount > 0){
			for(int n = 0; n < obj.transform.childCount; n++){
				RedrawSprite(obj.transform.GetChild(n).gameObject);
			}
		}
	}

	// Delete Object.
	public void delete()
	{
		ObjBase.Delete(this.gameObject);
	}

	private static void deleteObj(GameObject gameObj)
	{
		// Children are handled before the parent's own meshes and the parent object are destroyed.
		for(int n = gameObj.transform.childCount - 1; n >= 0; n--){
			GameObject child = gameObj.transform.GetChild(n).gameObject;
			deleteObj(child);
		}
		
		MeshFilter meshFilter = gameObj.GetComponent<MeshFilter>();
		if(meshFilter != null){
			// Both the instance mesh and the shared mesh are cleared and destroyed immediately
			// rather than at the end of the frame.
			if(meshFilter.mesh != null){
				meshFilter.mesh.Clear();
				DestroyImmediate(meshFilter.mesh);
			}
			if(meshFilter.sharedMesh != null){
				meshFilter.sharedMesh.Clear();
				DestroyImmediate(meshFilter.sharedMesh);
			}
		}
		
		DestroyImmediate(gameObj);
		
		if(meshFilter != null){
			DestroyImmediate(meshFilter);
		}
	}

	// Delete Object.
	public static void Delete(GameObject obj)
	{
		if(obj != null){
			deleteObj(obj);
		}
	}

	// Delete Object.
	protected void Delete()
	{
		ObjBase.Delete(this.gameObject);
	}

	// Object is Freeze or Not.
	public bool IsFrozen()
	{
		return this.frozen;
	}

	// Get Childs object in this class.
	public GameObject[] GetChilds()
	{
		return GetChilds(this.gameObject);
	}

	// Get child object of this gameobject.
	public static GameObject[] GetChilds(GameObject parentObj)
	{
		// Returns null, not an empty array, for a null parent or a parent with no children.
		if(parentObj == null || parentObj.transform.childCount < 1){
			return null;
		}

		GameObject[] children = new GameObject[parentObj.transform.childCount];
			for(int n = 0; n < children.Length; n++){
				children[n] = parentObj.transform.GetChild(n).gameObject;
			}

		return children;
	}

	// Get child object.
	public static GameObject[] GetChilds(GameObject parentObj, string containerName)
	{
		// Returns the direct children of the first object named containerName: null if it is not
		// found, empty if it has no children.
		GameObject obj = findWithNameDeep(parentObj, containerName);
		if(obj == null){
			return null;
		}

		GameObject[] children = new GameObject[obj.transform.childCount];
		for(int n = 0; n < children.Length; n++){
			children[n] = obj.transform.GetChild(n).gameObject;
		}

		return children;
	}

	// Play Animation
	public static void PlayAnimation(Animation anime, AnimationClip clip)
	{
		if(anime != null && clip != null){
			// Clips are registered under their own name only once, so a later clip with an
			// existing name plays the stored one.
			if(anime.GetClip(clip.name) == null){
				anime.AddClip(clip, clip.name);
			}
			anime.clip = anime.GetClip(clip.name);
			anime.Play();
		}
	}

	// Set Animation Speed.
	public static void SetAnimationSpeed(Animation anime, float speed)
	{
		if(anime != null){
			// Changes only the state of the current default clip, which PlayAnimation sets.
			AnimationState animeState = anime[anime.clip.name];
			if(animeState != null){
				animeState.speed = speed;
			}
		}
	}

	// Find Object by ID.
	public static GameObject findObjectById(GameObject[] objs, int id)
	{
		if(objs != null){
			// Linear scan that skips null entries; the first object whose instance ID equals id
			// wins.
			foreach(GameObject obj in objs){
				if(obj != null && obj.GetInstanceID() == id){
					return obj;
				}
			}
		}
		return null;
	}

	public static void SetActive(GameObject objParent, string objName, bool active)
	{
		if(objParent != null && objParent.transform.childCount > 0){
			// Looks only at direct children and changes every child with that name, not just the
			// first.
			for( int n = 0; n < objParent.transform.childCount; n++ ){
				GameObject obj = objParent.transform.GetChild(n).gameObject;
				if(obj.name == objName){
					obj.SetActive(active);
				}
			}
		}
	}
	
	// main カメラを取得する.
	public static Camera GetCurrentCamera()
	{
		return Camera.main;
	}
}
