/*
 * Shows the pulse train output mapping grid and keeps its columns in step with the pulse generator
 * type chosen on the program workspace presenter. When the grid's DataContext changes, the handler
 * moves the PropertyChanged subscription from the old presenter to the new one and refreshes the
 * columns at once. After that, only changes to SelectedPulseGeneratorType refresh them again.
 * UpdateVisibleColumns turns three type-specific columns on or off and then re-fits the column
 * widths.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.IOObjects
{
    public partial class PulseTrainOutputMappingMask : DragableFromWorkspaceView
    {
        #region Constructors
        public PulseTrainOutputMappingMask()
        {
            InitializeComponent();

            // The handler is hooked to the grid's own DataContextChanged, so it also runs when the
            // grid inherits a new context from its parent.
            this.dataGrid.DataContextChanged += this.OnDataContextChanged;

            // Editing starts only through the begin-edit command or a click on the cell that is
            // already current.
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ProgramWorkspacePresenter oldPresenter = args.OldValue as ProgramWorkspacePresenter;
            ProgramWorkspacePresenter newPresenter = args.NewValue as ProgramWorkspacePresenter;

            // Unhooking the old presenter stops it from calling back into this view, and from
            // refreshing columns for a context the grid no longer shows.
            if (oldPresenter != null)
            {
                oldPresenter.PropertyChanged -= this.OnProgramWorkspacePresenterPropertyChanged;
            }

            if (newPresenter != null)
            {
                newPresenter.PropertyChanged += this.OnProgramWorkspacePresenterPropertyChanged;

                // The columns are set here for the current type, because PropertyChanged only
                // reports later changes.
                this.UpdateVisibleColumns(newPresenter.SelectedPulseGeneratorType);
            }
        }

        private void OnProgramWorkspacePresenterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            ProgramWorkspacePresenter presenter = sender as ProgramWorkspacePresenter;

            // The string must match the name the presenter raises, and any other property change
            // is ignored.
            if (presenter != null && args.PropertyName == "SelectedPulseGeneratorType")
            {
                this.UpdateVisibleColumns(presenter.SelectedPulseGeneratorType);
            }
        }
        #endregion

        #region Methods
        private void UpdateVisibleColumns(PtoTypeEnum selectedPulseGeneratorType)
        {
            // With PWM, SignalFrequency is shown and TimeBase and Preset are hidden. With PTO97 or
            // NTO97 it is the other way round. With any other type, all three are hidden.
            this.dataGrid.Columns["SignalFrequency"].Visible = selectedPulseGeneratorType == PtoTypeEnum.PWM;

            this.dataGrid.Columns["BaseObject.TimeBase"].Visible = selectedPulseGeneratorType == PtoTypeEnum.PTO97 || selectedPulseGeneratorType == PtoTypeEnum.NTO97;

            this.dataGrid.Columns["Preset"].Visible = selectedPulseGeneratorType == PtoTypeEnum.PTO97 || selectedPulseGeneratorType == PtoTypeEnum.NTO97;

            //Resize all the columns based on the last visible column and resize mode of each column
            int lastColumnIndex = this.dataGrid.Columns.Last(e => e.Visible).Index;
            // Only the index of the last visible column is passed, so the widths are fitted around
            // that column.
            GridColumnResizeHelper.AutoFit(this.dataGrid, new System.Collections.Generic.List<int> { lastColumnIndex });
        }
        #endregion
    }
}
