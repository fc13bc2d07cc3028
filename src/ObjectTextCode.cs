/*
 * Shows the code of a ViewPointCode found by name, or one character of it, through the ObjectText
 * on this object. Start tries once and Update keeps retrying until text is set; getCode yields
 * null while the code is empty, a space or "-1".
 */
using UnityEngine;

public class ObjectTextCode : ObjBase{
	private ViewPointCode	viewPoint=null;
	private ObjectText		txt=null;

	public string			viewPointCodeName="viewpoint-code";
	/// <summary>
	/// Negative shows the whole code; otherwise only the character at this index.
	/// </summary>
	public int				digitIndex=-1;

	private void Start(){
		viewPoint=GameObject.Find(viewPointCodeName).GetComponent<ViewPointCode>();
		string str=getDigits();
		if(str!=null){
			setText(str);
		}
	}

	private void Update(){
		if(txt==null){
			string str=getDigits();
			if(str!=null){
				setText(str);
			}
		}
	}

	private void setText(string str){
		txt=gameObject.GetComponent<ObjectText>();
		txt.setTextAll(str);
		txt.redraw();
	}

	private string getDigits(){
		string code=getCode();
		if(digitIndex<0 || code==null){
			return code;
		}else{
			return code[digitIndex].ToString();
		}
	}

	private string getCode(){
		if(viewPoint!=null && viewPoint.code!=null && viewPoint.code!=string.Empty && viewPoint.code!=" " && viewPoint.code!="-1"){
			return viewPoint.code;
		}
		return null;
	}
}
