/*
 * Base for popup menus. Activate pauses the scene, slides the content up from below and fades in
 * the background. The main camera is redirected into the menu's screen texture, and a "camera"
 * child takes over as MainCamera. Buttons and messages only set toKill; the next Update turns that
 * into Close, which slides out and fades. When the fade completes, Kill resumes the scene,
 * restores the cameras and sends any pending level message or action. It then reopens the last
 * menu on the unhide stack and hides or deletes this one. That static screen texture also serves
 * as the source for GetScreenShot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class Menu : MenuClass
{
    public const string MESSAGE_RESURRECT = "MENU_MESSAGE_RESURRECT";
    public const string MESSAGE_REPLAY = "MENU_MESSAGE_REPLAY";
    public const string MESSAGE_NEXT = "MENU_MESSAGE_NEXT";

    /// <summary>
    /// Any incoming message equal to one of these strings schedules the menu to close.
    /// </summary>
    protected ArrayList messagesToClose = new ArrayList();

    public AudioClip onOpenSound;
    public AudioClip onCloseSound;

    /// <summary>
    /// Used as a stack of menus to reopen on Kill: Add pushes, Get peeks and Withdraw pops, and the
    /// field is null when empty.
    /// </summary>
    protected GameObject[] onKillUnhideList;
    public bool hideable = false;

    protected bool toKill = false;
    protected string onKillMessage = null;
    protected Action onKillAction = null;

    private Camera camStored = null;
    /// <summary>
    /// Static and set only between startCams and Kill, so GetScreenShot returns null whenever no
    /// menu has the game view captured.
    /// </summary>
    private static RenderTexture screenRenderTex = null;

    private GameObject content;

    private GameObject bg;
    private GameObject bgScreen;
    private Sprite2D bgSprite;
    private SpriteTextureMap2D bgSpriteMap;

    /// <summary>
    /// True from Close until the next open slide completes in Go; while true, the Escape, Home and
    /// Menu keys are ignored.
    /// </summary>
    private bool isClosing = false;

    /// <summary>
    /// Keeps the background's authored alpha, read before any fading, so Activate can fade back to
    /// it.
    /// </summary>
    private float bgAlfa = 1.0f;

    void Awake()
    {
        content = findWithNameDeep("CONTENT");
        bg = findWithNameDeep("bg");
        bgScreen = findWithNameDeep("bg-screen");
        bgSprite = bg.GetComponent<Sprite2D>();
        if (bgSprite != null)
        {
            bgAlfa = bgSprite.getAlfa();
        }
        else
        {
            bgSpriteMap = bg.GetComponent<SpriteTextureMap2D>();
            if (bgSpriteMap != null)
            {
                bgAlfa = bgSpriteMap.getAlpha();
            }
        }
    }

    /// <summary>
    /// Runs only when the menu has both a "camera" child and a "bg-screen" object. The previous
    /// main camera then renders into the screen texture, and the menu camera receives the
    /// MainCamera tag.
    /// </summary>
    private void startCams()
    {
        GameObject goCam = findWithNameDeep("camera");
        if (goCam != null && this.bgScreen != null)
        {
            screenRenderTex = (RenderTexture)this.bgScreen.GetComponent<Renderer>().material.mainTexture;
            this.camStored = Camera.main;
            this.camStored.targetTexture = screenRenderTex;
            goCam.tag = "MainCamera";
            this.camStored.tag = "Untagged";
            Camera.SetupCurrent(goCam.GetComponent<Camera>());
        }
    }

    /// <summary>
    /// Reverses startCams; with no stored camera, nothing is changed.
    /// </summary>
    private void stopCams()
    {
        if (this.camStored != null)
        {
            this.camStored.targetTexture = null;
            this.camStored.tag = "MainCamera";
            GameObject goCam = findWithNameDeep("camera");
            if (goCam != null)
            {
                goCam.tag = "Untagged";
            }
            Camera.SetupCurrent(this.camStored);
        }
    }

    // Use this for initialization
    void Start()
    {
        attachTapAction("button-replay", this.onReplay);
        attachTapAction("button-exit", onExit);
        attachTapAction("button-back", onBack);
        attachTapAction("button-next", onNext);
        attachTapAction("button-bank", onBank);
        attachTapAction("button-settings", onSettings);

        init();

        GameObject[] btnClose = findWithNameDeepSet("button-close");
        if (btnClose != null)
        {
            foreach (GameObject btn in btnClose)
            {
                TouchObject to = btn.GetComponent<TouchObject>();
                to.onTapActionExtern = onClose;
            }
        }
    }

    public void AddOnKillUnhide(GameObject obj)
    {
        if (this.onKillUnhideList == null)
        {
            this.onKillUnhideList = new GameObject[] { obj };
        }
        else
        {
            GameObject[] newList = new GameObject[this.onKillUnhideList.Length + 1];
            this.onKillUnhideList.CopyTo(newList, 0);
            newList[newList.Length - 1] = obj;
            this.onKillUnhideList = newList;
        }
    }

    public GameObject GetOnKillUnhide()
    {
        if (this.onKillUnhideList != null)
        {
            return this.onKillUnhideList[this.onKillUnhideList.Length - 1];
        }
        return null;
    }

    public GameObject WithdrawOnKillUnhide()
    {
        if (this.onKillUnhideList == null)
            return null;

        GameObject obj = this.onKillUnhideList[this.onKillUnhideList.Length - 1];
        if (this.onKillUnhideList.Length > 1)
        {
            GameObject[] newList = new GameObject[this.onKillUnhideList.Length - 1];
            for (int k = 0; k < newList.Length; k++)
                newList[k] = this.onKillUnhideList[k];
            this.onKillUnhideList = newList;
        }
        else
        {
            this.onKillUnhideList = null;
        }

        return obj;
    }


    protected virtual void init()
    {
    }

    protected virtual void onActivate()
    {
    }

    /// <summary>
    /// Must be paired with a later Kill, which lowers the pause count raised here. The content
    /// starts 1000 units below its place and slides to local zero in 0.5 s; the background fades
    /// from 0 to its stored alpha in 0.2 s.
    /// </summary>
    public void Activate()
    {
        SCENE.AddPauseCount();
        gameObject.SetActive(true);
        startCams();
        content.transform.localPosition = Vector3.down * 1000.0f;
        iTween.MoveTo(content, iTween.Hash("position", Vector3.zero,
                                     "islocal", true, "time", 0.5f,
                                     "easetype", "linear",
                                     "oncompletetarget", this.gameObject, "oncomplete", "Go"));

        if (bgSprite != null)
            bgSprite.setAlfa(0);
        else
            bgSpriteMap.setAlpha(0);
        iTween.FadeTo(bg, bgAlfa, 0.2f);

        playAudio(this.onOpenSound);

        onActivate();
    }

    void Go()
    {
        isClosing = false;
    }

    /// <summary>
    /// Clears toKill first so the Update loop calls Close only once. Kill is triggered by the 0.2 s
    /// background fade, not by the 0.5 s slide.
    /// </summary>
    public void Close()
    {
        toKill = false;
        isClosing = true;
        float speedFactor = 1;
        iTween.MoveTo(content, iTween.Hash("position", Vector3.down * 1000.0f,
                                     "islocal", true, "time", speedFactor * 0.5f,
                                     "easetype", "linear"));
        iTween.FadeTo(bg, iTween.Hash("amount", 0,
                                      "time", speedFactor * 0.2f,
                                      "easetype", "linear",
                                      "oncompletetarget", this.gameObject,
                                      "oncomplete", "Kill"));
        playAudio(this.onCloseSound);
    }

    /// <summary>
    /// Order matters: the scene is resumed and the cameras restored before the level message or
    /// action runs, and the unhide stack is popped before this menu is hidden or deleted.
    /// </summary>
    void Kill()
    {
        SCENE.DecPauseCount();
        stopCams();
        screenRenderTex = null;
        toKill = false;
        if (onKillMessage != null)
        {
            SendMessage(onKillMessage);
        }

        if (this.onKillAction != null)
        {
            this.onKillAction();
        }

        onKillMessage = null;
        onKillAction = null;

        GameObject onKillUnhide = WithdrawOnKillUnhide();
        if (onKillUnhide != null)
        {
            onKillUnhide.GetComponent<Menu>().Activate();
        }

        if (hideable)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.Delete();
        }
    }

    /// <summary>
    /// Button handlers only set toKill, so closing always starts from here on the frame after the
    /// tap.
    /// </summary>
    void Update()
    {
        if (toKill)
        {
            Close();
        }
        else
        {
            Update_This();
        }

        checkAndroidButtons();
    }

    protected virtual void Update_This() { }

    /// <summary>
    /// Objects without a TouchObject are skipped; use SetButtonAction to add one instead.
    /// </summary>
    protected void attachTapAction(string objName, Action action)
    {
        GameObject[] buttons = findWithNameDeepSet(objName);
        if (buttons != null)
        {
            foreach (GameObject btn in buttons)
            {
                TouchObject to = btn.GetComponent<TouchObject>();
                if (to != null)
                    to.onTapActionExtern = action;
            }
        }
    }

    protected void attachTouchAction(string objName, Action action)
    {
        GameObject[] buttons = findWithNameDeepSet(objName);
        if (buttons != null)
        {
            foreach (GameObject btn in buttons)
            {
                TouchObject to = btn.GetComponent<TouchObject>();
                if (to != null)
                    to.onTouchActionExtern = action;
            }
        }
    }

    protected virtual void onClose()
    {
        toKill = true;
    }

    private void openBuyMenu()
    {
    }

    private void openBankMenu()
    {
    }

    private void openSettings()
    {
    }

    private void onReplay()
    {
        if (SCENE.currQuest != null)
        {
            // The kill message becomes a request to start a level, here the current quest's scene;
            // it is sent in Kill after the close animation.
            onKillMessage = "STARTLEVEL:" + SCENE.currQuest.scene_name;
            toKill = true;
        }
    }

    private void onExit()
    {
        onKillMessage = "STARTLEVEL:main";
        toKill = true;
    }

    private void onBack()
    {
        toKill = true;
    }

    /// <summary>
    /// Falls back to the "main" scene when there is no next quest.
    /// </summary>
    private void onNext()
    {
        if (SCENE.currQuest != null)
        {
            RecordQuest nextQuest = Task.GetNextQuest(SCENE.currQuest.id);
            SCENE.currQuest = nextQuest;
            string start = "main";
            if (nextQuest != null)
            {
                start = nextQuest.scene_name;
            }
            onKillMessage = "STARTLEVEL:" + start;
            toKill = true;
        }
    }

    private void onBank()
    {
        onKillAction = this.openBankMenu;
        toKill = true;
    }

    private void onSettings()
    {
        onKillAction = this.openSettings;
        toKill = true;
    }

    public void SetOnKillAction(Action action)
    {
        this.onKillAction = action;
    }

    protected virtual void onAndroidEscape()
    {
        onExit();
    }

    protected virtual void onAndroidHome()
    {
    }

    protected virtual void onAndroidMenu()
    {
    }

    private void checkAndroidButtons()
    {
        if (!this.isClosing && !this.toKill)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                this.onAndroidEscape();
            if (Input.GetKeyDown(KeyCode.Home))
                this.onAndroidHome();
            if (Input.GetKeyDown(KeyCode.Menu))
                this.onAndroidMenu();
        }
    }

    /// <summary>
    /// ReadPixels reads from the active render texture, so the source is made active for the copy
    /// and the previous one is restored afterwards.
    /// </summary>
    private static Texture2D toTexture2D(RenderTexture srcTex)
    {
        RenderTexture prevActive = RenderTexture.active;
        RenderTexture.active = srcTex;
        Texture2D dest = new Texture2D(srcTex.width, srcTex.height);
        dest.ReadPixels(new Rect(0, 0, dest.width, dest.height), 0, 0);
        dest.Apply();
        RenderTexture.active = prevActive;
        return dest;
    }

    /// <summary>
    /// Nearest-pixel resample with brightness scaled and clamped per channel; with multBright 1.2,
    /// 0.5 becomes 0.6 and 0.9 is clamped from 1.08 to 1.0.
    /// </summary>
    private static Texture2D resizeTexture(Texture2D tex, int width, int height,
                                           float addBright, float multBright)
    {
        Texture2D result = new Texture2D(width, height);
        float ratioX = 1.0f * tex.width / result.width;
        float ratioY = 1.0f * tex.height / result.height;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                int x1 = Mathf.Min(tex.width - 1, Mathf.RoundToInt(x * ratioX));
                int y1 = Mathf.Min(tex.height - 1, Mathf.RoundToInt(y * ratioY));
                Color pix = tex.GetPixel(x1, y1);
                pix.r = Mathf.Min(1.0f, pix.r * multBright + addBright);
                pix.g = Mathf.Min(1.0f, pix.g * multBright + addBright);
                pix.b = Mathf.Min(1.0f, pix.b * multBright + addBright);
                result.SetPixel(x, y, pix);
            }
        }
        return result;
    }

    /// <summary>
    /// Scales the width to 1024 and the height by the screen aspect; a 2048×1536 capture on a
    /// 1920×1080 screen gives 1024 × 432. It then brightens by 1.2, copies the logo into the
    /// bottom-left corner and encodes JPEG at quality 80.
    /// </summary>
    public static byte[] GetScreenShot()
    {
        if (screenRenderTex != null)
        {
            Texture2D png = toTexture2D(screenRenderTex);
            float ratio1 = 1024.0f / png.width;

            float ratioX = ratio1;
            float ratioY = ratio1;

            float ratioOS = 1.0f * Screen.height / Screen.width;
            ratioY *= ratioOS;

            Texture2D captured = png;
            png = resizeTexture(png, Mathf.RoundToInt(png.width * ratioX), Mathf.RoundToInt(png.height * ratioY),
                                0.0f, 1.2f);
            Destroy(captured);

            Texture2D stamp = (Texture2D)Resources.Load("screenshot-logo", typeof(Texture2D));
            png.SetPixels(0, 0, stamp.width, stamp.height, stamp.GetPixels());
            byte[] jpg = png.EncodeToJPG(80);
            Destroy(png);
            return jpg;
        }

        return null;
    }


    protected virtual void CatchMessage_This(string message) { }

    /// <summary>
    /// Every close match sets toKill; the subclass hook still sees every message, including those
    /// that close the menu.
    /// </summary>
    protected override void CatchMessage(string message)
    {
        for (int k = 0; k < this.messagesToClose.Count; k++)
        {
            if (message == (string)this.messagesToClose[k])
            {
                this.toKill = true;
            }
        }
        CatchMessage_This(message);
    }
}
