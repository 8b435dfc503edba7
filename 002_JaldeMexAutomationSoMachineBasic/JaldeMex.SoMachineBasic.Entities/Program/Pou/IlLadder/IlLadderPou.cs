/*
 * Models a POU made of a list of rungs, which starts empty and which ClonePou copies rung by rung.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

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
            RungEntities = new ObservableCollectionExtended<RungEntity>();
        }

        public ObservableCollectionExtended<RungEntity> RungEntities { get; private set; }

        public override PouBase ClonePou()
        {
            // The cast needs the base clone to be an IlLadderPou; its rung list is then replaced
            // by a separate list holding each rung's Clone.
            var clone = (IlLadderPou)base.ClonePou();
            clone.RungEntities = new ObservableCollectionExtended<RungEntity>(RungEntities.Select(r => r.Clone()));
            return clone;
        }
    }
}
