/*
 * Wraps user function POUs for the clipboard; the constructor hands them to the base class, and
 * UserFunctionPous only returns whatever the inherited Pous returns.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// User functions on the clipboard.
    /// </summary>
    public class UserFunctionPouCopyPaste : PouCopyPaste
    {
        public UserFunctionPouCopyPaste(IEnumerable<PouBase> pous)
            : base(pous)
        {
        }

        public IList<PouBase> UserFunctionPous
        {
            get { return Pous; }
        }
    }
}
