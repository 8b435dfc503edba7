using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A block that reads or sets the controller's real-time clock (%RTCi); it has no settings of
    /// its own.
    /// </summary>
    public class RtcFunctionBlock : FunctionBlockBase
    {
        public RtcFunctionBlock(int index)
            : base(ProgramElementTypes.rtcFunctionBlock, "%RTC", index)
        {
        }
    }
}
