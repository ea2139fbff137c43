using UnityEngine;

/// <summary>
/// Lazily created plain C# singleton that forwards ad requests to a static Java class through
/// Unity's Android bridge. InitAdunionInsCs must run first, because it creates the class handle
/// that every other method calls through. A show, close or destroy call made before that throws a
/// NullReferenceException.
/// </summary>
public class AdunionIns  {
    private AndroidJavaClass mAdUnionCls;

    // Static singleton property
    private static AdunionIns mInstrance = null;

    // Static singleton instance
    public static AdunionIns Instance
    {
        get
        {
            if (mInstrance == null)
            {
                mInstrance = new AdunionIns();
            }
            return mInstrance;
        }
    }

    /*
     * 初始化AdUnionIns单例
     */
    public void InitAdunionInsCs()
    {
        // Kept for the object's whole lifetime, unlike the two helper objects below, which the
        // using blocks dispose once the activity has been passed to Java.
        mAdUnionCls = new AndroidJavaClass("com.letang.adunion.JoyAd4Unity");
        using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var activity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mAdUnionCls.CallStatic("InitAdunionUnity", activity);
        }
    }

    /**
     * 用于展示全屏广告
     * adpoint: 广告展示的点位(比如gamestart)
     * 如果只有配置了“default”的广告点位，则他点位调用此接口的时候，会自动展示default的几告。
     * 建议开发者尽量配置对应点位避免只有一个'default'的情况
     */
    public void ShowFullScreenAdCs(string adpoint)
    {
        mAdUnionCls.CallStatic("ShowAd", adpoint);
    }


    /**
     * 用于显示Banner广告
     * position:
     *  AdUnionBannerPos.POS_LEFT_TOP     左上
     *  AdUnionBannerPos.POS_MID_TOP      上中
     *  AdUnionBannerPos.POS_RIGHT_TOP    右上
     *  AdUnionBannerPos.POS_LEFT_MID     左中
     *  AdUnionBannerPos.POS_MID_MID      中间
     *  AdUnionBannerPos.POS_MID_RIGHT    右中
     *  AdUnionBannerPos.POS_LEFT_BOTTOM  左下
     *  AdUnionBannerPos.POS_MID_BOTTOM   中下
     *  AdUnionBannerPos.POS_RIGHT_BOTTOM 右下
     */
    public void ShowBannerAdCs(int position)
    {
        // The position code goes to Java unchecked, so handling values outside 0 to 8 is left to
        // the Java side.
        mAdUnionCls.CallStatic("ShowBannerAd", position);
    }

    /**
     * 用去关闭Banner广告
     */
    public void CloseBannerAdCs()
    {
        mAdUnionCls.CallStatic("CloseBannerAd");
    }

    /**
     * 销毁广告
     */
    public void DestroyAdsCs()
    {
        mAdUnionCls.CallStatic("DestroyAds");
    }
}
