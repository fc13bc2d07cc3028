/*
 * Looks up a named picture in a texture atlas at Start. In OnGUI it draws that picture centred on
 * the current touch point.
 */
using UnityEngine;

public class ObjectGUITest : ObjBase {

    public Texture tex;
    private TextureMapItem texMap;
    public string picName;
	
    void Start () { 
        TextureMapPlist atlas =ResourceManager.getAtlas(tex.name);
        texMap = atlas.getItem(picName);
        Debug.Log(texMap.textureRect + " " + texMap.spriteColorRect + " offest=" + texMap.spriteOffset);
    }

    void OnGUI() {
        Vector2 p = TouchObject.getTouchPointScreen();
        if (p != TouchObject.NULL_VECTOR2) {
            float x=texMap.textureRect.x / tex.width; float y = texMap.textureRect.y / tex.height;
            float width = texMap.textureRect.width / tex.width; float height = texMap.textureRect.height / tex.height;
            // The atlas rect is measured from the top, and texture coordinates from the bottom,
            // hence the flip. A rect at y 0 with height 256 in a 1024 texture gives v 0.75.
            Rect r1 = new Rect(x, 1 - y - height, width, height);
            float w = texMap.spriteSize.x; float h = texMap.spriteSize.y;
            // GUI y grows downward, so the touch y is mirrored with Screen.height.
            Rect r2 = new Rect(p.x - w / 2, Screen.height - p.y - h / 2, w, h);
            GUI.DrawTextureWithTexCoords(r2, tex, r1);
        }
    }

}
