using System.Collections.Generic;
using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject
{
    /// <summary>
    /// A display page as written to an exported page file.
    /// </summary>
    [DataContract]
    public class ExportPage
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Template { get; set; }

        [DataMember]
        public List<KP_Element> Elements { get; set; }
    }
}
