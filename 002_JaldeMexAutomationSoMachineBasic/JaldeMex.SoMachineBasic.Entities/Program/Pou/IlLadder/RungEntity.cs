using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    public class RungEntity : EntityId
    {
        public RungEntity()
        {
            InstructionLines = new ObservableCollectionEx<InstructionLineEntity>();
            LadderElements = new LadderElementsCollection();
            IsLadder = true;
        }

        public string Name { get; set; }

        public string Comment { get; set; }

        public int RungIndex { get; set; }

        /// <summary>
        /// True while the rung is edited in Ladder, false while it is edited in IL.
        /// </summary>
        public bool IsLadder { get; set; }

        /// <summary>
        /// The rung in IL, one instruction a line.
        /// </summary>
        public ObservableCollectionEx<InstructionLineEntity> InstructionLines { get; private set; }

        /// <summary>
        /// The rung in Ladder, one graphic element a cell.
        /// </summary>
        public LadderElementsCollection LadderElements { get; private set; }
    }
}
