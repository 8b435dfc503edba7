namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    public class RungEntity : EntityId
    {
        public string Name { get; set; }

        public string Comment { get; set; }

        public int RungIndex { get; set; }

        /// <summary>
        /// The IL instructions of the rung, one per line.
        /// </summary>
        public string IlCode { get; set; }
    }
}
