using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{

    /// <summary>
    /// The object types that the communication function blocks read or write.
    /// </summary>
    public enum FBComObjTypeParameterEnums
    {
        [StringValue("MW")]
        MW,
        [StringValue("I")]
        I,
        [StringValue("IW")]
        IW,
        [StringValue("Q")]
        Q,
        [StringValue("SingleCoil")]
        SingleCoil,
        [StringValue("SingleHoldingReg")]
        SingleHoldingReg
    }
}
