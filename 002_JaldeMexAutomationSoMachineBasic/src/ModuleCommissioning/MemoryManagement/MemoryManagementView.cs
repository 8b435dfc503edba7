namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.MemoryManagement
{
	using System.Collections.Generic;
	using System.IO;
	using System.Windows;
	using System.Windows.Controls;
	using Helpers;
	using Microsoft.Win32;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
	using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
	using JaldeMex.Automation.SoMachineBasic.UI.Controls;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

	public partial class MemoryManagementView : UserControl, IMemoryManagementView
	{
		/// <summary>
		/// The view used to display the report.
		/// </summary>
		private PopupWindows _report;

		/// <summary>
		/// Set on load and used by ShowReport to read the results, so ShowReport must not run
		/// before the view has loaded with a MemoryManagementPresenter as its DataContext.
		/// </summary>
		MemoryManagementPresenter _presenter;

		public MemoryManagementView()
		{
			this.InitializeComponent();
			this.Loaded += new System.Windows.RoutedEventHandler(this.MemoryManagementViewLoaded);
		}

		private void MemoryManagementViewLoaded(object sender, RoutedEventArgs e)
		{
			_presenter = this.DataContext as MemoryManagementPresenter;
			if (_presenter != null)
			{
				_presenter.OnViewLoaded(this);
			}
		}

		/// <summary>
		/// Starts in the last folder used, if that folder still exists. Returns null when the
		/// dialog is cancelled.
		/// </summary>
		public string GetFolder()
		{
			// Configure folder browser dialog box
			var dialog = new FolderBrowserDialogWrapper();
			dialog.Reset();
			dialog.ShowNewFolderButton = true;

			string path = UserDataHelper.RetrieveLastFolderDialogPath();

			if (Directory.Exists(path))
			{
				dialog.SelectedPath = path;
			}

			// Open folder browser dialog box 
			bool result = dialog.ShowDialog();

			// The selected path is stored even when the dialog is cancelled, so the next dialog
			// starts from whatever path the dialog held when it closed.
			Focus();

			// Store informations
			UserDataHelper.StoreLastFolderDialogPath(dialog.SelectedPath);

			// Process folder browser dialog box results 
			if (!result)
			{
				return null;
			}

			return dialog.SelectedPath;
		}

		/// <summary>
		/// The filter string is passed to the dialog as given, in OpenFileDialog
		/// "description|pattern" form. Returns null on cancel.
		/// </summary>
		public string GetSourceFile(string filter)
		{
			// Configure open file dialog box
			var dialog = new OpenFileDialog
				{
					CheckFileExists = true,
					CheckPathExists = true,
					Multiselect = false,
					Filter = filter
				};

			// Show open file dialog box 
			bool? result = dialog.ShowDialog();

			Focus();

			// Process open file dialog box results 
			if (!(result.HasValue && result.Value))
			{
				// User cancelled dialog 
				return null;
			}

			// Open document 
			return dialog.FileName;
		}

		/// <summary>
		/// Only *.mfw files are offered, under the localized description.
		/// </summary>
		public string GetFirmwareFile()
		{
			// Configure open file dialog box
			var dialog = new OpenFileDialog
			{
				CheckFileExists = true,
				CheckPathExists = true,
				Multiselect = false,
				Filter = LocalizationResources.FilterFirmwareFile + "|*.mfw"
			};

			// Show open file dialog box 
			bool? result = dialog.ShowDialog();

			Focus();

			// Process open file dialog box results 
			if (!(result.HasValue && result.Value))
			{
				// User cancelled dialog 
				return null;
			}

			// Open document 
			return dialog.FileName;
		}

		/// <summary>
		/// Shows the presenter's ResultsReport in a modal window centered on the main window. The
		/// file name is cut to 60 characters in the title, with "..." added when it is longer. Each
		/// call replaces _report, so CloseView only reaches the latest report window.
		/// </summary>
		public void ShowReport(string file = "")
		{
			// Create the window
			_report = new PopupWindows
				          {
					          Owner = Application.Current.MainWindow,
					          WindowStyle = WindowStyle.None,
					          ResizeMode = ResizeMode.NoResize,
					          WindowStartupLocation = WindowStartupLocation.CenterOwner,
					          SizeToContent = SizeToContent.WidthAndHeight,
					          Title = string.Format(LocalizationResources.ReportHeader, JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.StringExt.Truncate(file, 60, "..."))
				          };

			_report.PopupContent = new ReportView(_report) { Messages = _presenter.ResultsReport, AllowSave = false };
			HelpSubscriptionHelper.SubscribeF1ToHelp(_report);

			// ShowDialog blocks until the window closes, so CloseView can only reach it from code
			// running while it is open.
			_report.ShowDialog();
		}

		public void CloseView()
		{
			// CloseView does nothing when no report has been shown or the report is already
			// hidden.
			if (_report != null && _report.IsVisible)
			{
				// Erase inputBindings to stop F1 key for help, and disable this by navigation
				_report.InputBindings.Clear();
				_report.CommandBindings.Clear();

				_report.Close();
			}
		}

		/// <summary>
		/// A password box cannot be bound: what is typed goes to the presenter's passwords, which
		/// the send-password commands send.
		/// </summary>
		private void PasswordBoxPasswordChanged(object sender, RoutedEventArgs e)
		{
			if (_presenter != null)
			{
				_presenter.Password = UserPasswordBox.Password;
				_presenter.DownloadPassword = DownloadPasswordBox.Password;
			}
		}

		public void Display(string message, string title, InformationLevel level)
		{
			DialogBoxHelper.Display(message, title, level);
		}

		public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
		{
			return DialogBoxHelper.Ask(message, title, possibleResponses, this);
		}

		public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
		{
			ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
		}
	}
}
