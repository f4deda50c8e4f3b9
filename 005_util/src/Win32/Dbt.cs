/*
 * Numeric constants for device-change notifications: the WM_DEVICECHANGE window message value, and
 * the DBT_ event codes carried in its wParam, covering arrival, query-remove and removal complete.
 */
namespace Win32
{
    public class Dbt
    {
        public const int WM_DEVICECHANGE = 537;
        public const int WM_DEVICEARRIVAL = 32768;
        public const int WM_DEVICEMOVECOMPLETE = 32772;
        public const uint DBT_DEVICEARRIVAL = 32768u;
        public const uint DBT_DEVICEQUERYREMOVE = 32769u;
        public const uint DBT_DEVICEQUERYREMOVEFAILED = 32770u;
        public const uint DBT_DEVICEREMOVEPENDING = 32771u;
        public const uint DBT_DEVICEREMOVECOMPLETE = 32772u;
        public const uint DBT_DEVICETYPESPECIFIC = 32773u;
    }
}
