using System;

namespace BackendPortal.Models.CustomAttributes
{
    /// <summary>
    /// Marks a property as an Excel column; Order is the column position (1 = first).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcelAttribute : Attribute
    {
        public int Order { get; set; }
    }
}
