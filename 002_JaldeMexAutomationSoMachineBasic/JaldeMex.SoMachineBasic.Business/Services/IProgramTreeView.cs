using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// What the program tree controller asks of its view: focus, scrolling, watch-list windows and
    /// the questions put to the user.
    /// </summary>
    public interface IProgramTreeView
    {
        void BringTreeItemIntoView(object selectedTreeNodeViewModel);

        void SetFocusInApplicationTreeView();

        void SetFocusInToolTreeView();

        bool HasFocus(CopyType copyType);

        void ExtractWatchListView(Guid watchListEntityId);

        void CloseAllWatchListViews();

        bool CanCloseAllWatchListViews();

        void OpenTraceView();

        Subroutine AskFreePouSelection(IEnumerable<Subroutine> subroutines, Subroutine defaultItem);

        void ShowSubroutineDeletionError(string linkedElement);
    }
}
