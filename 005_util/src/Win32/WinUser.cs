/*
 * Holds eight integer constants, each named for a window edge or corner, with consecutive values
 * from 61441 to 61448.
 */
namespace Win32
{
    public class WinUser
    {
        public const int WMSZ_LEFT         = 61441;
        public const int WMSZ_RIGHT        = 61442;
        public const int WMSZ_TOP          = 61443;
        public const int WMSZ_TOPLEFT      = 61444;
        public const int WMSZ_TOPRIGHT     = 61445;
        public const int WMSZ_BOTTOM       = 61446;
        public const int WMSZ_BOTTOMLEFT   = 61447;
        public const int WMSZ_BOTTOMRIGHT  = 61448;
    }
}
