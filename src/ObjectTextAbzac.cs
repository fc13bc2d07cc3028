/*
 * The other part of ObjectText: one paragraph of wrapped text. The words (split on spaces) come
 * from getText and are set into lines no wider than width (a longer word gets a line of its own);
 * createLine sets a line's words spaceSize.x apart. The lines hang down from y=0, spaceSize.y
 * apart, each placed by align around x=0. sizeAll is the widest line by the lines' total height.
 */
using System.Collections;
using UnityEngine;

public partial class ObjectText {
	protected GameObject createAbzac(string str, float width, Vector2 spaceSize, out Vector2 sizeAll){
		GameObject abzac=new GameObject("text-abzac");
		sizeAll=Vector2.zero;
		ArrayList words=new ArrayList();
		float lineWidth=0;
		foreach(string word in str.Split(' ')){
			if(word.Length==0){
				continue;
			}
			GameObject wordObj=getText(size, fontType, FONT.Align.CENTER, FONT.VAlign.CENTER, word);
			float wordWidth=getObjSize(wordObj).width*wordObj.transform.localScale.x;
			if(words.Count>0 && lineWidth+spaceSize.x+wordWidth>width){
				addAbzacLine(abzac, words, width, spaceSize, ref sizeAll);
				words.Clear();
				lineWidth=0;
			}
			lineWidth+=(words.Count>0 ? spaceSize.x : 0)+wordWidth;
			words.Add(wordObj);
		}
		if(words.Count>0 || sizeAll.y==0){
			addAbzacLine(abzac, words, width, spaceSize, ref sizeAll);
		}
		return abzac;
	}

	private void addAbzacLine(GameObject abzac, ArrayList words, float width, Vector2 spaceSize, ref Vector2 sizeAll){
		GameObject line=createLine(words, width, spaceSize.x, false);
		float lineWidth=getObjSize(line).width*line.transform.localScale.x;
		float x=align==FONT.Align.LEFT ? 0 : (align==FONT.Align.RIGHT ? -lineWidth : -lineWidth/2);
		line.transform.parent=abzac.transform;
		line.transform.localPosition=new Vector3(x, -sizeAll.y-spaceSize.y/2, 0);
		sizeAll=new Vector2(Mathf.Max(sizeAll.x, lineWidth), sizeAll.y+spaceSize.y);
	}
}
