/*
 * Keeps the UIRoot's manualHeight matched to the screen's aspect ratio, recomputing it at startup
 * and whenever the resolution changes.
 */
using UnityEngine;

public class AutoScale : MonoBehaviour {

    private UIRoot root;

    private int mScreenWidth = 320;
    private int mScreenHeight = 480;

    void Awake()
    {
        this.root = this.GetComponent<UIRoot>();

        this.ScaleScreen();
    }

    private void ScaleScreen()
    {
        // A screen narrower than 2:3 fixes the width at 320 units instead, so a 480x960 screen
        // gives 320*960/480 = 640.
        if ((float)Screen.width / Screen.height < 320f / 480f)
        {
            this.root.manualHeight = 320 * Screen.height / Screen.width;
        }
        else
        {
            this.root.manualHeight = 480;
        }
    }

    void Update()
    {
        if (this.mScreenWidth != Screen.width || this.mScreenHeight != Screen.height)
        {
            this.mScreenWidth = Screen.width;
            this.mScreenHeight = Screen.height;
            this.ScaleScreen();
        }
    }	
}
