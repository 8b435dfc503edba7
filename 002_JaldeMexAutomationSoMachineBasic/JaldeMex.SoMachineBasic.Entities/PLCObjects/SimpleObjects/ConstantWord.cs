namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A constant of the program (%KW, %KD or %KF) with its value.
    /// </summary>
    public class ConstantWord : BasePlcObject
    {
        private string _value;

        /// <summary>
        /// The constant of that kind ("%KW", "%KD" or "%KF") and index, of value 0.
        /// </summary>
        public ConstantWord(string prefix, int index)
        {
            Index = index;
            Address = prefix + index;
            Value = "0";
        }

        /// <summary>
        /// The constant's value, null while it has none.
        /// </summary>
        public override string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// A constant with a value other than 0 is kept like one with a symbol or comment.
        /// </summary>
        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && (string.IsNullOrEmpty(Value) || Value == "0");
        }
    }
}
