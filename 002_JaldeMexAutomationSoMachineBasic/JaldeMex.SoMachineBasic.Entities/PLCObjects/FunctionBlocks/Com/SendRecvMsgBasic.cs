using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// A block that sends and receives messages on a serial line (%SEND_RECV_MSGi), or SMS
    /// through a modem (%SEND_RECV_SMSi): its link and its timeout.
    /// </summary>
    public class SendRecvMsgBasic : FunctionBlockBase, IComFunctionBlock
    {
        public SendRecvMsgBasic(ProgramElementTypes programElementType, int index)
            : base(programElementType, programElementType == ProgramElementTypes.sendRecvSMSFunctionBlock ? "%SEND_RECV_SMS" : "%SEND_RECV_MSG", index,
                new FunctionBlockParameter("Link", 0, 0, 1, AccessRight.ReadOnly),
                new FunctionBlockParameter("Timeout", 100, 0, 65535, AccessRight.ReadAndWrite))
        {
        }
    }
}
