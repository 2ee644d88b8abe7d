/*
 * Holds Win32 window-style integer flags: one extended style and one ordinary border style.
 */
#pragma warning disable 1591


namespace Cymeren.ZenriNia
{
    /// <summary>
    /// Win32.USER32.dll
    /// </summary>
    public static class WinUser
    {
        #region 拡張Window's style
        public const int WS_EX_CLIENTEDGE = 0x00000200;
        #endregion

        #region Window's style
        public const int WS_BORDER = 0x00800000;
        #endregion
    }
}
