using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    /// <summary>
    /// WPF control that edits one function block parameter; ReportMode tells whether editing is
    /// allowed.
    /// </summary>
    public interface IFbParameterUIElement
    {
        IFunctionBlockParameterElement FbParameter { get; }
        FrameworkElement UIElement { get; } // Le controle lui-meme.
        bool ReportMode { get; set; } // Pour savoir si la conf est accessible ou non

        void Initialize(IFunctionBlockParameterElement fbParameter);
        /// <summary>
        /// This overload also passes the function block that owns the parameter.
        /// </summary>
        void Initialize(IFunctionBlockParameterElement fbParameter, IFunctionBlock owningFb);
    }
}
