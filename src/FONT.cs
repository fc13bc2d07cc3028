/*
 * Bitmap font for ObjectText. getText builds a text object holding one letter sprite per character
 * (a SpriteTextureMap2D showing the letter's atlas picture getPicName), laid out left to right in
 * the font's base units, lines split on '\n', and scales the object by size/sizeBase. A letter is
 * as wide as its atlas picture when the font atlas holds it, else a fixed share of sizeBase by the
 * kind of character. Align puts each line's start, middle or end at x=0; VAlign puts the block's
 * top, middle or bottom at y=0. A font type's material is Resources/materials/font-<type>.
 */
using UnityEngine;

public static class FONT {
	public enum FontType { BLACK, WHITE, GLOW_BLACK, GLOW_WHITE }
	public enum Align { CENTER, LEFT, RIGHT }
	public enum VAlign { CENTER, TOP, BOTTOM }

	private const int size_base = 100;

	public static string getPicName(char c){
		return "char-" + ((int)c).ToString() + ".png";
	}

	public static Vector2 getSpaceSize(int size){
		return new Vector2(size * 0.3f, size);
	}

	public static GameObject getText(int size, FontType fontType, Align align, VAlign valign, string text){
		string matName = "font-" + fontType.ToString().ToLower().Replace('_', '-');
		Material mat = ResourceManager.getMaterial(matName);
		string fontName = (mat != null && mat.mainTexture != null) ? mat.mainTexture.name : null;
		return getText(size, matName, fontName, align, valign, size_base, text);
	}

	public static GameObject getText(int size, string matName, string fontName, Align align, VAlign valign, int sizeBase, string text){
		GameObject textObj = new GameObject("text");
		TextureMapPlist atlas = fontName != null ? ResourceManager.getAtlas(fontName) : null;
		Material mat = ResourceManager.getMaterial(matName);
		if (mat == null){
			mat = new Material(Shader.Find("Unlit/Transparent"));
			mat.name = matName;
		}
		float lineH = getLetterSize(atlas, 'I', sizeBase).y;
		float space = getSpaceSize(sizeBase).x;
		string[] lines = (text ?? string.Empty).Split('\n');
		float top = valign == VAlign.TOP ? 0f : (valign == VAlign.BOTTOM ? lines.Length * lineH : lines.Length * lineH / 2f);
		for (int l = 0; l < lines.Length; l++){
			float lineW = 0f;
			foreach (char c in lines[l]){
				lineW += char.IsWhiteSpace(c) ? space : getLetterSize(atlas, c, sizeBase).x;
			}
			float x = align == Align.LEFT ? 0f : (align == Align.RIGHT ? -lineW : -lineW / 2f);
			float y = top - (l + 0.5f) * lineH;
			foreach (char c in lines[l]){
				if (char.IsWhiteSpace(c)){
					x += space;
					continue;
				}
				float w = getLetterSize(atlas, c, sizeBase).x;
				GameObject let = createLetter(mat, c);
				let.transform.parent = textObj.transform;
				let.transform.localPosition = new Vector3(x + w / 2f, y, 0f);
				x += w;
			}
		}
		float r = (float)size / sizeBase;
		textObj.transform.localScale = new Vector3(r, r, 1f);
		return textObj;
	}

	private static GameObject createLetter(Material mat, char c){
		GameObject let = new GameObject("let-" + c);
		let.AddComponent<MeshFilter>();
		let.AddComponent<MeshRenderer>().sharedMaterial = mat;
		let.AddComponent<SpriteTextureMap2D>().setPictureName(getPicName(c));
		return let;
	}

	// Size of a letter in base units: its atlas picture's, else a share of sizeBase by its kind.
	private static Vector2 getLetterSize(TextureMapPlist atlas, char c, int sizeBase){
		TextureMapItem item = (atlas != null && atlas.getHashTable() != null) ? atlas.getItem(getPicName(c)) : null;
		if (item != null){
			return item.spriteSize;
		}
		float k = 0.55f;
		if ("iIjl1!|.,:;'`".IndexOf(c) >= 0){
			k = 0.3f;
		} else if ("mwMW@%ЖШЩЮФЫжшщюфы".IndexOf(c) >= 0){
			k = 0.9f;
		} else if (char.IsUpper(c) || char.IsDigit(c)){
			k = 0.65f;
		}
		return new Vector2(sizeBase * k, sizeBase);
	}
}
