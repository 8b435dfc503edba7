using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// How the controller behaves when it stops: network output objects keep their last value
    /// (MaintainOnFallback) or take their fallback value.
    /// </summary>
    public class CpuBehaviorConfiguration : INotifyPropertyChanged
    {
        private bool _maintainOnFallback;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool MaintainOnFallback
        {
            get { return _maintainOnFallback; }
            set
            {
                if (_maintainOnFallback != value)
                {
                    _maintainOnFallback = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("MaintainOnFallback"));
                    }
                }
            }
        }
    }
}
