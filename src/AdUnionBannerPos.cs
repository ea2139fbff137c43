/*
 * Integer codes for nine banner placements on a three-by-three grid, numbered row by row from the
 * top, so a code is row times three plus column: bottom-left is 2*3+0 = 6.
 */
using UnityEngine;

public class AdUnionBannerPos{
    /***
     * Banner广告显示位置
     * 顶部：左、中、右
     * 中部：左、中、右
     * 底部：左、中、右
     ***/
    public const int POS_LEFT_TOP     = 0;
    public const int POS_MID_TOP      = 1;
    public const int POS_RIGHT_TOP    = 2;
    public const int POS_LEFT_MID     = 3;
    public const int POS_MID_MID      = 4;
    public const int POS_MID_RIGHT    = 5;
    public const int POS_LEFT_BOTTOM  = 6;
    public const int POS_MID_BOTTOM   = 7;
    public const int POS_RIGHT_BOTTOM = 8;
}
