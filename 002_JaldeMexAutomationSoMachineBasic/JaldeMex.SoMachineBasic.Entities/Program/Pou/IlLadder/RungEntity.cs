using System;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    public class RungEntity : BaseEntity
    {
        public RungEntity()
        {
            InstructionLines = new ObservableCollectionExtended<InstructionLineEntity>();
            LadderElements = new LadderElementsCollection();
            IsLadderSelected = true;
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Comment { get; set; }

        /// <summary>
        /// The jump label of the rung (%Ln), or null.
        /// </summary>
        public string Label { get; set; }

        public int RungIndex { get; set; }

        /// <summary>
        /// True while the rung is edited in Ladder, false while it is edited in IL.
        /// </summary>
        public bool IsLadderSelected { get; set; }

        /// <summary>
        /// The rung in IL, one instruction a line.
        /// </summary>
        public ObservableCollectionExtended<InstructionLineEntity> InstructionLines { get; private set; }

        /// <summary>
        /// The rung in Ladder, one graphic element a cell.
        /// </summary>
        public LadderElementsCollection LadderElements { get; private set; }

        /// <summary>
        /// A copy of the rung with a new identity, for copy/paste.
        /// </summary>
        public virtual RungEntity Clone()
        {
            var clone = (RungEntity)MemberwiseClone();
            clone.Id = Guid.NewGuid();
            clone.ClearPropertyChangedListeners();
            clone.InstructionLines = new ObservableCollectionExtended<InstructionLineEntity>(InstructionLines.Select(l => new InstructionLineEntity { InstructionLine = l.InstructionLine, Comment = l.Comment }));
            clone.LadderElements = new LadderElementsCollection();
            foreach (var element in LadderElements)
            {
                var copy = element.Clone();
                copy.Id = Guid.NewGuid();
                clone.LadderElements.Add(copy);
            }
            return clone;
        }
    }
}
