using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    /// <summary>
    /// A return value, parameter or local variable of a user function: the address its rungs use
    /// (DisplayedAddress, such as %PARAM0), its compiled type (INT, DINT, REAL) and the memory
    /// object the compiler gives it (CompiledAddress).
    /// </summary>
    public class UserFunctionObject : INotifyPropertyChanged
    {
        private UserFunctionObjectType _type;
        private string _compiledType;
        private string _displayedAddress;
        private string _comment;

        public event PropertyChangedEventHandler PropertyChanged;

        public UserFunctionObjectType Type
        {
            get { return _type; }
            set { _type = value; OnPropertyChanged("Type"); }
        }

        public string CompiledType
        {
            get { return _compiledType; }
            set { _compiledType = value; OnPropertyChanged("CompiledType"); }
        }

        public string DisplayedAddress
        {
            get { return _displayedAddress; }
            set { _displayedAddress = value; OnPropertyChanged("DisplayedAddress"); }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; OnPropertyChanged("Comment"); }
        }

        public string CompiledAddress { get; set; }

        public UserFunctionObject Clone()
        {
            return (UserFunctionObject)MemberwiseClone();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
