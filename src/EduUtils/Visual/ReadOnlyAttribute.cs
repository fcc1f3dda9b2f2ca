using System;

namespace EduUtils.Visual
{
    /// <summary>
    /// Marks a field as shown read-only in the inspector; it changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyAttribute : Attribute
    {
    }
}
