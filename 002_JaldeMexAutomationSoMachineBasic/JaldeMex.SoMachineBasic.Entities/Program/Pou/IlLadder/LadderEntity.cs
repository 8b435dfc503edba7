using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    /// <summary>
    /// One graphic element of a Ladder rung.
    /// </summary>
    public class LadderEntity : EntityId, INotifyPropertyChanged
    {
        private ProgramElementTypes _elementType;

        public event PropertyChangedEventHandler PropertyChanged;

        public ProgramElementTypes ElementType
        {
            get { return _elementType; }
            set
            {
                if (_elementType != value)
                {
                    _elementType = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("ElementType"));
                    }
                }
            }
        }
    }
}
