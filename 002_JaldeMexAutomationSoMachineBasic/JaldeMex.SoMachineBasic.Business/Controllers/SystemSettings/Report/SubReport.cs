using System;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Report
{
    /// <summary>
    /// A part of the project report the user can configure: either a selection of the data it
    /// prints, or a single yes/no parameter.
    /// </summary>
    public class SubReport
    {
        public SubReport()
        {
            Guid = Guid.NewGuid();
            IsActivated = true;
        }

        /// <summary>
        /// True when the part is printed in the report.
        /// </summary>
        public bool IsActivated { get; set; }

        public Guid Guid { get; set; }

        /// <summary>
        /// Resource key of the localized title; the default title is used when it has none.
        /// </summary>
        public string KeyName { get; set; }

        public string DefaultTitle { get; set; }

        /// <summary>
        /// Names of the data printed by this part; null when the part is a yes/no parameter.
        /// </summary>
        public ObservableCollection<string> DataSelection { get; set; }

        /// <summary>
        /// Value of the yes/no parameter; null when the part is a data selection.
        /// </summary>
        public bool? ParameterBool { get; set; }
    }
}
