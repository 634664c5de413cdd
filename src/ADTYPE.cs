/*
 * Declares fourteen named integer codes, numbered without gaps from 0 to 13.
 */
using UnityEngine;

public enum ADTYPE
{
    /// <summary>
    /// Zero makes NONE the default value of any unassigned ADTYPE.
    /// </summary>
    NONE = 0,
    CHANNEL = 1,
    BANNER = 2,
    SPLASH = 3,
    INTER = 4,
    VIDEO = 5,
    REWARD = 6,
    FULLSCREEN = 7,
    NATIVE = 8,
    NATIVECLICK = 9,
    OPPO = 10,
    NATIVEVIDEO = 11,
    NATIVEPIC = 12,
    CLOSENATIVE = 13
}
