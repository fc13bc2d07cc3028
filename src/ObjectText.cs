/*
 * Renders a bilingual text label as child objects built by a font helper, picking the English or
 * Russian string from the global language setting. redraw() either asks getText for a single block
 * or, when width is positive, lays out paragraphs through redraw(float); it then multiplies the
 * result by the accumulated scale of the hierarchy and copies this object's layer down to every
 * descendant. Plain setters only store values, while the properties also tear down the children
 * and rebuild at once when the value changes. Update rebuilds whenever the global language differs
 * from the one the current text was built for. Subclasses override getText and getSpaceSize to
 * supply glyphs from another source.
 */
using System.Collections;
using UnityEngine;

public partial class ObjectText : ObjBase {
	[SerializeField]
	protected FONT.FontType	fontType;
	[SerializeField]
	protected FONT.Align	align;
	[SerializeField]
	protected FONT.VAlign	valign=FONT.VAlign.TOP;
	[SerializeField]
	protected string        text="text eng";
	[SerializeField]
	protected string        textRus="text rus";
	[SerializeField]
	protected int			size=30;
	/// <summary>
	/// A value of zero or less means no wrapping: redraw() goes straight to getText; a positive
	/// value routes through redraw(float).
	/// </summary>
	[SerializeField]
	protected int			width=-1;

	/// <summary>
	/// Language the current textObject was built for; Update compares it with the global setting.
	/// </summary>
	protected Language		language;
	/// <summary>
	/// Root of the generated glyph hierarchy, replaced on every redraw and parented under this
	/// object.
	/// </summary>
	protected GameObject	textObject;

	#region read
	/// <summary>
	/// Existing children are removed first so glyphs saved with the object are not kept alongside
	/// the newly built ones.
	/// </summary>
	protected void Awake(){
		deleteChilds(gameObject);
		redraw();
	}
	#endregion
	#region init
	/// <summary>
	/// The StringLocalized overload keeps separate English and Russian strings; the string overload
	/// below stores the same text for both.
	/// </summary>
	public void init(int size, FONT.FontType fontType, FONT.Align align, StringLocalized text){
		setSize(size);
		setFontType(fontType);
		setAlign(align);
		setText(text);
		redraw();
	}
	public void init(int size, FONT.FontType fontType, FONT.Align align, string text){
		setSize(size);
		setFontType(fontType);
		setAlign(align);
		setTextAll(text);
		redraw();
	}
	#endregion
	#region actions
	/// <summary>
	/// Only direct children of textObject are visited; children without SpriteTextureMap2D are
	/// logged and skipped.
	/// </summary>
	public void setAlpha(float a){
		if(textObject!=null){
			for(int i=0; i<textObject.transform.childCount; i++){
				GameObject letObj=textObject.transform.GetChild(i).gameObject;
				if(letObj!=null){
					SpriteTextureMap2D spriteTextureMap=letObj.GetComponent<SpriteTextureMap2D>();
					if(spriteTextureMap!=null){
						spriteTextureMap.setAlpha(a);
					}else{
						Debug.Log(letObj.name+" has no SpriteTextureMap2D");
					}
				}
			}
		}
	}

	/// <summary>
	/// Bounding box of the direct children in local units, treating each child's position as the
	/// centre of a box of the size its SpriteTextureMap2D reports. The first child seeds the rect
	/// so the initial zero rect does not enter the min/max. Example: children at x=0 and x=10, each
	/// 4 wide, give xMin -2, xMax 12, width 14. Every child needs SpriteTextureMap2D.
	/// </summary>
	protected Rect getObjSize(GameObject objParent){
		Rect rect=new Rect();
		Vector3 scale=objParent.transform.localScale;
		for(int i=0; i<objParent.transform.childCount; i++){
			GameObject letObj=objParent.transform.GetChild(i).gameObject;
			SpriteTextureMap2D spriteTextureMap=letObj.GetComponent<SpriteTextureMap2D>();
			Vector2 size=spriteTextureMap.getSize();
			if(i==0){
				rect.xMin=letObj.transform.localPosition.x-size.x/2;
				rect.xMax=letObj.transform.localPosition.x+size.x/2;
				rect.yMin=letObj.transform.localPosition.y-size.y/2;
				rect.yMax=letObj.transform.localPosition.y+size.y/2;
			}
			rect.xMin=Mathf.Min(rect.xMin, letObj.transform.localPosition.x-size.x/2);
			rect.xMax=Mathf.Max(rect.xMax, letObj.transform.localPosition.x+size.x/2);
			rect.yMin=Mathf.Min(rect.yMin, letObj.transform.localPosition.y-size.y/2);
			rect.yMax=Mathf.Max(rect.yMax, letObj.transform.localPosition.y+size.y/2);
		}
		rect.x*=scale.x;
		rect.y*=scale.y;
		return rect;
	}

