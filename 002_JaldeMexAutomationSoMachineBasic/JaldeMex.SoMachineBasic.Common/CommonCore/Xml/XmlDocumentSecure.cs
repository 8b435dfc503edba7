using System.Xml;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Xml
{
    /// <summary>
    /// An XmlDocument that resolves no external entity or document type definition.
    /// </summary>
    public class XmlDocumentSecure : XmlDocument
    {
        public XmlDocumentSecure()
        {
            XmlResolver = null;
        }
    }
}
