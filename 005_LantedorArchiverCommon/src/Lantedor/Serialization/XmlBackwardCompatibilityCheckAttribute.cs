using System;

namespace Lantedor.Serialization
{
    /// <summary>
    /// Marks a class whose XML form must stay readable by earlier versions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XmlBackwardCompatibilityCheckAttribute : Attribute
    {
    }
}
