using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    /// <summary>
    /// A POU written in rungs of IL or Ladder.
    /// </summary>
    public class IlLadderPou : PouBase
    {
        public IlLadderPou()
            : this(PouType.IlLadder)
        {
        }

        protected IlLadderPou(PouType pouType)
            : base(pouType)
        {
            RungEntities = new ObservableCollection<RungEntity>();
        }

        public ObservableCollection<RungEntity> RungEntities { get; private set; }
    }
}
