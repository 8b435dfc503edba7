namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// An up/down counter %Ci and its preset.
    /// </summary>
    public class Counter : BasePlcObject
    {
        public const int MaxPreset = 32767;

        private string _runtimePreset;
        private string _runtimeV;
        private string _runtimeD;

        public Counter(int index)
        {
            Index = index;
            Address = "%C" + index;
        }

        public int Preset { get; set; }

        /// <summary>The preset read online (%Ci.PRESET), beside the configured Preset; null while none was read.</summary>
        public string RuntimePreset
        {
            get { return _runtimePreset; }
            set
            {
                _runtimePreset = value;
                OnPropertyChanged("RuntimePreset");
            }
        }

        /// <summary>The current value read online (%Ci.V); null while none was read.</summary>
        public string RuntimeV
        {
            get { return _runtimeV; }
            set
            {
                _runtimeV = value;
                OnPropertyChanged("RuntimeV");
            }
        }

        /// <summary>The done bit read online (%Ci.D); null while none was read.</summary>
        public string RuntimeD
        {
            get { return _runtimeD; }
            set
            {
                _runtimeD = value;
                OnPropertyChanged("RuntimeD");
            }
        }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && Preset == 0;
        }
    }
}
