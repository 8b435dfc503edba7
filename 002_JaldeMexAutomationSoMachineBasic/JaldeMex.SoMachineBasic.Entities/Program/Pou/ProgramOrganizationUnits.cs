namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// What every program organization unit shows: its name, description and its number in its
    /// task (PouIndex, from 1), with change notification.
    /// </summary>
    public abstract class ProgramOrganizationUnits : BaseEntity
    {
        private string _name;
        private string _description;
        private int _pouIndex;

        public string Name
        {
            get { return _name; }
            set { SetField(ref _name, value, "Name"); }
        }

        public string Description
        {
            get { return _description; }
            set { SetField(ref _description, value, "Description"); }
        }

        public int PouIndex
        {
            get { return _pouIndex; }
            set
            {
                if (_pouIndex != value)
                {
                    _pouIndex = value;
                    OnPropertyChanged("PouIndex");
                }
            }
        }

        /// <summary>
        /// A copy with a new identity and no listeners of the original.
        /// </summary>
        protected ProgramOrganizationUnits CloneUnit()
        {
            var clone = (ProgramOrganizationUnits)MemberwiseClone();
            clone.ClearPropertyChangedListeners();
            clone.Id = System.Guid.NewGuid();
            return clone;
        }

        protected void SetField(ref string field, string value, string propertyName)
        {
            if (field != value)
            {
                field = value;
                OnPropertyChanged(propertyName);
            }
        }
    }
}
