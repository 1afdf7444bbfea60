/*
 * Defines a TOP/BOTTOM gravity enum and a video zone type numbered 0 to 2.
 */
using UnityEngine;

public enum iAdGravity
{
    TOP,
    BOTTOM
};

public enum ADCVideoZoneType
{
    None = 0,

    Interstitial = 1,

    V4VC = 2

};
