/*
 * Holds a key with English and Russian text, and getString picks the text for PUBLIC.language,
 * using English for any other language.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StringLocalized{
	public string key;
	public string en;
	public string ru;

	public StringLocalized(){
	}

	/// <summary>
	/// The results copy only the texts, so key stays null.
	/// </summary>
	public static StringLocalized Summ(StringLocalized strLoc, string suff){
		return new StringLocalized(){en = strLoc.en+suff, ru = strLoc.ru+suff};
	}
	public static StringLocalized Summ(StringLocalized strLoc1, StringLocalized strLoc2){
		return new StringLocalized(){en = strLoc1.en+strLoc2.en, ru = strLoc1.ru+strLoc2.ru};
	}

	public string getString(){
		string res = en;
		switch (PUBLIC.language) {
		case Language.Russian:
			res = ru;
			break;
		case Language.English:
			res = en;
			break;
		default:
			res = en;
			break;
		}
		return res;
	}

	public string[] getStringSet(){
		return new string[]{en,ru};
	}

	public override string ToString(){
		return "["+en+", "+ru+"]";
	}

}