	/// <summary>
	/// Children are gathered into a list first because reparenting removes them from objFrom and
	/// would shift indices in a live loop; each moved child takes the target's layer.
	/// </summary>
	protected void attachTo(GameObject objFrom, GameObject objTo){
		ArrayList list=new ArrayList();
		for(int i=0; i<objFrom.transform.childCount; i++){
			list.Add(objFrom.transform.GetChild(i).gameObject);
		}
		for(int i=0; i<list.Count; i++){
			GameObject letObj=(GameObject)list[i];
			letObj.transform.parent=objTo.transform;
			letObj.layer=objTo.layer;
		}
		Delete(objFrom);
	}

	/// <summary>
	/// Lays words out left to right. With forcedStretch, or with several words filling more than
	/// 80% of width, the gap is recomputed so the words span the full width. Example: width 100 and
	/// two words totalling 90 give a gap of 10.
	/// </summary>
	protected GameObject createLine(ArrayList words, float width, float spaceWidth, bool forcedStretch){
		GameObject line=new GameObject("text-line");
		float itemX=0;
		float wordsWidth=0;
		for(int i=0; i<words.Count; i++){
			GameObject letObj=(GameObject)words[i];
			wordsWidth+=getObjSize(letObj).width*letObj.transform.localScale.x;
		}
		if(forcedStretch || (words.Count>1 && wordsWidth/width>0.8f)){
			// Clamped at zero so an overfull line does not get negative gaps.
			spaceWidth=Mathf.Max(0, (width-wordsWidth)/(words.Count-1));
		}
		for(int i=0; i<words.Count; i++){
			GameObject letObj=(GameObject)words[i];
			float wordWidth=getObjSize(letObj).width;
			// The line takes the words' scale, so positions are in their local units; dividing the
			// gap by that scale converts it into those units.
			line.transform.localScale=letObj.transform.localScale;
			letObj.transform.parent=line.transform;
			letObj.transform.localPosition=(itemX+wordWidth/2)*Vector3.right;
			itemX+=wordWidth+spaceWidth/line.transform.localScale.x;
			// Moves the word's letters directly under the line, flattening the word level.
			attachTo(letObj, line);
		}
		return line;
	}

	protected virtual GameObject getText(int size, FONT.FontType fontType, FONT.Align align, FONT.VAlign valign, string text){
		return FONT.getText(size, fontType, align, valign, text);
	}

	protected virtual Vector2 getSpaceSize(int size){
		return FONT.getSpaceSize(size);
	}

	/// <summary>
	/// Wrapped layout. The text splits on backslash when it contains one, otherwise on newline.
	/// Several paragraphs are stacked downward by the height each reports in sizeAll and merged
	/// under one new root; a single paragraph becomes the root itself.
	/// </summary>
	public void redraw(float width){
		string textString=text;
		language=PUBLIC.language;
		if(language==Language.Russian){
			textString=textRus;
		}

		if (textObject!=null){
			Delete(textObject);
		}

		Vector2 spaceSize=getSpaceSize(size);
		Vector2 sizeAll=Vector2.zero;

		char sep='\n';
		if(textString.Contains("\\")){
			sep='\\';
		}
		string[] paragraphs=textString.Split(sep);
		if(paragraphs!=null && paragraphs.Length>1){
			textObject=new GameObject();
			float itemY=0;
			for(int i=0; i<paragraphs.Length; i++){
				GameObject lineObj=createAbzac(paragraphs[i], width, spaceSize, out sizeAll);
				lineObj.transform.position=textObject.transform.position+itemY*Vector3.down;
				itemY+=sizeAll.y;
				attachTo(lineObj, textObject);
				Delete(lineObj);
			}
		}else{
			textObject=createAbzac(textString, width, spaceSize, out sizeAll);
		}
		textObject.name="text-data";

		textObject.transform.position=transform.position;
		textObject.transform.parent=transform;
		textObject.layer=gameObject.layer;
	}

	/// <summary>
	/// Recursively gives obj and all its descendants this object's layer.
	/// </summary>
	protected void setLayer(GameObject obj){
		if(obj!=null){
			obj.layer=gameObject.layer;
		}
		if(obj.transform.childCount>0){
			for(int i=0; i<obj.transform.childCount; i++){
				setLayer(obj.transform.GetChild(i).gameObject);
			}
		}
	}

	public void redraw(){
		// Rotation of the previous text survives the rebuild; with no previous text the
		// default-constructed quaternion is used.
		Quaternion rot=new Quaternion();
		if(textObject!=null){
			rot=textObject.transform.rotation;
		}

		if(width>0){
			redraw(width);
		}else{
			string textString=text;
			language=PUBLIC.language;
			if(language==Language.Russian){
				textString=textRus;
			}

			if (textObject!=null){
				Delete(textObject);
			}
			textObject=getText(size, fontType, align, valign, textString);
			textObject.transform.position=transform.position;
			textObject.transform.parent=transform;
		}

		// Example: own scale 2 under a parent of scale 0.5 gives the glyph root a factor of 1.
		Vector3 sc=getScale();
		Vector3 letSc=textObject.transform.localScale;
		textObject.transform.localScale=new Vector3(letSc.x*sc.x, letSc.y*sc.y, letSc.z*sc.z);
		textObject.transform.rotation=rot;
		setLayer(gameObject);
	}

