/*
 * Color modes; Normal is zero, so it is the default.
 */
using System;

namespace DrariMex.GalmeLio.KML
{
    public enum ColorMode
    {
        Normal,
        Random
    }

}
