/*
 * Holds a drum controller's step count and its per-step output masks, and tells whether the drum
 * still keeps its defaults.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A drum controller %DRi: up to 8 steps, each setting 16 output bits (one mask a step).
    /// </summary>
    public class Drum : BasePlcObject
    {
        public const int MaxSteps = 8;

        public Drum(int index)
        {
            Index = index;
            Address = "%DR" + index;
            NumberOfSteps = 1;
            // The array always has MaxSteps entries, whatever NumberOfSteps is.
            StepMasks = new ushort[MaxSteps];
        }

        public int NumberOfSteps { get; set; }

        public ushort[] StepMasks { get; private set; }

        public override bool IsObjectByDefault()
        {
            if (!base.IsObjectByDefault() || NumberOfSteps != 1)
            {
                return false;
            }
            // Every mask is checked, including those past NumberOfSteps, so a nonzero mask in an
            // unused step still means the drum must be saved.
            foreach (var mask in StepMasks)
            {
                if (mask != 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
