using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// The function block instances of the program that carry parameters.
    /// </summary>
    public class FunctionBlockCollection : ObservableCollection<IFunctionBlock>
    {
        public IFunctionBlock[] OfElementType(ProgramElementTypes programElementType)
        {
            return this.Where(f => f.ProgramElementType == programElementType).ToArray();
        }
    }
}
