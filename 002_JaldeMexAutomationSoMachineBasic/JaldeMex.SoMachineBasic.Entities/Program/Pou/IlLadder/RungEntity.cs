using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    public class RungEntity : EntityId
    {
        public string Name { get; set; }

        public string Comment { get; set; }

        public int RungIndex { get; set; }

        /// <summary>
        /// A copy of the rung with a new identity, for copy/paste.
        /// </summary>
        public virtual RungEntity Clone()
        {
            var clone = (RungEntity)MemberwiseClone();
            clone.Id = Guid.NewGuid();
            return clone;
        }
    }
}
