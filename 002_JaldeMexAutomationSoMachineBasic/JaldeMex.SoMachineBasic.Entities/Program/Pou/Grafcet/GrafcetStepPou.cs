using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// The actions of a Grafcet step: rungs of IL or Ladder, run while step %X(StepNumber) is active.
    /// </summary>
    public class GrafcetStepPou : IlLadderPou, INotifyPropertyChanged
    {
        private int _stepNumber;

        public GrafcetStepPou()
            : base(PouType.Step)
        {
            _stepNumber = -1;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The number of the step's %X bit; -1 while none is given.
        /// </summary>
        public int StepNumber
        {
            get { return _stepNumber; }
            set
            {
                if (_stepNumber != value)
                {
                    _stepNumber = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("StepNumber"));
                    }
                }
            }
        }
    }
}
