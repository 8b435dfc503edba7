/*
 * Popup content that lists ReportMessage items and lets the user continue, cancel, close, exit the
 * application or save the messages to a text file. It serves as its own DataContext, so the XAML
 * binds directly to its dependency properties (which actions are allowed, confirmation,
 * remember-choice) and to its commands. Continue sets Response to true and Cancel sets it to false
 * before closing the owning popup. Close and Save leave Response unchanged. RememberChoice follows
 * the check box events. Both are read-only outside the class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Writers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using LocalizationResources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups
{
    public partial class ReportView : UserControl
    {
        private readonly PopupWindows _popup;

        /// <summary>
        /// Of the flag properties, only AllowClose and AllowSave default to true; Messages has no
        /// default and stays null until it is set.
        /// </summary>
        public static readonly DependencyProperty AllowContactRepresentativeNoteProperty = DependencyProperty.Register(
   "AllowContactRepresentativeNote", typeof(bool), typeof(ReportView), new PropertyMetadata(false));

        public static readonly DependencyProperty AllowContinueProperty = DependencyProperty.Register(
            "AllowContinue", typeof(bool), typeof(ReportView), new PropertyMetadata(false));

        public static readonly DependencyProperty AllowExitProperty = DependencyProperty.Register(
        "AllowExit", typeof(bool), typeof(ReportView), new PropertyMetadata(false));

        public static readonly DependencyProperty AllowCloseProperty = DependencyProperty.Register(
            "AllowClose", typeof(bool), typeof(ReportView), new PropertyMetadata(true));

        /// <summary>
        /// AllowSave also serves as SaveCommand's can-execute test.
        /// </summary>
        public static readonly DependencyProperty AllowSaveProperty = DependencyProperty.Register("AllowSave",
            typeof(bool), typeof(ReportView), new PropertyMetadata(true));

        public static readonly DependencyProperty AskConfirmationProperty = DependencyProperty.Register(
            "AskConfirmation", typeof(bool), typeof(ReportView), new PropertyMetadata(false));

        public static readonly DependencyProperty MessagesProperty = DependencyProperty.Register("Messages", typeof(IEnumerable<ReportMessage>), typeof(ReportView));

        public static readonly DependencyProperty AllowRememberChoiceProperty = DependencyProperty.Register("AllowRememberChoice", typeof(bool), typeof(ReportView), new PropertyMetadata(false));

        /// <summary>
        /// Starts false, so closing by any route other than Continue leaves the answer as false.
        /// </summary>
        private bool _response;
        /// <summary>
        /// Changed only by the check box handlers at the end of the class.
        /// </summary>
        private bool _rememberChoice;

        public bool Response
        {
            get { return _response; }
        }

        public bool RememberChoice
        {
            get { return _rememberChoice; }
        }

        public bool AllowContactRepresentativeNote
        {
            get
            {
                return (bool)GetValue(AllowContactRepresentativeNoteProperty);
            }
            set
            {
                SetValue(AllowContactRepresentativeNoteProperty, value);
            }
        }

        public bool AllowContinue
        {
            get { return (bool)GetValue(AllowContinueProperty); }
            set { SetValue(AllowContinueProperty, value); }
        }

        public bool AllowExit
        {
            get { return (bool)GetValue(AllowExitProperty); }
            set { SetValue(AllowExitProperty, value); }
        }

        public bool AllowClose
        {
            get { return (bool)GetValue(AllowCloseProperty); }
            set { SetValue(AllowCloseProperty, value); }
        }

        public bool AllowSave
        {
            get { return (bool)GetValue(AllowSaveProperty); }
            set { SetValue(AllowSaveProperty, value); }
        }

        public bool AskConfirmation
        {
            get { return (bool)GetValue(AskConfirmationProperty); }
            set { SetValue(AskConfirmationProperty, value); }
        }

        public IEnumerable<ReportMessage> Messages
        {
            get { return (IEnumerable<ReportMessage>)GetValue(MessagesProperty); }
            set { SetValue(MessagesProperty, value); }
        }

        public bool AllowRememberChoice
        {
            get { return (bool)GetValue(AllowRememberChoiceProperty); }
            set { SetValue(AllowRememberChoiceProperty, value); }
        }

        public ReportView(PopupWindows popup)
        {
            _popup = popup;
            InitializeComponent();
            // Being its own DataContext lets the XAML bind to these properties and commands
            // without a separate view model.
            DataContext = this;
        }

        #region Command

        #region Continue
        private ICommand _continueCommand;
        public ICommand ContinueCommand
        {
            get
            {
                // Created lazily on first read and then reused; the same pattern holds for every
                // command below.
                return _continueCommand ?? (_continueCommand = new RelayCommand(ContinueCommandExecute, ContinueCommandCanExecute));
            }
        }

        private static bool ContinueCommandCanExecute()
        {
            return true;
        }

        private void ContinueCommandExecute()
        {
            // Response is set before the popup closes, so it already holds true when the popup is
            // gone.
            _response = true;
            if (_popup != null)
                _popup.Close();
        }

        #endregion

        #region ExitCommand

        private ICommand _exitCommand;
        public ICommand ExitCommand
        {
            get
            {
                return _exitCommand ?? (_exitCommand = new RelayCommand(ExitCommandExecute, ExitCommandCanExecute));
            }
        }

        private static bool ExitCommandCanExecute()
        {
            return true;
        }

        private void ExitCommandExecute()
        {
            // Ends the whole process at once with exit code 0, without closing the popup or
            // touching Response.
            Environment.Exit(0);
        }

        #endregion

        #region CloseCommand

        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(CloseCommandExecute, CloseCommandCanExecute));
            }
        }

        private void CloseCommandExecute()
        {
            
            if (_popup != null)
                _popup.Close();
        }

        private static bool CloseCommandCanExecute()
        {
            return true;
        }


        #endregion

        #region Save

        private ICommand _saveCommand;
        public ICommand SaveCommand
        {
            get
            {
                // The can-execute lambda re-reads AllowSave on each query rather than capturing
                // its value once.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, () => AllowSave));
            }
        }

        private void Save()
        {
            // With no messages, no dialog is shown and the popup simply closes.
            if (Messages.Any())
            {
                string filePath = GetPathFileToSave();

                // A cancelled dialog yields null, so nothing is written, but the popup still
                // closes.
                if (!string.IsNullOrEmpty(filePath) && FileHelper.IsValidFilePath(filePath))
                {

                    using (var writerSave = new TxtFileWriter(filePath, System.Text.Encoding.UTF8, true))
                    {
                        foreach (var msg in Messages)
                        {
                            // Each message becomes a localized level label, then " - " and the
                            // text, then a blank line; for example, an Error "Timeout" gives the
                            // Error label followed by " - Timeout". A level outside these four
                            // gets no label but still gets its line.
                            switch (msg.Level)
                            {
                                case DeviceMessageLevel.None:
                                    writerSave.Write(LocalizationResources.None);    
                                    break;
                                case DeviceMessageLevel.Error:
                                    writerSave.Write(LocalizationResources.Error);  
                                    break;
                                case DeviceMessageLevel.Warn:
                                    writerSave.Write(LocalizationResources.Warning); 
                                    break;
                                case DeviceMessageLevel.Info:
                                    writerSave.Write(LocalizationResources.Information);
                                    break;
                            }

                            writerSave.WriteLine(" - " + msg.Message);
                            writerSave.WriteLine();

                        }

                    }
                    // Opens the saved file with the shell's default program after the using block
                    // has disposed the writer.
                    System.Diagnostics.Process.Start(filePath);
                }

            }
            // Save closes the popup in every case, whether or not a file was written.
            CloseCommandExecute();
        }

        private string GetPathFileToSave()
        {
            // CheckFileExists is false so a new file name is accepted, while CheckPathExists
            // requires an existing folder; the filter shows only .txt files.
            SaveFileDialog saveFile = new SaveFileDialog { CheckFileExists = false, CheckPathExists = true, Filter = LocalizationResources.FilterTxtFile + "|*.txt" };
            Nullable<bool> result = saveFile.ShowDialog();
            // Returns keyboard focus to this view after the modal dialog.
            Focus();
            // ShowDialog returns false or null when the dialog is cancelled; only true yields a
            // path.
            if ((result != null) && result.Value)
            {
                return saveFile.FileName;
            }
            return null;
        }
        #endregion

        #region Cancel
        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                // Differs from Close only in explicitly resetting Response to false before
                // closing.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(
                    () =>
                        {
                            _response = false;
                            CloseCommandExecute();
                        }));
            }
        }
        #endregion
        #endregion


        #region Event

        /// <summary>
        /// Check box handlers keep RememberChoice equal to the box's last checked state.
        /// </summary>
        void HandleCheck(object sender, RoutedEventArgs e)
        {
            _rememberChoice = true;
        }

        void HandleUnchecked(object sender, RoutedEventArgs e)
        {
            _rememberChoice = false;
        }
        #endregion
    }
}
