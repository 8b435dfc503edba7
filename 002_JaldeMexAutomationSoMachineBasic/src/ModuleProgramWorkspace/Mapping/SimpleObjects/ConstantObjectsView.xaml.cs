/*
 * Code-behind for the constant-object grid. It follows the grid's DataContext, expected to be a
 * ProgramWorkspacePresenter, and listens to that presenter's MemoryObjectRepresentation. A change
 * of MemoryType re-chooses the visible value columns and refits the last visible one. An edit of
 * the StringValue cell is applied through the presenter as soon as it ends. A button opens a modal
 * string assistant, sometimes after a Yes/No warning. Text boxes select their text on load and on
 * double-click.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using UserNotification = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    /// <summary>
    /// Interaction logic for ConstantObjectsView.xaml
    /// </summary>
    public partial class ConstantObjectsView : UserControl
    {
        private readonly GridColumnResizeHelper _gridColumnResizer;

        public ConstantObjectsView()
        {
            this.InitializeComponent();

            _gridColumnResizer = new GridColumnResizeHelper();
            // Column index 5 goes to the resize helper at construction; later refits in
            // UpdateVisibleColumns use whichever column is last visible.
            _gridColumnResizer.AjustColumnsSize(dataGrid, new System.Collections.Generic.List<int> { 5 });

            // The handler listens on the grid's DataContext rather than the control's, so column
            // visibility follows the presenter the grid itself is bound to.
            this.dataGrid.DataContextChanged += new DependencyPropertyChangedEventHandler(this.OnDataContextChanged);
            
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;

        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old presenter's representation to the
        /// new one, so a replaced presenter stops driving this grid. It applies the new MemoryType
        /// at once, because no change event will fire for the value already set.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ProgramWorkspacePresenter oldPresenter = args.OldValue as ProgramWorkspacePresenter;
            ProgramWorkspacePresenter newPresenter = args.NewValue as ProgramWorkspacePresenter;

            if (oldPresenter != null)
            {
                oldPresenter.MemoryObjectRepresentation.PropertyChanged -= this.OnMemoryObjectRepresentationPropertyChanged;
            }

            if (newPresenter != null)
            {
                newPresenter.MemoryObjectRepresentation.PropertyChanged += this.OnMemoryObjectRepresentationPropertyChanged;
                UpdateVisibleColumns(newPresenter.MemoryObjectRepresentation.MemoryType);
            }
        }

        private void OnMemoryObjectRepresentationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MemoryObjectRepresentation objRepresentation = sender as MemoryObjectRepresentation;
            if (objRepresentation != null && e.PropertyName.Equals("MemoryType"))
            {
                UpdateVisibleColumns(objRepresentation.MemoryType);
            }
        }

        /// <summary>
        /// Real shows every listed column except FloatValue, Input shows only DecimalValue and
        /// HexaValue, and Float shows only FloatValue. Any other memory type leaves visibility as
        /// it was.
        /// </summary>
        private void UpdateVisibleColumns(MemoryTypeEnum memoryTypeEnum)
        {
            switch (memoryTypeEnum)
            {
                case MemoryTypeEnum.Real:
                    dataGrid.Columns["DecimalValue"].Visible = true;
                    dataGrid.Columns["BinaryValue"].Visible = true;
                    dataGrid.Columns["HexaValue"].Visible = true;
                    dataGrid.Columns["AsciiValue"].Visible = true;
                    dataGrid.Columns["FloatValue"].Visible = false;
                    dataGrid.Columns["BaseObject"].Visible = true;
                    break;
                case MemoryTypeEnum.Input:
                    dataGrid.Columns["DecimalValue"].Visible = true;
                    dataGrid.Columns["BinaryValue"].Visible = false;
                    dataGrid.Columns["HexaValue"].Visible = true;
                    dataGrid.Columns["AsciiValue"].Visible = false;
                    dataGrid.Columns["FloatValue"].Visible = false;
                    dataGrid.Columns["BaseObject"].Visible = false;
                    break;
                case MemoryTypeEnum.Float:
                    dataGrid.Columns["DecimalValue"].Visible = false;
                    dataGrid.Columns["BinaryValue"].Visible = false;
                    dataGrid.Columns["HexaValue"].Visible = false;
                    dataGrid.Columns["AsciiValue"].Visible = false;
                    dataGrid.Columns["FloatValue"].Visible = true;
                    dataGrid.Columns["BaseObject"].Visible = false;
                    break;
            }

			// The last visible column in collection order is passed to AutoFit by its Index, and
			// it may be a column this switch does not touch.
			int maxDisplayColumnIndex = dataGrid.Columns.Where(e => e.Visible).Last().Index;

			GridColumnResizeHelper.AutoFit(dataGrid, new System.Collections.Generic.List<int> { maxDisplayColumnIndex });
        }

        /// <summary>
        /// Applies memory edits right after a StringValue cell leaves edit mode, and only when the
        /// presenter's can-execute check passes. Edits in other cells, or from sources other than a
        /// DataCell, do nothing here.
        /// </summary>
        private void DataGridOnEditEnded(object sender, RoutedEventArgs e)
        {
            ProgramWorkspacePresenter presenter = dataGrid.DataContext as ProgramWorkspacePresenter;
            if (presenter != null && e.OriginalSource is DataCell)
            {
                DataCell dataCell = (DataCell)e.OriginalSource;
                if (dataCell.FieldName == "StringValue")
                {
                    if (presenter.ApplyMemoryEditionCommandCanExecute())
                    {
                        presenter.ApplyMemoryEditionCommandExecute();
                    }
                }
            }

        }

        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextBox senderTextBox = sender as TextBox;

            if (senderTextBox != null)
            {
                int storedIndex = senderTextBox.CaretIndex;

                //Contains a _, so the csgridcontrol select an entire word (in case of a string)
                if (senderTextBox.Text.Contains("_"))
                {
                    string[] tableString = senderTextBox.Text.Split('_'); // We have cut the string to find out a table

                    if (tableString.Length > 2)//The string is decoded into Hexa and so we have a table
                    {
                        foreach (string oneHexa in tableString)
                        {
                            // Integer division rounds down: a 7-character line gives a 3-character
                            // selection.
                            senderTextBox.Select(0, senderTextBox.GetLineLength(0) / 2);
                        }
                    }
                    else
                    {
                        if (tableString.Length == 2)
                        {
                            senderTextBox.SelectAll();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When configuration can be edited and the selected object is not a default one, the user
        /// must answer Yes to a warning first. Otherwise the assistant opens without asking.
        /// </summary>
        private void OnAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            ProgramWorkspacePresenter presenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
            if (presenter != null
                && presenter.SelectedDataObjectVm != null)
            {
                bool confirmResult = true;
                if (presenter.ApplicationContext.CanEditConfiguration && !presenter.SelectedDataObjectVm.BaseObject.IsObjectByDefault())
                {
                    confirmResult = (presenter.AttachedView.Ask("lblStringHelperReplaceUsed", "lblConfirmation", UserNotification.InformationLevel.Warning, UserNotification.QuestionResponses.YesNo) == UserNotification.QuestionResponses.Yes);
                }
                if (confirmResult)
                {
                    PopupWindows popupWindow = new PopupWindows
                                                   {
                                                       Owner = Application.Current.MainWindow,
                                                       WindowStyle = WindowStyle.None,
                                                       Height = 300,
                                                       Width = 500,
                                                       ResizeMode = ResizeMode.NoResize,
                                                       WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                                       Title = LocalizationResources.titleStringHelper
                                                   };

                    HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindow);

                    // The assistant view model's start index is set to the selected object's Index
                    // before ShowDialog blocks until the popup closes.
                    popupWindow.PopupContent = new ConstantStringAssistant(popupWindow) { DataContext = presenter.ConstantStringAssistantViewModel };
                    presenter.ConstantStringAssistantViewModel.SetStartIndex(presenter.SelectedDataObjectVm.BaseObject.Index);

                    popupWindow.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Selects all text as soon as the box loads, so typing replaces the old value.
        /// </summary>
        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox senderTextBox = sender as TextBox;
            if (senderTextBox != null)
            {
                senderTextBox.SelectAll();
            }
        }

        protected virtual void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            this.dataGrid.EndEdit();
        }

        protected virtual void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            this.dataGrid.EndEdit();
        }
    }
}
