using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto {
    public partial class McMoveAbsolutePtoConfigurationView : FbConfigurationViewBase
    {

        public McMoveAbsolutePtoConfigurationView()
        {
            this.InitializeComponent();
            this.InitializeDataGrid(dataGrid);

            var gridColumnResizeHelper =
                new JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers.GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int>
                   {
                       11
                   });
        }
    }
}