	protected Vector3 getScale(){
		return getScale(gameObject);
	}

	/// <summary>
	/// Multiplies localScale component-wise up the parent chain to the root; rotation is ignored.
	/// </summary>
	protected Vector3 getScale(GameObject obj){
		Vector3 sc=obj.transform.localScale;
		if(obj.transform.parent!=null){
			Vector3 scParent=getScale(obj.transform.parent.gameObject);
			sc.x*=scParent.x;
			sc.y*=scParent.y;
			sc.z*=scParent.z;
		}
		return sc;
	}
	#endregion
	#region set/get
	/// <summary>
	/// These setters only store values; redraw() must follow for the change to show.
	/// </summary>
	public void setTextAll(string txt){
		text=txt;
		textRus=txt;
	}
	public void setText(string text, string textRus){
		this.text=text;
		this.textRus=textRus;
	}
	public void setText(StringLocalized strLoc){
		text=strLoc.en;
		textRus=strLoc.ru;
	}
	public void setText_Rus(string textR){
		textRus=textR;
	}
	public void setFontType(FONT.FontType type){
		fontType=type;
	}
	public void setAlign(FONT.Align align){
		this.align=align;
	}
	public void setVAlign(FONT.VAlign valign){
		this.valign=valign;
	}
	public void setSize(int fontSize){
		size=fontSize;
	}
	public void setWidth(int width){
		this.width=width;
	}
	#endregion
	#region preferences
	/// <summary>
	/// Each property setter acts only on a change: children are destroyed immediately, textObject
	/// is cleared so redraw skips the destroyed object, then the value is stored and the text
	/// rebuilt.
	/// </summary>
	public FONT.FontType FontType{
		get{
			return fontType;
		}
		set{
			if(value!=fontType){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setFontType(value);
				redraw();
			}
		}
	}
	public FONT.Align FontAlign{
		get{
			return align;
		}
		set{
			if(value!=align){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setAlign(value);
				redraw();
			}
		}
	}
	public FONT.VAlign FontVAlign{
		get{
			return valign;
		}
		set{
			if(value!=valign){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setVAlign(value);
				redraw();
			}
		}
	}
	public int FontSize{
		get{
			return size;
		}
		set{
			if(value!=size){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setSize(value);
				redraw();
			}
		}
	}
	public int TextWidth{
		get{
			return width;
		}
		set{
			if(value!=width){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setWidth(value);
				redraw();
			}
		}
	}
	public string Text{
		get{
			return text;
		}
		set{
			if(value!=text){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setText(value, textRus);
				redraw();
			}
		}
	}
	/// <summary>
	/// Rebuilds only when the global language is Russian, because otherwise the English text is
	/// showing and the new value is just stored.
	/// </summary>
	public string TextRus{
		get{
			return textRus;
		}
		set{
			if(value!=textRus){
				language=PUBLIC.language;
				if(language==Language.Russian){
					deleteChildsInEdit(gameObject);
					textObject=null;
				}
				setText_Rus(value);
				if(language==Language.Russian){
					redraw();
				}
			}
		}
	}
	#endregion
	#region work
	/// <summary>
	/// Depth-first, last child first so removals do not disturb indices still to visit. The mesh
	/// held by a MeshFilter is cleared and destroyed explicitly, since destroying the GameObject
	/// does not free a mesh asset.
	/// </summary>
	protected static void deleteInEdit(GameObject gameObj){
		for(int i=gameObj.transform.childCount-1; i>=0; i--){
			GameObject letter=gameObj.transform.GetChild(i).gameObject;
			deleteInEdit(letter);
		}
		MeshFilter mf=gameObj.GetComponent<MeshFilter>();
		if(mf!=null && mf.sharedMesh!=null){
			mf.sharedMesh.Clear();
			DestroyImmediate(mf.sharedMesh);
		}
		DestroyImmediate(gameObj);
		if(mf!=null){
			DestroyImmediate(mf);
		}
	}
	protected static void deleteChildsInEdit(GameObject obj){
		for(int i=obj.transform.childCount-1; i>=0; i--){
			deleteInEdit(obj.transform.GetChild(i).gameObject);
		}
	}
	protected static void deleteChilds(GameObject obj){
		for(int i=0; i<obj.transform.childCount; i++){
			Delete(obj.transform.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// Polls the global language every frame; redraw records the new value in language, so this
	/// fires once per change.
	/// </summary>
	protected void Update(){
		if(language!=PUBLIC.language){
			redraw();
		}
	}
	#endregion
}
