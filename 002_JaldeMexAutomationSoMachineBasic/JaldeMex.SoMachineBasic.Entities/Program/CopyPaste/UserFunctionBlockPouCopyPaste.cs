/*
 * Wraps user function block POUs for the clipboard; the constructor hands them to the base class,
 * and UserFunctionBlockPous only returns whatever the inherited Pous returns.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// User function blocks on the clipboard.
    /// </summary>
    public class UserFunctionBlockPouCopyPaste : PouCopyPaste
    {
        public UserFunctionBlockPouCopyPaste(IEnumerable<PouBase> pous)
            : base(pous)
        {
        }

        public IList<PouBase> UserFunctionBlockPous
        {
            get { return Pous; }
        }
    }
}
