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
        Txt = Transition
    }
}
