/*
 * A code lock whose code is shown as pictures: the digits of the code tell in which order the
 * pictures stand (ViewModifier_SortByCodePic). A missing code is drawn without repeated digits,
 * so each picture is used once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ViewPointCodePic : ViewPointCode {

	protected override void init(){
		GetCode(4, false);
		base.init();
	}

	public new int[] GetCode(){
		List<int> digits = new List<int>();
		foreach (char c in GetCode(4, false)){
			if (c >= '0' && c <= '9'){
				digits.Add(c - '0');
			}
		}
		return digits.ToArray();
	}
}
