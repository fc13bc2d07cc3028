/*
 * Stretches an object to the screen size every frame. Start picks one resize routine by the
 * components present: Sprite2D size, SpriteTextureMap2D size, or plain transform scale. Update
 * calls that routine so it follows screen size changes. fitX runs before fitY, so in proportional
 * mode with both on, the height fills the screen and the width follows it.
 */
using UnityEngine;

public class ObjectFitToScreen : ObjBase {

    public bool proportional = false;
    public bool fitX = true;
    public bool fitY = true;
    /// <summary>
    /// Width-to-height ratio of the Sprite2D, taken once at Start.
    /// </summary>
    private float rate=1;
    private System.Action onResize;
    private Sprite2D spr;
    private SpriteTextureMap2D sprTex;
    private Vector3 scale;

    void Start () {
        spr = GetComponent<Sprite2D>();
        if (spr!=null) {
            onResize = onResizeSprite2D;
            rate = spr.getSize().x / spr.getSize().y;
        }
        else {  
            sprTex = GetComponent<SpriteTextureMap2D>();
            if (sprTex!=null) onResize = onResizeSpriteTextureMap;
            else {
                onResize = onResizeObj;
                // Base scale taken once at Start. Later rescales multiply this value, so they
                // never compound.
                scale = transform.localScale;
            }
        }
        onResize();    
	}
    void Update() {
        onResize();
    }
    void onResizeSprite2D() {
        Vector2 size = spr.getSize();
        if (fitX) {
            size.x = TouchObject.screenToWorldX(Screen.width);
            // With rate 2 and a screen width of 800 world units, the height becomes 400.
            if (proportional) size.y = size.x / rate;
        }
        if (fitY) {
            size.y = TouchObject.screenToWorldY(Screen.height);
            if (proportional) size.x = size.y * rate;
        }
        spr.setSize(size);
    }
    void onResizeSpriteTextureMap() {
        Vector2 size = sprTex.getSize();
        // Zero-sized axes are left alone. Proportional mode here forces equal sides rather than
        // keeping an aspect ratio.
        if ((fitX) && (size.x!=0)) {
            size.x = TouchObject.screenToWorldX(Screen.width);
            if (proportional) size.y = size.x;
        }
        if ((fitY) && (size.y != 0)) {
            size.y = TouchObject.screenToWorldY(Screen.height);
            if (proportional) size.x = size.y;
        }
        sprTex.setSize(size);
    }
    void onResizeObj() {
        float rateX = 1;float rateY=1;

        if (fitX) {
            // The ratio compares the current screen's world width with the camera's target width.
            // A screen matching the target gives 1.
            rateX = TouchObject.screenToWorldX(Screen.width) / Camera2D.targetWidth;
            if (proportional) rateY = rateX;
        }
        if (fitY) {
            rateY = TouchObject.screenToWorldY(Screen.height) / Camera2D.targetHeight;
            if (proportional) rateX = rateY;
        }
        transform.localScale = new Vector3(scale.x*rateX, scale.y*rateY, scale.z);
    }
}
