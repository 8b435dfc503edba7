/*
 * Editing operations on a Grafcet diagram. They map a model element to its node view model, add or
 * remove links between port view models, and request updates or forced redraws of nodes. They also
 * search for elements of a given type reachable from or leading to a node, check step number
 * consistency, attach the editor view, and place a transition at a row and column.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    public interface IGrafcetActions
    {
        GrafcetNodeViewModel GetViewModel( IGrafcetElement element );
        void AddLink( GrafcetPortViewModel from, GrafcetPortViewModel to );
        void RemoveLink( GrafcetPortViewModel fromPort );
        void RequestUpdate( GrafcetNodeViewModel instigationElement );
        void ForceRedraw( GrafcetNodeViewModel nodeToRedraw );
        /// <summary>
        /// Both searches return the found elements typed as T, a GrafcetNodeViewModel subtype,
        /// filtered by the GrafcetElementType given.
        /// </summary>
        IList<T> FindElementsFrom<T>( GrafcetNodeViewModel viewModelToStart, GrafcetElementType typeToFind ) where T : GrafcetNodeViewModel;
        IList<T> FindElementsTo<T>( GrafcetNodeViewModel viewModelToStart, GrafcetElementType typeToFind ) where T : GrafcetNodeViewModel;
        void ValidateStepNumberConsistency();
        void SetGrafcetEditorView( IGrafcetEditorView editorView );
        void UpdateTransitionLocation( GrafcetTransition transition, int row, int column );
        //Don't update the layout when adding elements at the same time otherwise it will create a major lag
        bool CanUpdateLayout { get; }
        /// <summary>
        /// Paired with UnstackCannotUpdateLayout; the two bracket the period in which
        /// CanUpdateLayout governs whether layout updates run.
        /// </summary>
        void StackCannotUpdateLayout();
        void UnstackCannotUpdateLayout();
    }
}
