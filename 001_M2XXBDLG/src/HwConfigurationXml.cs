using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The hardware configuration the simulator is started with, read from a plain XML file:
/// &lt;HwConfiguration&gt; with &lt;Cpu&gt;, &lt;CatalogDirectory&gt; (relative to the file),
/// optional &lt;Cartridge1&gt;, &lt;Cartridge2&gt; and &lt;ExpanderIdx&gt;, and one &lt;Module&gt;
/// per expansion module in bus order. It must be loaded before the I/O singletons are first made,
/// because they are sized from ModulesCount.
/// </summary>
static class HwConfigurationXml
{
    static string xmlFile;
    static string cartridge1Name;
    static string cartridge2Name;
    static List<string> moduleNames = new List<string>();

    public static string HwName { get; private set; }

    /// <summary>
    /// Full path of the catalog folder, ending with a path separator.
    /// </summary>
    public static string CatalogDirectory { get; private set; }

    public static bool HasCartridge1 { get { return cartridge1Name != null; } }
    public static bool HasCartridge2 { get { return cartridge2Name != null; } }
    public static int ModulesCount { get { return moduleNames.Count; } }

    /// <summary>
    /// Index of the first module of the second row; -1 (the default) keeps all on one row.
    /// </summary>
    public static int ExpanderIdx { get; private set; }

    public static void load(string file)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(file);
        XmlElement root = doc.DocumentElement;

        xmlFile = file;
        HwName = root.SelectSingleNode("Cpu").InnerText;
        string catalog = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), root.SelectSingleNode("CatalogDirectory").InnerText);
        CatalogDirectory = catalog.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        cartridge1Name = getText(root, "Cartridge1");
        cartridge2Name = getText(root, "Cartridge2");
        string expander = getText(root, "ExpanderIdx");
        ExpanderIdx = expander == null ? -1 : Convert.ToInt32(expander);
        moduleNames.Clear();
        foreach (XmlNode node in root.SelectNodes("Module"))
            moduleNames.Add(node.InnerText);
    }

    static string getText(XmlElement root, string name)
    {
        XmlNode node = root.SelectSingleNode(name);
        return node == null ? null : node.InnerText;
    }

    public static string getCartridge1Name()
    {
        return cartridge1Name;
    }

    public static string getCartridge2Name()
    {
        return cartridge2Name;
    }

    public static string getModuleName(int i)
    {
        return moduleNames[i];
    }

    /// <summary>
    /// Deletes the configuration file the simulator was started with.
    /// </summary>
    public static void deleteXml()
    {
        File.Delete(xmlFile);
    }
}
