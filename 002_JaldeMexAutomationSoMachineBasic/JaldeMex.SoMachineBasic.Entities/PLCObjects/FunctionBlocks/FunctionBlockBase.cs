using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A numbered function block instance (%READ_VAR0, ...) with its parameters.
    /// </summary>
    public abstract class FunctionBlockBase : BasePlcObject, IFunctionBlockMonitorable
    {
        protected FunctionBlockBase(ProgramElementTypes programElementType, string addressPrefix, int index, params FunctionBlockParameter[] parameters)
        {
            ProgramElementType = programElementType;
            Index = index;
            Address = addressPrefix + index;
            Parameters = parameters.Cast<IFunctionBlockElement>().ToList();
        }

        public ProgramElementTypes ProgramElementType { get; private set; }

        public bool IsEditableOnline
        {
            get { return Parameters.OfType<IFunctionBlockParameterElement>().Any(p => p.OnlineAccessRight == AccessRight.ReadAndWrite); }
        }

        public IList<IFunctionBlockElement> Parameters { get; private set; }

        /// <summary>The elements read online: the parameters.</summary>
        public IEnumerable<IFunctionBlockElement> GetMonitorableElements()
        {
            return Parameters;
        }

        public FunctionBlockParameter GetParameter(string id)
        {
            return Parameters.OfType<FunctionBlockParameter>().FirstOrDefault(p => p.Id == id);
        }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && Parameters.OfType<FunctionBlockParameter>().All(p => Equals(p.Value, p.DefaultValue));
        }
    }
}
