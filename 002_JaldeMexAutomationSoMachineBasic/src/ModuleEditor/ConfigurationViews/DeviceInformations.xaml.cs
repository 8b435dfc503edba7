using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using System.Diagnostics.CodeAnalysis;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for DeviceInformations.xaml
    /// </summary>
    public partial class DeviceInformations : UserControl
    {
        private ModuleEditorPresenter _moduleEditorPresenter;

        public DeviceInformations()
        {
            InitializeComponent();

            // Inherit the section id from the module that contains this uc
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Detach from the old presenter before taking the new one, so a replaced presenter no
            // longer updates this view's help section.
            if (_moduleEditorPresenter != null)
            {
                // unregister ourselves from ModuleEditorPresenter property events
                _moduleEditorPresenter.PropertyChanged -= OnModuleEditorPresenterPropertyChanged;
            }
            // A context that is not a ModuleEditorPresenter gives null and takes the default
            // branch below.
            _moduleEditorPresenter = args.NewValue as ModuleEditorPresenter;

            if (_moduleEditorPresenter != null)
            {
                // listen property changed from ModuleEditorPresenter
                _moduleEditorPresenter.PropertyChanged += OnModuleEditorPresenterPropertyChanged;

                // Get the sectionId from the device
                HelpProperty.SetSectionId(this, GetSectionId());
            }
            else
            {
                HelpProperty.SetSectionId(this, "DeviceInformations");
            }
        }

        /// <summary>
        /// Any property change on the presenter, whatever its name, recomputes the section id.
        /// </summary>
        private void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // update the sectionId that the ModuleEditorPresenter sectionId has changed
            HelpProperty.SetSectionId(this, GetSectionId());
        }

        /// <summary>
        /// Get the sectionId based on the module reference
        /// </summary>
        private string GetSectionId()
        {
            // Get the sectionId based on the module reference
            if (_moduleEditorPresenter != null && _moduleEditorPresenter.PresenterConfiguration != null)
            {
                // PresenterConfiguration is assumed to be a DeviceController; any other type
                // throws an invalid cast here.
                var deviceInformationsViewModel = ((DeviceController)_moduleEditorPresenter.PresenterConfiguration).DeviceInformationsViewModel;
                if (deviceInformationsViewModel != null 
                    && deviceInformationsViewModel.HardwareDeviceViewModel != null 
                    && deviceInformationsViewModel.HardwareDeviceViewModel.DeviceObject != null)
                {
                    return deviceInformationsViewModel.HardwareDeviceViewModel.DeviceObject.Reference;
                }
            }

            // Used whenever the presenter, configuration, view model or device object is missing.
            return "DeviceInformations";
        }
    }
}
