/*
 * Edits the EtherNet/IP adapter settings of one entity through fields. The constructor loads the
 * fields, and Store writes all five back to the same entity. IsValid checks the assembly instance
 * numbers and sizes. The setters assign and notify directly rather than going through Set.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// EtherNet/IP adapter: the input and output assemblies.
    /// </summary>
    public class EthernetIpViewModel : ConfigurationViewModel
    {
        private bool _enabled;
        private int _inputAssemblyInstance;
        private int _inputAssemblySize;
        private int _outputAssemblyInstance;
        private int _outputAssemblySize;

        public EthernetIpViewModel(EthernetIpEntity source)
        {
            Source = source;
            // Must run in the constructor: until then every field is at its default of zero.
            Load();
        }

        public EthernetIpEntity Source { get; private set; }

        public bool Enabled
        {
            get { return _enabled; }
            // Each setter raises a change notification even when the value is unchanged.
            set { _enabled = value; OnPropertyChanged("Enabled"); }
        }

        public int InputAssemblyInstance
        {
            get { return _inputAssemblyInstance; }
            set { _inputAssemblyInstance = value; OnPropertyChanged("InputAssemblyInstance"); }
        }

        public int InputAssemblySize
        {
            get { return _inputAssemblySize; }
            set { _inputAssemblySize = value; OnPropertyChanged("InputAssemblySize"); }
        }

        public int OutputAssemblyInstance
        {
            get { return _outputAssemblyInstance; }
            set { _outputAssemblyInstance = value; OnPropertyChanged("OutputAssemblyInstance"); }
        }

        public int OutputAssemblySize
        {
            get { return _outputAssemblySize; }
            set { _outputAssemblySize = value; OnPropertyChanged("OutputAssemblySize"); }
        }

        /// <summary>
        /// Assemblies of 1 to 120 words, with two different instance numbers.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Example: input instance 100 with size 10 and output instance 150 with size 10 is
                // valid; equal instances, or a size of 0 or 121, is not. Enabled is not checked,
                // so a disabled adapter still needs valid assemblies.
                return InputAssemblyInstance != OutputAssemblyInstance && InputAssemblySize >= 1 && InputAssemblySize <= 120
                    && OutputAssemblySize >= 1 && OutputAssemblySize <= 120;
            }
        }

        protected override void Load()
        {
            _enabled = Source.Enabled;
            _inputAssemblyInstance = Source.InputAssemblyInstance;
            _inputAssemblySize = Source.InputAssemblySize;
            _outputAssemblyInstance = Source.OutputAssemblyInstance;
            _outputAssemblySize = Source.OutputAssemblySize;
        }

        protected override void Store()
        {
            // Writes every field back, including unchanged ones.
            Source.Enabled = Enabled;
            Source.InputAssemblyInstance = InputAssemblyInstance;
            Source.InputAssemblySize = InputAssemblySize;
            Source.OutputAssemblyInstance = OutputAssemblyInstance;
            Source.OutputAssemblySize = OutputAssemblySize;
        }
    }
}
