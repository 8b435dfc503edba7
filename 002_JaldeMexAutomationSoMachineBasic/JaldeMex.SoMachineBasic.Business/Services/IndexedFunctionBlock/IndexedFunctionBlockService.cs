using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock
{
    /// <summary>
    /// A new block takes the lowest index that the program does not use and whose instance, if
    /// listed, still holds no symbol, comment or setting of its own.
    /// </summary>
    public class IndexedFunctionBlockService : IIndexedFunctionBlockService
    {
        public event EventHandler<TemplateFunctionBlockEventArgs> TemplateFunctionBlockUpdated;

        public void TemplateUpdated(TemplateFunctionBlock templateFunctionBlock)
        {
            var handler = TemplateFunctionBlockUpdated;
            if (handler != null && templateFunctionBlock != null)
            {
                handler(this, new TemplateFunctionBlockEventArgs(templateFunctionBlock));
            }
        }

        public int GetFreeIndex(string prefix, IEnumerable<BasePlcObject> instances, IEnumerable<string> usedAddresses)
        {
            var taken = new HashSet<string>((usedAddresses ?? Enumerable.Empty<string>()).Select(a => a.Split('.')[0]), StringComparer.OrdinalIgnoreCase);
            foreach (var instance in instances ?? Enumerable.Empty<BasePlcObject>())
            {
                if (!instance.IsObjectByDefault())
                {
                    taken.Add(instance.Address);
                }
            }
            int index = 0;
            while (taken.Contains(prefix + index))
            {
                index++;
            }
            return index;
        }
    }
}
