/*
 * Holds one frame entry of a texture-atlas property list: the sprite's offset, sizes, color rect,
 * trim flag, placement rect in the atlas and rotation flag. init fills these from a Hashtable
 * whose rect and point values are brace-formatted strings, which the private helpers parse. Keys
 * that are missing leave the zero or false defaults.
 */
using System.Collections;
using UnityEngine;

public class TextureMapItem {

    public string picName;
    public Vector2 spriteOffset = Vector2.zero;
    public Vector2 spriteSize = Vector2.zero;
    public Vector2 spriteSourceSize = Vector2.zero;
    public Rect spriteColorRect;
    public bool spriteTrimmed;
    public Rect textureRect;
    public bool textureRotated;

    public void init(string picName, Hashtable hash)
    {
        this.picName = picName;
        if (hash != null)
        {
            this.spriteColorRect = getRect(hash["spriteColorRect"]);
            this.spriteOffset = getVector2(hash["spriteOffset"]);
            this.spriteSize = getVector2(hash["spriteSize"]);
            this.spriteSourceSize = getVector2(hash["spriteSourceSize"]);
            this.spriteTrimmed = getBool(hash["spriteTrimmed"]);
            this.textureRect = getRect(hash["textureRect"]);
            this.textureRotated = getBool(hash["textureRotated"]);
        }
    }

    /// <summary>
    /// When the frame is stored rotated in the atlas, the width and height of textureRect are
    /// swapped, so a 57 by 165 rect reports a size of 165 by 57.
    /// </summary>
    public Vector2 GetTextureSize() 
	{
		if (textureRotated == false) 
		{
			return new Vector2 () { x = textureRect.width, y = textureRect.height };
		}
		else 
		{
			return new Vector2 () { x = textureRect.height, y = textureRect.width };
		}
	}

    private bool getBool(object val)
    {
        // A missing key yields false; a present value must already be a boxed bool, because the
        // cast does not parse strings.
        bool ret = false;
        if (val != null)
            ret = (bool)val;
        return ret;
    }

    private Rect getRect(object val)
    {
        Rect rect = new Rect();
        if (val != null)
        {
            //{{9, 2}, {57, 165}}
            string str = (string)val;
            // Braces become spaces, so "{{9, 2}, {57, 165}}" splits on commas into four pieces
            // padded with spaces, which float.Parse accepts as leading and trailing whitespace.
            str = str.Replace('{', ' ');
            str = str.Replace('}', ' ');
            string[] pts = str.Split(',');
            // The four numbers are taken in the order x, y, width, height.
            rect = new Rect(float.Parse(pts[0]), float.Parse(pts[1]), float.Parse(pts[2]), float.Parse(pts[3]));
        }
        return rect;
    }

    private Vector2 getVector2(object val)
    {
        Vector2 pt = Vector2.zero;
        if (val != null)
        {
            //{33, 85}
            string str = (string)val;
            // "{33, 85}" is handled the same way and yields two padded pieces for x and y.
            str = str.Replace('{', ' ');
            str = str.Replace('}', ' ');
            string[] pts = str.Split(',');
            pt = new Vector2(float.Parse(pts[0]), float.Parse(pts[1]));
        }
        return pt;
    }

    public override string ToString()
    {
        string str = "TextureMapItem[ picture=" + this.picName;
        str += ", spriteColorRect=" + this.spriteColorRect.ToString();
        str += ", spriteOffset=" + this.spriteOffset.ToString();
        str += ", spriteSize=" + this.spriteSize.ToString();
        str += ", spriteSourceSize=" + this.spriteSourceSize.ToString();
        str += ", spriteTrimmed=" + this.spriteTrimmed.ToString();
        str += ", textureRect=" + this.textureRect.ToString();
        str += ", textureRotated=" + this.textureRotated.ToString();
        str += "]";
        return str;
    }

}
