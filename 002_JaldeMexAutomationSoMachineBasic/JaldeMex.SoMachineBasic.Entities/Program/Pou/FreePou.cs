namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// A free POU: a subroutine called from the tasks.
    /// </summary>
    public class FreePou : Subroutine
    {
        public int SubroutineNumber
        {
            get { return Number; }
            set { Number = value; }
        }
    }
}
