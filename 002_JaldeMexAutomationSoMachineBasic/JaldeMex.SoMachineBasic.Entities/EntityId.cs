using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// An entity of the project known by its identifier.
    /// </summary>
    public abstract class EntityId
    {
        protected EntityId()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }
    }
}
