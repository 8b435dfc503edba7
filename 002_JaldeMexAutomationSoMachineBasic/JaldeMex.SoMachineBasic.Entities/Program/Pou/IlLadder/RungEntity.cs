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
    }
}
