/*
 * Shows a data grid of I/O objects whose help section follows the tree node type set as its data
 * context. The constructor hands column index 3 to GridColumnResizeHelper and limits when cells
 * enter edit mode. Each later data context change maps the analog and digital input and output
 * scanning nodes to their own help section ids and any other node type to a general one.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.Collections.Generic;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.IOObjects
{
    /// <summary>
    /// Interactions Logic for IoObjectView
    /// </summary>
    public partial class IoObjectsView :
        DragableFromWorkspaceView
    {
        /// <summary>
        /// Initializes a new instance of the IoObjectsView class
        /// </summary>
        public IoObjectsView()
        {
            InitializeComponent();

            var resizeHelper = new GridColumnResizeHelper();

            resizeHelper.AjustColumnsSize(dataGrid, new List<int>{3});
            
            // A cell enters edit mode only through the begin-edit command or a click on the cell
            // that is already current, so the first click on another cell only makes it current.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // A null data context leaves the previous section id in place.
            if (args.NewValue != null)
            {                
                // The data context is unboxed straight to ProgramTreeItemType, so it must hold
                // that enum rather than a view model.
                switch ((ProgramTreeItemType)args.NewValue)
                {
                    case ProgramTreeItemType.IoScanningAnalogInputNode:
                        HelpProperty.SetSectionId(this, "ProgramAnalogInput");
                        break;
                    case ProgramTreeItemType.IoScanningAnalogOutputNode:
                        HelpProperty.SetSectionId(this, "ProgramAnalogOutput");
                        break;
                    case ProgramTreeItemType.IoScanningDigitalInputNode:
                        HelpProperty.SetSectionId(this, "ProgramDigitalInput");
                        break;
                    case ProgramTreeItemType.IoScanningDigitalOutputNode:
                        HelpProperty.SetSectionId(this, "ProgramDigitalOutput");
                        break;
                    // Every node type not listed above shares the general ProgramIoObjects help
                    // section.
                    default:
                        HelpProperty.SetSectionId(this, "ProgramIoObjects");
                        break;
                }
            }
        }
    }
}
