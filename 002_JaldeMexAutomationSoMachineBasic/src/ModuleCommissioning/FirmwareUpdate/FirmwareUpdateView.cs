/*
 * WPF control that, once loaded, hands itself to the FirmwareUpdatePresenter found in its
 * DataContext, then serves that presenter's requests for a file path, message boxes, questions and
 * report lists.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.FirmwareUpdate
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using Helpers;
	using Microsoft.Win32;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;

	public partial class FirmwareUpdateView : UserControl, IFirmwareUpdateView
	{
		public FirmwareUpdateView()
		{
			this.InitializeComponent();
			// DataContext is read on Loaded rather than here, since it may not be set yet during
			// construction.
			this.Loaded += new System.Windows.RoutedEventHandler(this.FirmwareUpdateViewLoaded);
		}

		private void FirmwareUpdateViewLoaded(object sender, RoutedEventArgs e)
		{
			var presenter = this.DataContext as FirmwareUpdatePresenter;
			// Any other DataContext, or none, leaves the presenter without this view.
			if (presenter != null)
			{
				presenter.OnViewLoaded(this);
			}
		}

		public string GetPathFileToOpen()
		{
			// The named file need not exist yet; only its folder must.
			var openFileDialog = new OpenFileDialog { CheckFileExists = false, CheckPathExists = true };
			bool? result = openFileDialog.ShowDialog();

			Focus();

			// Cancel gives false or null, and both return null.
			if (result.HasValue && result.Value)
			{
				// Open document 
				return openFileDialog.FileName;
			}

			return null;
		}

		public void Display(string message, string title, InformationLevel level)
		{
			DialogBoxHelper.Display(message, title, level);
		}

		public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
		{
			// The level is not passed on; this control owns the question box.
			return DialogBoxHelper.Ask(message, title, possibleResponses, this);
		}

		public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
		{
			ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
		}
	}
}
