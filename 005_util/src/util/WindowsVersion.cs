namespace util
{
    /// <summary>
    /// What WindowsHelper.GetWindowsVersion tells apart; None for anything else.
    /// </summary>
    public enum WindowsVersion
    {
        None,
        Win95,
        Win98,
        Win98V2,
        WinMe,
        WinNT3_5,
        WinNT4,
        Win2000,
        WinXp,
        Win2003,
        WinVista,
        Win7
    }

    /// <summary>
    /// What StringHelper.IsAllEmpty finds of two strings.
    /// </summary>
    public enum StringEmptyConditions
    {
        Both,
        OnlyOne,
        None
    }
}
