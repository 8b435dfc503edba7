using System.Collections.ObjectModel;
using System.Linq;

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

        public override PouBase ClonePou()
        {
            var clone = (IlLadderPou)base.ClonePou();
            clone.RungEntities = new ObservableCollection<RungEntity>(RungEntities.Select(r => r.Clone()));
            return clone;
        }
    }
}
