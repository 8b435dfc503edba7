using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// The function block view factories of this assembly: every concrete class implementing
    /// IFunctionBlockViewFactory with a parameterless constructor, made once.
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

        public IFunctionBlockViewFactory GetFactory(ProgramElementTypes functionBlockType)
        {
            return Factories.FirstOrDefault(f => f.FunctionBlockType == functionBlockType);
        }
    }
}
