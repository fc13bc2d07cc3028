/*
 * ObjectText variant taking glyphs from the atlas named by fontMaterial at reference size
 * sizeBase. Space size is the atlas sprite size of 'I' scaled by size/sizeBase; size 30 gives 0.3
 * times that sprite.
 */
using UnityEngine;

public class ObjectTextMaterial : ObjectText {
	[SerializeField]
	protected Material fontMaterial;

	int sizeBase=100;

	protected override GameObject getText(int size, FONT.FontType fontType, FONT.Align align, FONT.VAlign valign, string text){
		string matName=fontMaterial.name;
		string fontName=fontMaterial.mainTexture.name;
		return FONT.getText(size, matName, fontName, align, valign, sizeBase, text);
	}

	protected override Vector2 getSpaceSize(int size){
		TextureMapPlist map=ResourceManager.getAtlas(fontMaterial.name);
		Vector2 letSize=map.getItem(FONT.getPicName('I')).spriteSize;
		float r=(float)size/sizeBase;
		return letSize*r;
	}

	public Material FontMaterial{
		get{
			return fontMaterial;
		}
		set{
			// Rebuilds only on a change, destroying the children first.
			if(value!=fontMaterial){
				fontMaterial=value;
				ObjectText.deleteChildsInEdit(gameObject);
				textObject=null;
				redraw();
			}
		}
	}
}
