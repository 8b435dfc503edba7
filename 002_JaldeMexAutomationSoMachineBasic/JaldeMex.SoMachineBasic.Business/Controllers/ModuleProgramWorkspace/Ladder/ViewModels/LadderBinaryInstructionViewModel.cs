using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A comparison or operation block ([%MW0 &gt; 10], [%MW1 := %MW2 + 1]): its operands are
    /// shown online and may be given a value.
    /// </summary>
    public class LadderBinaryInstructionViewModel : LadderElementViewModel
    {
        private static readonly Regex Operand = new Regex(@"%\w+(\[\d+\])?(\.\w+)?(:X\d+)?|(16#)?[-+]?\d+(\.\d+)?", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public LadderBinaryInstructionViewModel(LadderEntity entity, IRungController parentRung)
            : base(entity, parentRung)
        {
        }

        /// <summary>The rung of the block, with the editor that holds it.</summary>
        public new RungController ParentRung
        {
            get { return base.ParentRung as RungController; }
        }

        /// <summary>
        /// The operands of the expression in the order written, each once; none without a project.
        /// </summary>
        public IEnumerable<MonitoredObjectViewModel> MonitoredObjects
        {
            get
            {
                var context = ParentRung == null || ParentRung.PouController == null ? null : ParentRung.PouController.Context;
                if (string.IsNullOrWhiteSpace(Descriptor) || context == null)
                {
                    return Enumerable.Empty<MonitoredObjectViewModel>();
                }

                return Operand.Matches(Descriptor).Cast<Match>().Select(m => m.Value).Distinct()
                    .Select(operand => new MonitoredObjectViewModel(operand, context.PlcObjects)).ToList();
            }
        }
    }
}
