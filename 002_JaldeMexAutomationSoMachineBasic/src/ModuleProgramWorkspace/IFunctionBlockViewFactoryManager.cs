/*
 * Registry contract over function block view factories, exposed as an array and looked up either
 * by factory class Type or by ProgramElementTypes value.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public interface IFunctionBlockViewFactoryManager
    {
        IFunctionBlockViewFactory[] Factories { get; }
        IFunctionBlockViewFactory GetFactory(Type factoryType);
        IFunctionBlockViewFactory GetFactory(ProgramElementTypes functionBlockType);
    }
}
