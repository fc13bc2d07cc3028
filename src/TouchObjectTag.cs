/*
 * Touch object that, on tap, sends its own tag as a message instead of onTapMessage, and plays its
 * Animation when it catches its tag followed by "-RUN".
 */
using UnityEngine;

public class TouchObjectTag : TouchObject {

    void Awake()
    {
        onTapMessageOn = false;
    }

    protected override void Update_This()
    {
    }

    protected override void onTapAction()
    {
        SendMessage(tag);
    }

    protected override void CatchMessage(string message)
    {
        if (message == tag + "-RUN")
        {
            GetComponent<Animation>().Play();
        }
    }

}
