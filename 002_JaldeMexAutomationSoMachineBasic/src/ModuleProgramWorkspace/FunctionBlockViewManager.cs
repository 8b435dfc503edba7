using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// The factories of the views that show function blocks: the general one, and the one of the
    /// communication blocks, which matches them better.
    /// </summary>
    public class FunctionBlockViewManager : IFunctionBlockViewFactoryManager
    {
        private static readonly FunctionBlockViewManager _instance = new FunctionBlockViewManager();

        private FunctionBlockViewManager()
        {
            Factories = new IFunctionBlockViewFactory[] { new FunctionBlockViewFactory(), new ComFunctionBlockViewFactory() };
        }

        public static FunctionBlockViewManager Instance
        {
            get { return _instance; }
        }

        public IFunctionBlockViewFactory[] Factories { get; private set; }

        public IFunctionBlockViewFactory GetFactory(Type factoryType)
        {
            return Factories.FirstOrDefault(f => f.GetType() == factoryType);
        }

        /// <summary>The factory of one kind of block; factories chosen by match have none.</summary>
        public IFunctionBlockViewFactory GetFactory(ProgramElementTypes functionBlockType)
        {
            return Factories.OfType<FunctionBlockViewFactory>().FirstOrDefault(f => f.FunctionBlockType == functionBlockType);
        }

        /// <summary>The factory with the highest match for the object, or null when none matches.</summary>
        public IFunctionBlockViewFactory GetBestFactory(BasePlcObject baseObject)
        {
            return Factories.Where(f => f.GetMatch(baseObject) >= 0).OrderByDescending(f => f.GetMatch(baseObject)).FirstOrDefault();
        }
    }
}
