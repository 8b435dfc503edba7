namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// An up/down counter %Ci and its preset.
    /// </summary>
    public class Counter : BasePlcObject
    {
        public const int MaxPreset = 32767;

        public Counter(int index)
        {
            Index = index;
            Address = "%C" + index;
        }

        public int Preset { get; set; }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && Preset == 0;
        }
    }
}
