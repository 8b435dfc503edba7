using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCatalog
{
    /// <summary>
    /// Interaction logic for ModuleCatalog.xaml
    /// </summary>
    public partial class ModuleCatalog :
        UserControl
    {
        /// <summary>
        /// The panel declares only an empty named grid, so its content has to be added to
        /// ContainerGrid from elsewhere.
        /// </summary>
        public ModuleCatalog()
        {
            InitializeComponent();
        }
    }
}
