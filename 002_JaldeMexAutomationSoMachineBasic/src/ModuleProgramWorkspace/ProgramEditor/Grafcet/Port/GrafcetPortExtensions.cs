using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    /// <summary>
    /// Port lookup of the nodes with several ports on one side: one port per linked element.
    /// </summary>
    public static class GrafcetPortExtensions
    {
        /// <summary>
        /// The output port kept for <paramref name="source"/>, created if missing, set to <paramref name="column"/>.
        /// </summary>
        public static GrafcetPortViewModel CreateOrUpdatePortColumn(this IGrafcetMultipleOutputPort node, GrafcetNodeViewModel source, int column)
        {
            return CreateOrUpdate((GrafcetNodeViewModel)node, node.GrafcetOutputPortViewModel, source, column);
        }

        /// <summary>
        /// The input port kept for <paramref name="source"/>, created if missing, set to <paramref name="column"/>.
        /// </summary>
        public static GrafcetPortViewModel CreateOrUpdatePortColumn(this IGrafcetMultipleInputPort node, GrafcetNodeViewModel source, int column)
        {
            return CreateOrUpdate((GrafcetNodeViewModel)node, node.GrafcetInputPortViewModel, source, column);
        }

        private static GrafcetPortViewModel CreateOrUpdate(GrafcetNodeViewModel node, ObservableCollection<GrafcetPortViewModel> ports, GrafcetNodeViewModel source, int column)
        {
            GrafcetPortViewModel port = ports.FirstOrDefault(p => p.ParentElement == source);
            if (port == null)
            {
                port = new GrafcetPortViewModel(node, column, source);
                ports.Add(port);
            }
            port.Column = column;
            return port;
        }
    }
}
