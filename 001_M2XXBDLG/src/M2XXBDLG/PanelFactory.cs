using System;
using System.Xml;

namespace M2XXBDLG
{
    /// <summary>
    /// Makes the screen panel of one expansion module from its device description in the catalog
    /// (name with '/' as '_', plus ".xml"): the InputKey and OutputKey strings give the digital
    /// input and output counts of a DigitalPanel_2_16.
    /// </summary>
    static class PanelFactory
    {
        public static ExpansionPanel getPanel(string moduleName, int index)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(HwConfigurationXml.CatalogDirectory + moduleName.Replace("/", "_") + ".xml");
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("ns", "http://www.3s-software.com/schemas/DeviceDescription-1.0.xsd");

            return new DigitalPanel_2_16(moduleName, getCount(doc, nsmgr, "InputKey"), getCount(doc, nsmgr, "OutputKey"), index);
        }

        /// <summary>
        /// The leading number of a key such as "16 inputs"; a missing key counts as 0.
        /// </summary>
        static int getCount(XmlDocument doc, XmlNamespaceManager nsmgr, string key)
        {
            XmlNode node = doc.DocumentElement.SelectSingleNode(@"//ns:Strings/ns:Language[@lang='en-GB']/ns:String[@identifier='" + key + "']", nsmgr);
            return node == null ? 0 : Convert.ToInt32(node.InnerText.Split(' ')[0]);
        }
    }
}
