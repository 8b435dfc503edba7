using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    public class RungEntity : EntityId
    {
        public RungEntity()
        {
            InstructionLines = new ObservableCollectionEx<InstructionLineEntity>();
            LadderElements = new LadderElementsCollection();
        }

        public string Name { get; set; }

        public string Comment { get; set; }

        public int RungIndex { get; set; }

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
