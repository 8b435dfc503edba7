namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A Grafcet step bit %Xi of the PLC memory. Allocated when the program reserves it, Defined
    /// when a step of a chart uses it.
    /// </summary>
    public class GrafcetStep : BasePlcObject
    {
        private bool _defined;
        private bool _isAllocated;

        public GrafcetStep(int index)
        {
            Index = index;
            Address = "%X" + index;
        }

        public int Index { get; private set; }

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

        public bool IsAllocated
        {
            get { return _isAllocated; }
            set
            {
                if (_isAllocated != value)
                {
                    _isAllocated = value;
                    OnPropertyChanged("IsAllocated");
                }
            }
        }
    }
}
