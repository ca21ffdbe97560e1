using System;

namespace Lantedor.Synergis.Common.Enumerations
{
    /// <summary>
    /// Names the string resource that displays an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumerationAttribute : Attribute
    {
        public int ResourceId { get; set; }
    }
}
