/*
 * Holds shared constants: the TempData key for alerts, the alert style names, and a two-value mode
 * enum.
 */
namespace BackendPortal.Common
{

    public static class Enums
    {
        public const string TempDataKey = "TempDataAlerts";

        public static class AlertStyles
        {
            public const string Success = "success";
            public const string Information = "info";
            public const string Warning = "warning";
            public const string Danger = "danger";
            public const string Error = "error";
        }

        public enum Modo
        {
            /// <summary>
            /// The explicit values 1 and 2 mean no named member equals 0.
            /// </summary>
            ALTA = 1,
            EDICION = 2
        }
    }
}
