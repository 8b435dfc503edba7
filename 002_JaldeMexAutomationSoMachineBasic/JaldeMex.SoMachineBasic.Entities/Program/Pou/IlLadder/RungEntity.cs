using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    public class RungEntity : EntityId
    {
        public RungEntity()
        {
            LadderElements = new ObservableCollectionExtended<LadderEntity>();
            InstructionLines = new ObservableCollectionExtended<InstructionLineEntity>();
            IsLadder = true;
        }

        public string Name { get; set; }

        public string Comment { get; set; }

        public int RungIndex { get; set; }

        /// <summary>
        /// True while the rung is edited in Ladder, false while it is edited in IL.
        /// </summary>
        public bool IsLadder { get; set; }

        public ObservableCollectionExtended<LadderEntity> LadderElements { get; private set; }

        public ObservableCollectionExtended<InstructionLineEntity> InstructionLines { get; private set; }

        /// <summary>
        /// A copy of the rung, of its ladder elements and IL lines, with new identities, for
        /// copy/paste.
        /// </summary>
        public RungEntity Clone()
        {
            var clone = new RungEntity { Name = Name, Comment = Comment, RungIndex = RungIndex, IsLadder = IsLadder };
            foreach (var element in LadderElements)
            {
                var copy = element.Clone();
                copy.Id = Guid.NewGuid();
                clone.LadderElements.Add(copy);
            }
            foreach (var line in InstructionLines)
            {
                clone.InstructionLines.Add(new InstructionLineEntity { InstructionLine = line.InstructionLine, Comment = line.Comment });
            }
            return clone;
        }
    }
}
