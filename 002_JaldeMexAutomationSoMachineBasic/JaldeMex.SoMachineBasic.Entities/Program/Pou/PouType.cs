namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    public enum PouType
    {
        IlLadder,
        Grafcet,
        Step,
        Transition,
        UserFunction,
        UserFunctionBlock,
        IL = IlLadder,
        Txt = Transition,
        /// <summary>A chart as the report draws it: a Grafcet diagram.</summary>
        FB = Grafcet
    }
}
