using System.Collections.Generic;
using System.Linq;

namespace Lantedor.Synergis.Common.XmlBusinessObjects.VideoSurveillance
{
    /// <summary>
    /// The extensions of a role in XML, compared item by item.
    /// </summary>
    public class XmlExtensionList : List<XmlExtension>
    {
        public override bool Equals(object obj)
        {
            XmlExtensionList other = obj as XmlExtensionList;
            return other != null && this.SequenceEqual(other);
        }

        public override int GetHashCode()
        {
            return Count;
        }
    }
}
