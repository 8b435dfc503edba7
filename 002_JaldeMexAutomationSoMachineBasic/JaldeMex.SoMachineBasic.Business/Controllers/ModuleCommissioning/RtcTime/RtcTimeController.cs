using System;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime
{
    /// <summary>
    /// The real-time clock of the connected controller: read it, and set it to the PC time or to
    /// a date and time typed by the user.
    /// </summary>
    public class RtcTimeController : BaseController<IRtcTimeView>
    {
        private readonly ConnectionPollingService _service;
        private bool _isManual;
        private DateTime _manualTime = DateTime.Now;
        private DateTime? _plcTime;

        public RtcTimeController()
            : this(ConnectionPollingService.Instance, SoMachineBasicContext.Instance)
        {
        }

        public RtcTimeController(ConnectionPollingService service, ISoMachineBasicContext context)
            : base(context)
        {
            _service = service;
        }

        /// <summary>
        /// True to write ManualTime, false to write the PC time.
        /// </summary>
        public bool IsManual
        {
            get { return _isManual; }
            set
            {
                _isManual = value;
                RaisePropertyChanged("IsManual");
            }
        }

        public DateTime ManualTime
        {
            get { return _manualTime; }
            set
            {
                _manualTime = value;
                RaisePropertyChanged("ManualTime");
            }
        }

        /// <summary>
        /// The controller time last read, or null when it could not be read.
        /// </summary>
        public DateTime? PlcTime
        {
            get { return _plcTime; }
            private set
            {
                _plcTime = value;
                RaisePropertyChanged("PlcTime");
            }
        }

        public DateTime CurrentPcTime
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Reads the controller clock; refused (null) when not connected or without a clock.
        /// </summary>
        public DateTime? ReadPlcTime()
        {
            try
            {
                PlcTime = _service.ReadClock();
            }
            catch (InvalidOperationException)
            {
                PlcTime = null;
            }

            return PlcTime;
        }

        public bool ApplyCommandCanExecute()
        {
            return ApplicationContext.IsConnected && _service.IsConnected && !ApplicationContext.OperationInProgress;
        }

        public void ApplyCommandExecute()
        {
            if (!ApplyCommandCanExecute())
            {
                return;
            }

            try
            {
                _service.WriteClock(IsManual ? ManualTime : DateTime.Now);
                ReadPlcTime();
            }
            catch (InvalidOperationException e)
            {
                if (AttachedView != null)
                {
                    AttachedView.Display(e.Message, "RTC", InformationLevel.Error);
                }
            }
        }
    }
}
