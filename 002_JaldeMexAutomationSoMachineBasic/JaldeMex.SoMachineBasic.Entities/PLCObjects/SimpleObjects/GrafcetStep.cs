namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A Grafcet step bit %Xi of the PLC memory. Allocated when the program reserves it, Defined
    /// when a step of a chart uses it.
    /// </summary>
    public class GrafcetStep : BasePlcObject
    {
        private bool _defined;

        public GrafcetStep(int index)
        {
            Index = index;
            Address = "%X" + index;
        }

        public bool Defined
        {
            get { return _defined; }
            set
            {
                if (_defined != value)
                {
                    _defined = value;
                    OnPropertyChanged("Defined");
                }
            }
        }
    }
}
