using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// The factories of the views that show function blocks: every concrete class of this
    /// assembly implementing IFunctionBlockViewFactory with a parameterless constructor, made once.
    /// </summary>
    public class FunctionBlockViewManager : IFunctionBlockViewFactoryManager
    {
        private static readonly Lazy<FunctionBlockViewManager> _instance = new Lazy<FunctionBlockViewManager>(() => new FunctionBlockViewManager());

        private FunctionBlockViewManager()
        {
            Factories = typeof(FunctionBlockViewManager).Assembly.GetTypes()
                .Where(t => typeof(IFunctionBlockViewFactory).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (IFunctionBlockViewFactory)Activator.CreateInstance(t))
                .ToArray();
        }

        public static FunctionBlockViewManager Instance
        {
            get { return _instance.Value; }
        }

        public IFunctionBlockViewFactory[] Factories { get; private set; }

        public IFunctionBlockViewFactory GetFactory(Type factoryType)
        {
            return Factories.FirstOrDefault(f => f.GetType() == factoryType);
        }

        /// <summary>The factory of one kind of block.</summary>
        public IFunctionBlockViewFactory GetFactory(ProgramElementTypes functionBlockType)
        {
            return Factories.FirstOrDefault(f => f.FunctionBlockType == functionBlockType);
        }

        /// <summary>The factory with the highest match for the object, or null when none matches.</summary>
        public IFunctionBlockViewFactory GetBestFactory(BasePlcObject baseObject)
        {
            return Factories.Where(f => f.GetMatch(baseObject) >= 0).OrderByDescending(f => f.GetMatch(baseObject)).FirstOrDefault();
        }
    }
}
