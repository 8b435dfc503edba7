using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The configuration errors of the PLC, as the error view shows them: a title while there are
    /// errors, and one error message a line. They follow the configuration checks.
    /// </summary>
    public class ErrorsController : ModuleEditorController, IReleaseEvent
    {
        public ErrorsController(PlcViewModel plcViewModel)
        {
            PlcViewModel = plcViewModel;
            PlcViewModel.PropertyChanged += OnPlcViewModelPropertyChanged;
        }

        public PlcViewModel PlcViewModel { get; private set; }

        /// <summary>
        /// The heading shown above the errors.
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// The errors, each an error-level message.
        /// </summary>
        public IEnumerable<ReportMessage> ErrorDisplay
        {
            get { return PlcViewModel.Errors.Select(e => new ReportMessage(DeviceMessageLevel.Error, e)).ToList(); }
        }

        /// <summary>
        /// The title shows while there are errors.
        /// </summary>
        public bool IsTitlePresent
        {
            get { return PlcViewModel.HasErrors; }
        }

        public void UnsubscribeEvent()
        {
            PlcViewModel.PropertyChanged -= OnPlcViewModelPropertyChanged;
        }

        private void OnPlcViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasErrors")
            {
                RaisePropertyChanged("ErrorDisplay");
                RaisePropertyChanged("IsTitlePresent");
            }
        }
    }
}
