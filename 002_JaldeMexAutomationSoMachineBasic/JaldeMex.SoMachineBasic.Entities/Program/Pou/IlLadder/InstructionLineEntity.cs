/*
 * Holds the text and comment of one IL line and reports each change through PropertyChanged.
 */
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    /// <summary>
    /// One line of an IL rung: the instruction text and its comment.
    /// </summary>
    public class InstructionLineEntity : EntityId, INotifyPropertyChanged
    {
        private string _instructionLine;
        private string _comment;

        public event PropertyChangedEventHandler PropertyChanged;

        public string InstructionLine
        {
            get { return _instructionLine; }
            // Raises PropertyChanged on every assignment, even of an equal value; Comment behaves
            // the same way.
            set { _instructionLine = value; OnPropertyChanged("InstructionLine"); }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; OnPropertyChanged("Comment"); }
        }

        private void OnPropertyChanged(string name)
        {
            // The handler is copied to a local first, so an unsubscription between the null check
            // and the call cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
