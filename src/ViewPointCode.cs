/*
 * Keypad puzzle: display children under DIGITS show pictures named by digit, and key children
 * under KEYS add, delete or submit digits. Enter compares the shown digits with code, completing
 * with the ok sound or clearing the entry with the wrong sound.
 */
using System;
using UnityEngine;

public class ViewPointCode : ViewPoint{
	
	public AudioClip audioOk;
	public AudioClip audioWrong;
	
	private const string pic_name = "code-";
	
	/// <summary>
	/// A null, empty or -1 value makes GetCode generate a random code.
	/// </summary>
	public string code = "1234";
	
	private SpriteTextureMap2D[] digits;
	private GameObject[] keys;
	private int currN = 0;
	
	protected override Task getTask (){
		return base.getTask();
	} 

	public virtual string GetCode(){
		return GetCode(4, true);
	}
	
	/// <summary>
	/// Builds a code only when none is set, one digit per step; Random.Range(0, 10) gives 0 to 9
	/// with repeats allowed, otherwise digits come from the Randomizer. The generated code is kept,
	/// so Restart reuses it.
	/// </summary>
	public string GetCode(int numbers, bool repeatable){
		if (code == null || code == string.Empty || code =="-1"){
			Randomizer randomDigits = new Randomizer(10);
			
			code = string.Empty;
			for (int i = 0; i < numbers; i ++){
				if (repeatable){
					code += (UnityEngine.Random.Range (0, 10)).ToString(); 
				} else {
					code += randomDigits.GetRandom().ToString(); 
				}
			}
		}
		
		return code;
	}


	
	protected override void init(){
		
		isDone = false;
		
		// CODE
		code = GetCode();

		// DIGITS
		GameObject[] digitsList = ObjBase.GetChilds(this.gameObject, "DIGITS");
		// Sorted so display position matches entry order.
		digitsList = PUBLIC.SortByIndex (digitsList);
		
		digits = new SpriteTextureMap2D[digitsList.Length];
		for (int i = 0; i < digitsList.Length; i++){
			digits[i] = digitsList[i].GetComponent<SpriteTextureMap2D>();
			digits[i].setPictureName(string.Empty);
		}
		
		// KEYS
		keys = ObjBase.GetChilds(this.gameObject, "KEYS");
		foreach (GameObject key in keys){
			TouchObject to = key.GetComponent<TouchObject>();
			if (to == null)
				to = key.AddComponent<TouchObject>();
			// This runs from Awake before ViewPoint moves audioAction away, so the keys get the
			// inspector sound.
			to.audioAction = audioAction;
			// Keys are told apart by name: del, enter, otherwise a digit key reporting its id.
			if (key.name.Contains("del")){
				to.onTapActionExtern = onDel;
			} else if(key.name.Contains("enter")){
				to.onTapActionExtern = onEnter;
			} else {
				to.onTapActionExternId = onKey;
			}
		}
	}

	protected override void onAvailable(){
		// CLEAN UP DIGITS...
		for (int i = 0; i < digits.Length; i++){
			setDigit(i, -1);
		}
	}

	protected override void OnFocusIn (){
		gameObject.GetComponent<Collider>().enabled = false;
	}
	
	protected override void OnFocusOut (){
		gameObject.GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// A negative digit shows the underscore picture; out-of-range positions are ignored.
	/// </summary>
	private void setDigit(int n, int digit){
		if (n >= 0 && n < digits.Length){
			string picName = pic_name + digit + ".png";
			if (digit < 0) {
				picName = "code-underscore.png";
			}
			digits[n].setPictureName(picName);
		}
	}
	
	private void onDel(){
		if (isAvailable && ! isFinished){
			if (currN > 0){
				// Steps back first, then blanks that slot; at position 0 it just blanks the first
				// slot.
				currN--;
			}
			
			setDigit(currN, -1);
		}
	}
	
	/// <summary>
	/// Rebuilds the entry from picture names by stripping the prefix and extension; e.g. code-1.png
	/// to code-4.png gives 1234, while a slot showing the underscore picture yields underscore, so
	/// a partial entry does not match.
	/// </summary>
	private bool checkCode(){
		string _code = string.Empty;
		
		for (int i = 0; i < digits.Length; i ++){
			string pic = digits[i].getPictureName();
			string digit = pic.Replace(pic_name, string.Empty).Replace(".png", string.Empty);
			_code += digit;
		}
		
		if (_code == code){
			return true;	
		}
		
		return false;
	}
	
	private void onEnter(){
		if (isAvailable && ! isFinished){
			if (!isDone && checkCode()){
				isDone = true;
				this.audioReaction = this.audioOk;
				this.Complete();
				Debug.Log("-- CODE SUCCEDED! --");
			} else if (!isDone) {
				for (int i = 0; i < digits.Length; i ++){
					setDigit(i, -1);
				}
				
				currN = 0;

				playAudio(audioWrong);
			}
		}
	}
	
	private void onKey(int id){
		if (isAvailable && ! isFinished){
			GameObject key = ObjBase.findObjectById(keys, id);
			// Input stops once every display slot is filled, and only key names parsing to 0–9 are
			// accepted.
			if (key != null && currN < digits.Length){
				
				int digit = PUBLIC.getIndex(key.name);
				if (digit >= 0 && digit <= 9){
					setDigit(currN, digit);
					currN++;
				}
				
			}
		}
	}
	
}
