namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// A program organization unit of the project.
    /// </summary>
    public abstract class PouBase : EntityId
    {
        protected PouBase(PouType pouType)
        {
            PouType = pouType;
        }

        public PouType PouType { get; private set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
