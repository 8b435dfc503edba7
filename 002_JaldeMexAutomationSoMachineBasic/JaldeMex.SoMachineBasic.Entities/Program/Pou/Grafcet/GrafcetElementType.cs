namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// The kinds of element of a Grafcet chart. The Grafcet* names are the older names of the same
    /// kinds; the branch and loop kinds are kept for charts of the older format.
    /// </summary>
    public enum GrafcetElementType
    {
        Cell,
        Step,
        Transition,
        AndFork,
        AndJunction,
        OrFork,
        OrJunction,
        Job,
        Convergence,
        ConvergenceAnd,
        ConvergenceOr,
        Divergence,
        DivBranchClose,
        ConBranchClose,
        JumpTarget,
        SkipLoop,
        Stop,
        GrafcetStep = Step,
        GrafcetTransition = Transition,
        GrafcetOrFork = OrFork
    }
}
