/*
 * Sample screen that drives the ad bridge in AdunionIns. Awake initializes the bridge, OnGUI draws
 * one full-width button per ad request, and Update tears ads down before quitting. Each
 * full-screen button passes an ad point name, while the banner button passes a position code from
 * AdUnionBannerPos.
 */
using UnityEngine;

public class AdunionEntry : MonoBehaviour {
    /**
     * smap 广告业务样例
     */
    void Awake()
    {
        // Runs in Awake, before OnGUI can fire any show call, because every show method calls
        // through the Java class handle that this initialization creates.
        AdunionIns.Instance.InitAdunionInsCs();
    }

    // Use this for initialization
    void Start () {
	}

    private long mPreTime;
    private long mCurTime;
    private long mFps;

    void OnGUI()
    {
        if (GUILayout.Button("Show game start ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
        }
        if (GUILayout.Button("Show game pause ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamepause");
        }
        if (GUILayout.Button("Show game exit ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gameexit");
        }
        if (GUILayout.Button("Show game gift", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamegift");
        }
        if (GUILayout.Button("Show default", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamedefault");
        }
        if (GUILayout.Button("Show banner ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_LEFT_BOTTOM);
        }
        GUILayout.Label("Joymeng adunion for unity.");
    }

    // Update is called once per frame
    void Update ()
    {
        // Unity on Android reports the back button as Escape, so pressing back also reaches this
        // branch.
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            AdunionIns.Instance.DestroyAdsCs();
            Application.Quit();
        }
	}
}
