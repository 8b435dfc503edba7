using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    /// <summary>
    /// One IL instruction line of a rung.
    /// </summary>
    public class InstructionLineEntity : EntityId, INotifyPropertyChanged
    {
        private string _instructionLine;

        public event PropertyChangedEventHandler PropertyChanged;

        public string InstructionLine
        {
            get { return _instructionLine; }
            set
            {
                if (_instructionLine != value)
                {
                    _instructionLine = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("InstructionLine"));
                    }
                }
            }
        }
    }
}
