using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// A message of the program check, about one rung.
    /// </summary>
    public class DebugMessage
    {
        public DebugMessage(MessageLevel level, string text, RungEntity rung, bool preventsIlConversion = false)
        {
            Level = level;
            Text = text;
            Rung = rung;
            PreventsIlConversion = preventsIlConversion;
        }

        public MessageLevel Level { get; private set; }

        public string Text { get; private set; }

        public RungEntity Rung { get; private set; }

        public bool PreventsIlConversion { get; private set; }

        /// <summary>The ladder element the message is about, or null for the whole rung.</summary>
        public LadderEntity Element { get; set; }

        /// <summary>The unit a message with no rung is about (a Grafcet chart).</summary>
        public Entities.Program.Pou.PouBase Pou { get; set; }
    }
}
