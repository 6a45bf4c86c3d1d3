/*
 * Enumerates two glow modes, Selective and Fullscreen.
 */
using UnityEngine;

namespace CALNELIA.Glow
{
    public enum GlowType
    {
        Selective,
        Fullscreen
    }
}
