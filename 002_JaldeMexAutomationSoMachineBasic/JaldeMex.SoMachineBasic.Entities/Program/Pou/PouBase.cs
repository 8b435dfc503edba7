namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// A program organization unit of the project.
    /// </summary>
    public abstract class PouBase : ProgramOrganizationUnits
    {
        protected PouBase(PouType pouType)
        {
            PouType = pouType;
        }

        public PouType PouType { get; private set; }

        /// <summary>
        /// A deep copy of the unit with new identities, for copy/paste.
        /// </summary>
        public virtual PouBase ClonePou()
        {
            return (PouBase)CloneUnit();
        }
    }
}
