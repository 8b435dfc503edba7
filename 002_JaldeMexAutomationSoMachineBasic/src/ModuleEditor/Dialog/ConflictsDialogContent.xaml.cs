using System.Collections.Generic;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Dialog
{
    /// <summary>
    /// Lists the conflicts the user is asked to accept.
    /// </summary>
    public partial class ConflictsDialogContent : UserControl
    {
        public ConflictsDialogContent(List<string> conflictList)
        {
            InitializeComponent();
            ItemsList.ItemsSource = conflictList;
        }
    }
}
