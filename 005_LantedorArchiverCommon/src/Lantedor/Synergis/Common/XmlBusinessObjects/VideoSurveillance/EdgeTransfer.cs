namespace Lantedor.Synergis.Common.XmlBusinessObjects.VideoSurveillance
{
    /// <summary>
    /// Base of the role's XML objects whose members nothing here reads: any two of one type are equal.
    /// </summary>
    public abstract class MemberlessXmlObject
    {
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType();
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }

    public class EdgeTransfer : MemberlessXmlObject
    {
    }

    public class EdgeTransferStatus : MemberlessXmlObject
    {
    }

    public class EdgeTransferGroup
    {
    }

    /// <summary>
    /// An extension of a role in XML.
    /// </summary>
    public class XmlExtension : MemberlessXmlObject
    {
    }
}
