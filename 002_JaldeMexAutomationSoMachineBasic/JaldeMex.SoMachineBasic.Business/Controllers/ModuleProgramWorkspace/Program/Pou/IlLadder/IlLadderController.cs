using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder
{
    /// <summary>
    /// The controller of an IL/Ladder program organization unit.
    /// </summary>
    public class IlLadderController : PouController, INotifyPropertyChanged
    {
        private MessageLevel _pouStatus = MessageLevel.Success;

        public IlLadderController()
        {
            Rungs = new ObservableCollectionEx<RungController>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One controller for each rung of the POU, in order.
        /// </summary>
        public ObservableCollectionEx<RungController> Rungs { get; private set; }

        /// <summary>
        /// The worst level of the messages of the POU's last check.
        /// </summary>
        public MessageLevel PouStatus
        {
            get { return _pouStatus; }
            set
            {
                if (_pouStatus != value)
                {
                    _pouStatus = value;
                    RaisePropertyChanged("PouStatus");
                }
            }
        }

        protected override void OnPouChanged()
        {
            Rungs.Clear();
            var pou = Pou as IlLadderPou;
            if (pou != null)
            {
                foreach (var rung in pou.RungEntities.ToList())
                {
                    Rungs.Add(new RungController(this, rung));
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
