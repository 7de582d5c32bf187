/*
 * Serializable alert record holding a key name, a style and a message, plus a constant TempData
 * key string.
 */
using System;

namespace BackendPortal.Models
{
    [Serializable]
    public class Alert
    {
        public const string TempDataKey = "TempDataAlerts";

        public string KeyName { get; set; }

        public string AlertStyle { get; set; }

        public string Message { get; set; }
    }
}
