namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// How an operand text reaches the PLC memory.
    /// </summary>
    public enum OperandRangeType
    {
        /// <summary>A literal value (12, 16#FF, 1.5).</summary>
        Constant,
        /// <summary>One object (%M0, %MW3, %TM1.Q).</summary>
        Single,
        /// <summary>A bit of a word (%MW3:X2).</summary>
        BitExtraction,
        /// <summary>Consecutive bits read as one value (%M0:8).</summary>
        BitString,
        /// <summary>Consecutive words (%MW0:10).</summary>
        Table
    }
}
