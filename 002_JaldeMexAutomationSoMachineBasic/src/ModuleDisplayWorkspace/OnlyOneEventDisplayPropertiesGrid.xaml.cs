/*
 * Code-behind for the OnlyOneEvent display properties grid. It selects the first add-event-type
 * entry on construction and keeps a typed reference to the DisplayEditorPresenter whenever that
 * presenter becomes the DataContext.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
	public partial class OnlyOneEventDisplayPropertiesGrid : ICommonView
	{
		private DisplayEditorPresenter _presenter;

		public OnlyOneEventDisplayPropertiesGrid()
		{
			InitializeComponent();
			// The named combo box is checked for null before its first entry is selected.
			if (cb_addEventType != null)
				cb_addEventType.SelectedIndex = 0;
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			// A DataContext of any other type leaves _presenter unchanged, so it keeps pointing at
			// the last presenter seen.
			if (e.Property.Name == "DataContext" && e.NewValue != e.OldValue &&
				e.NewValue is DisplayEditorPresenter)
				_presenter = (DisplayEditorPresenter)e.NewValue;
			// The base call runs for every property change, so normal dependency property handling
			// still happens.
			base.OnPropertyChanged(e);
		}

		public void Display(string message, string title, InformationLevel level)
		{
			throw new NotImplementedException();
		}

		public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
		{
			throw new NotImplementedException();
		}

		public void ShowReportMessages(System.Collections.Generic.IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
		{
			throw new NotImplementedException();
		}
	}
}
