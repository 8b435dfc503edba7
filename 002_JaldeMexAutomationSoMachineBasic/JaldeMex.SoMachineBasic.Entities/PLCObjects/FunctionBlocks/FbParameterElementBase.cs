using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A parameter of a function block with the value last read from or written to the
    /// controller beside its configured value.
    /// </summary>
    public abstract class FbParameterElementBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract string VisibleName { get; }

        /// <summary>The type the compiler gives the parameter (INT, DINT, ...).</summary>
        public abstract string CompiledType { get; }

        /// <summary>The online value; null while none was read or written.</summary>
        public object RuntimeValue { get; private set; }

        /// <summary>The member name the online value is bound by (%TM0.P is bound by "P").</summary>
        public string RuntimeValuePropertyName
        {
            get { return VisibleName; }
        }

        public void SetRuntimeValue(object value)
        {
            RuntimeValue = value;
        }

        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
