using System;

namespace IXNETEC.Models
{
    /// <summary>
    /// The attribute applies to properties only and carries no data; it has effect only where code
    /// reads it by reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PreloadAttribute : Attribute
    {
    }
}
