namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A write request sent once to a scanned device when the scanner starts: the registers from
    /// Offset, Length of them, set to InitialValue.
    /// </summary>
    public class IoScannerInitRequestViewModel
    {
        public int Offset { get; set; }

        public int Length { get; set; }

        public int InitialValue { get; set; }

        public IoScannerInitRequestViewModel Copy()
        {
            return (IoScannerInitRequestViewModel)MemberwiseClone();
        }

        public bool SameAs(IoScannerInitRequestViewModel other)
        {
            return Offset == other.Offset && Length == other.Length && InitialValue == other.InitialValue;
        }
    }
}
