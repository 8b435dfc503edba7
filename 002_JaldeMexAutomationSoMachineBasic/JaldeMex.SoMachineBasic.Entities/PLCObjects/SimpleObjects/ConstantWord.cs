namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A constant of the program (%KW, %KD or %KF) with its value.
    /// </summary>
    public class ConstantWord : BasePlcObject
    {
        private string _value;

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
    }
}
