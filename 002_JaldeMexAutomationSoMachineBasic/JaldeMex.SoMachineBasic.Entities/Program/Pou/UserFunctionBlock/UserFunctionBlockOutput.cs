/*
 * Holds one user function block output for data binding: setting Name or Comment notifies
 * listeners on every assignment, even with an unchanged value, while MainCompiledIoName notifies
 * no one.
 */
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// An output of a user function block, with the name of the compiled object that holds it.
    /// </summary>
    public class UserFunctionBlockOutput : INotifyPropertyChanged
    {
        private string _name;
        private string _comment;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; OnPropertyChanged("Comment"); }
        }

        public string MainCompiledIoName { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            // Reading the event into a local first means a handler removed between the null check
            // and the call can't cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
