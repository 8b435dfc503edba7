namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// A controller reached through a modem on a serial line, with its line settings.
    /// </summary>
    public class ModemCpuViewModel : ConnectedCpuViewModel
    {
        public ModemCpuViewModel()
        {
            BaudRate = 19200;
        }

        public string PhoneNumber { get; set; }

        public int BaudRate { get; set; }

        public string InitializationString { get; set; }
    }
}
