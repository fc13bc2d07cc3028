/*
 * Swaps a sprite's picture for the version matching the current language, at Start and whenever
 * the language changes.
 */
using UnityEngine;

public class ObjectLocalized : ObjBase {

    private Language language;

    void Start() {
        language = PUBLIC.language;
        updateSprite();
    }
    void Update() {
        // Hidden or renderer-less objects keep their old language value. They update once they are
        // visible again.
        if ((language != PUBLIC.language)&&(GetComponent<Renderer>()!=null)&&(GetComponent<Renderer>().enabled)) {
            language = PUBLIC.language;
            updateSprite();
        }
    }
    private void updateSprite() {
        SpriteTextureMap2D spr = gameObject.GetComponent<SpriteTextureMap2D>();
        if (spr != null) {
            // The name is cut at its first dot and rebuilt with the language suffix. For example,
            // with suffix "_en", "door.png" becomes "door_en.png".
            string pic=spr.getPictureName().Split('.')[0];
            spr.setPictureName(pic+PUBLIC.getLocalSuffix()+".png");
        }
    }
}
