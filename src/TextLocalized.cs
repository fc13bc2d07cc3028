/*
 * Each frame, re-translates a UI Text whenever its text changes or the global language switches,
 * treating any text written by other code as the new lookup key.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextLocalized : MonoBehaviour {

    string key;
	string str;
	Text text;
	Language language;

	void Update () {
		Check ();
	}

    void Check()
    {
        if (text == null) text = GetComponent<Text>();
        if (text == null) return;

        if (str != text.text || language != PUBLIC.language) {
            language = PUBLIC.language;
            if (str != text.text) 
                key = text.text;

            str = RecordLocalization.getStringLoc(key).getString();
            text.text = str;
            }
    }
}
