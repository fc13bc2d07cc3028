/*
 * Drives a four-digit clock display. Once started, it writes the current hour and minute into
 * digit sprites on each update, and a tap toggles to the fixed alarm time and back. Starting
 * happens in Start when startOnAwake is set, and otherwise when the matching message arrives.
 * Until then the digits stay hidden and taps are ignored.
 */
using UnityEngine;

public class ObjectWatches : TouchObject {

    public string messageToStart ;

    public int alarmHours ;
    public int alarmMins = 30 ;

    public bool startOnAwake = true ;

    /// <summary>
    /// These start at -1 so the first SetTime call never matches them and always draws the digits.
    /// </summary>
    private int lastH = -1;
    private int lastM = -1;

    private bool started;

    private bool alarmMode;

    private SpriteTextureMap2D[] digits;
    private GameObject dots;

    private void Start() {
        dots = findWithNameDeep("dots");
        dots.SetActive(false);
        ObjectPulse pulse = dots.AddComponent<ObjectPulse>();
        pulse.startOnAwake = true;
        pulse.timeOn = pulse.timeOff = 0.5f;
        pulse.fadeOnOff = false;

        // The children digit-1 to digit-4 hold hour tens, hour units, minute tens and minute
        // units, in that order.
        digits = new SpriteTextureMap2D[4];
        for (int i = 0; i < digits.Length; i++) {
            digits[i] = findWithNameDeep("digit-"+(i+1)).GetComponent<SpriteTextureMap2D>();
            if (!startOnAwake) digits[i].gameObject.SetActive(false);
        }

        if (startOnAwake) Go();
    }

    private void Go() {
        started = true;
        dots.SetActive(true);
        for (int i = 0; i < digits.Length; i++) {
            digits[i].gameObject.SetActive(true);
        }
        SetTime();
    }

    private string[] getStrs(int n) {
        string[] ss = new string[2];
        // Splits n into tens and units, so single-digit values get a leading zero. For example, 7
        // gives "0","7" and 45 gives "4","5", so 14:05 shows code-1, code-4, code-0 and code-5.
        int d = Mathf.FloorToInt(n / 10f);
        int m = n - d * 10;

        ss[0] = d.ToString();
        ss[1] = m.ToString();

        return ss;
    }

    private void SetTime(int h, int m) {
        // Skips setting the sprites again when the shown time has not changed, because this runs
        // every update.
        if (h == lastH && m == lastM) return;

        string[] sh = getStrs(h);
        string[] sm = getStrs(m);

        digits[0].setPictureName("code-"+sh[0]+".png");
        digits[1].setPictureName("code-"+sh[1]+".png");
        digits[2].setPictureName("code-"+sm[0]+".png");
        digits[3].setPictureName("code-"+sm[1]+".png");

        lastH = h;
        lastM = m;
    }

    private void SetTime() {
        System.DateTime now = System.DateTime.Now;
        SetTime(now.Hour, now.Minute);
    }

    protected override void Update_This() {
        // In alarm mode the display stops following real time until it is tapped again.
        if (!alarmMode && started) {
            SetTime();
        }
    }

    protected override void onTapAction() {
        if (started) {
            alarmMode = !alarmMode;
            if (alarmMode) SetTime(alarmHours, alarmMins);
            else SetTime();
        }
    }

    protected override void CatchMessage(string message) {
        if (message == messageToStart) {
            Go();
        }
    }
}
