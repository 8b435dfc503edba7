using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// Copies of ladder elements on the clipboard, placed relative to the top left cell of the copied block.
    /// </summary>
    public class LadderElementsCopyPaste
    {
        public LadderElementsCopyPaste(IEnumerable<LadderEntity> elements)
        {
            var copies = elements.Select(e => e.Clone()).ToList();
            int top = copies.Count == 0 ? 0 : copies.Min(e => e.Row);
            int left = copies.Count == 0 ? 0 : copies.Min(e => e.Column);
            foreach (var copy in copies)
            {
                copy.Row -= top;
                copy.Column -= left;
            }
            Elements = copies;
        }

        public IList<LadderEntity> Elements { get; private set; }
    }
}
