/*
 * Code-behind for the display editor control. It owns a DisplayEditorPresenter whose lifetime
 * follows the current project's DisplayConfiguration, and it wires several WPF bindings to project
 * state. The constructor creates the presenter only if a display configuration already exists,
 * subscribes to CurrentProject.PropertyChanged, and binds the enabled state and visibility of
 * named elements to the serial line's ModemReference and the project's ManagementLevel.
 * CurrentProject_PropertyChanged later creates, refreshes or disposes the presenter as the
 * configuration appears, changes or goes away. The remaining members serve the presenter through
 * IDisplayEditorView: file dialogs for page export and import, message display, and navigation to
 * the serial line configuration window.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Win32;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;

    using Cursor = System.Windows.Input.Cursor;
    using Cursors = System.Windows.Input.Cursors;

    /// <summary>
    /// Interaction logic for ModuleDisplay.xaml
    /// </summary>
    public partial class ModuleDisplay : UserControl, IDisplayEditorView
    {
        #region Fields (2) 

        /// <summary>
        /// Null whenever the project has no DisplayConfiguration. Members that read it,
        /// GetExportDisplayPageFullName and CurrentDisplayViewType, assume it is set.
        /// </summary>
        private DisplayEditorPresenter _presenter;
        /// <summary>
        /// Taken from ConnectionPresenter.Instance at the end of the constructor and used only by
        /// DisplayHyperlink_Click.
        /// </summary>
        private MainController _maincontroller;
        #endregion Fields 

        #region Constructors/Destructors (1) 

        /// <summary>
        /// Initializes a new instance of the ModuleDisplay class.
        /// </summary>
        public ModuleDisplay()
        {
            this.InitializeComponent();
            // Focusable lets the Focus() calls after each dialog return keyboard focus to this
            // control.
            this.Focusable = true;

            // The subscription is made before the presenter check, so a DisplayConfiguration
            // assigned later still creates the presenter through CurrentProject_PropertyChanged.
            SoMachineBasicContext.Instance.CurrentProject.PropertyChanged += this.CurrentProject_PropertyChanged;

            // When no configuration exists yet, DataContext is left unset and _presenter stays
            // null until the handler runs.
            if (SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration != null)
            {
                this._presenter = new DisplayEditorPresenter {
                AttachedView = this
                };
                this.DataContext = this._presenter;
            }

            {
                // Source is the SerialLineConfiguration object present at construction, so these
                // bindings follow ModemReference changes on that object only.
                var bindingHMI = new Binding {
                Source = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration,
                Path = new PropertyPath("ModemReference"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            //Binding used for putting transparency
            {
                // The multibinding wraps the single ModemReference binding so that
                // ModemNameOrIsConnectedToBoolConverter decides whether mg is enabled.
                var multibindingHMI = new MultiBinding {
                Bindings = { bindingHMI }, 
                Converter = new ModemNameOrIsConnectedToBoolConverter(), 
                NotifyOnSourceUpdated = true
            };
            this.mg.SetBinding(UIElement.IsEnabledProperty, multibindingHMI);

            //Binding used for hide unable part
            {
                var bindingHMIUnable = new Binding {
                Source = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration,
                Path = new PropertyPath("ModemReference"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, 
                Converter = new ModemNameToHiddenVisibilityConverter(), 
                Mode = BindingMode.TwoWay
            };

            this.b_Unable.SetBinding(UIElement.VisibilityProperty, bindingHMIUnable);

            //Binding used for hide SL1 Config link
            {
                // The SL1 link's visibility and the missing-title text both come from the
                // project's ManagementLevel, with ManagementLevel.Extensions passed to the
                // converters as the minimum level.
                var bindingSL1Link = new Binding {
                Source = SoMachineBasicContext.Instance.CurrentProject,
                Path = new PropertyPath("ManagementLevel"), 
                Converter = new MinimumManagementLevelToVisibilityConverter(), 
                ConverterParameter = ManagementLevel.Extensions, 
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.sp_SL1ConfigLink.SetBinding(UIElement.VisibilityProperty, bindingSL1Link);
            //Binding used for the missing title text
            {
                var bindingPushUserInterface = new Binding {
                Source = SoMachineBasicContext.Instance.CurrentProject,
                Path = new PropertyPath("ManagementLevel"),
                Converter = new MinimumManagementLevelToTextConverter(),
                ConverterParameter = ManagementLevel.Extensions, 
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.tb_TMH2GDBmissingTitle.SetBinding(TextBlock.TextProperty, bindingPushUserInterface);

            this._maincontroller = ConnectionPresenter.Instance.MainController;
            }
            }
            }
            }
            }
        }
        #endregion Constructors/Destructors 

        #region Methods (4) 

        // Private Methods (2) 

        /// <summary>
        /// Handles the current project property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void CurrentProject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of DisplayConfiguration is handled; changes to other project
            // properties are ignored.
            if (e.PropertyName == "DisplayConfiguration")
            {
                // The wait cursor stays on for the whole handler and is cleared at the end by
                // assigning null.
                SECursor.OverrideCursor = Cursors.Wait;

                // load the document
                if (SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration != null)
                {
                    // if the presenter is null then create it
                    if (this._presenter == null)
                    {
                        // A presenter is created here only when none exists, and
                        // AlmostOnCurrentProjectChanged is called on it only when the application
                        // context reports CanEditProgram.
                        this._presenter = new DisplayEditorPresenter { AttachedView = this };
                        if (ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext.CanEditProgram)
                        {
                            this._presenter.AlmostOnCurrentProjectChanged(SoMachineBasicContext.Instance.CurrentProject, null);
                        }
                       
                        // The dispose branch below sets _presenter to null without touching
                        // DataContext, so DataContext can still hold an earlier presenter. It is
                        // cleared first and then set to the new one.
                        this.DataContext = null;
                        this.DataContext = this._presenter;
                    }
                    else
                    {
                        // An existing presenter is kept, and the new configuration is passed in
                        // through DisplayEditorPresenter.GeneralParameters instead of building a
                        // new presenter.
                        DisplayEditorPresenter.GeneralParameters.SetModel(SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration);
                    }
                }

                // dispose of the presenter
                if (SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration == null)
                {
                    // The presenter is disposed and dropped when the configuration is removed, so
                    // the next non-null configuration takes the creation path above.
                    if ( this._presenter != null)
                    {
                        this._presenter.Dispose();
                    }

                    this._presenter = null;
                }

                SECursor.OverrideCursor = null;
            }
        }
        private void DisplayHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Relies on _maincontroller and its AttachedView, both obtained in the constructor.
            this._maincontroller.AttachedView.NavigateToConfigSerialLineWindow(); 
        }
        /// <summary>
        /// Exports the file name.
        /// </summary>
        /// <returns>
        /// The export display page full name.
        /// </returns>
        public string GetExportDisplayPageFullName()
        {
            // Requires a non-null _presenter with a SelectedPage, whose PageName becomes the
            // suggested file name. The filter pairs the localized description with the *.xml
            // pattern.
            var sfd = new SaveFileDialog
            {
                CheckFileExists = false, 
                CheckPathExists = true, 
                FileName = this._presenter.SelectedPage.PageName, 
                Filter = LocalizationResources.FilterDisplayPage + "|*.xml"
            };
            
            // ShowDialog returns null or false when the dialog is closed without confirming.
            bool? result = sfd.ShowDialog();

            // focus back on the current page
            this.Focus();

            // A path is returned only when the dialog was confirmed with a non-empty name whose
            // FileInfo has a parent directory. Every other outcome falls through to null, which
            // callers must treat as a cancel.
            if (result != null && (result.Value && !string.IsNullOrEmpty(sfd.FileName)))
            {
                var projectFileInfo = new FileInfo(sfd.FileName);
                if (projectFileInfo != null && projectFileInfo.Directory != null)
                {
                    return sfd.FileName;
                }
            }

            return null;
        }

        /// <summary>
        /// Imports the file name.
        /// </summary>
        /// <returns>
        /// The import display page full name.
        /// </returns>
        public string GetImportDisplayPageFullName()
        {
            // CheckFileExists limits the result to an existing file, and with Multiselect off
            // FileName holds that single path.
            var ofd = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = false,
                Filter = LocalizationResources.FilterDisplayPage + "|*.xml"
            };

            bool? result = ofd.ShowDialog();

            // focus back on the current page
            this.Focus();

            // Null signals a cancelled or closed dialog, as in the export method.
            if ((result == null) || (!result.Value))
            {
                return null;
            }
            else
            {
                return ofd.FileName;
            }
        }
        #endregion Methods 

        #region Properties (1) 

        /// <summary>
        /// Gets CurrentDisplayViewType.
        /// </summary>
        public DisplayViewType CurrentDisplayViewType
        {
            get
            {
                // Valid only while a presenter exists, which is while the project has a
                // DisplayConfiguration.
                return this._presenter.CurrentDisplayViewType;
            }
        }
        #endregion Properties

        #region IDisplayEditorView Members

        /// <summary>
        /// Displays the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        public void Display(string message, string title, InformationLevel level)
        {
            // Focus is returned to this control after the message box closes, as in the file
            // dialog methods.
            DialogBoxHelper.Display(message, title, level);
            this.Focus();
        }
        #endregion
    }
}
