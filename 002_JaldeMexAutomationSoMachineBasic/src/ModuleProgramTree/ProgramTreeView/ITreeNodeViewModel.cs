/*
 * Node contract for the program tree. Each node holds its Level, Parent and observable Children,
 * along with expansion, selection, subselection, editing and renaming flags. It also carries a
 * name, text shown before and after it, a read-only text brush and a read-only visibility flag.
 * Through its base interfaces it raises property-change notifications and has an event-release
 * contract. GetAllChildren, ClearAllChildren and UpdateHasChildren work on the subtree, Id is a
 * Guid identity, and HelpSection names a help entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView
{
    public interface ITreeNodeViewModel : IReleaseEvent, INotifyPropertyChanged
    {
        int Level { get; set; }
        ITreeNodeViewModel Parent { get; set; }
        ObservableCollection<ITreeNodeViewModel> Children { get; }
        /// <summary>
        /// Read-only here; UpdateHasChildren is the member of this contract that refreshes it.
        /// </summary>
        bool HasChildren { get; }
        ProgramTreeItemType Type { get; }
        bool IsExpanded { get; set; }
        bool IsSelected { get; set; }
        bool IsSubselected { get; set; }
        bool IsEditable { get; set; }
        bool IsVisible { get; }
        string Name { get; set; }
        bool RenamingMode { get; set; }
        string TextAfter { get; set; }
        string TextBefore { get; set; }
        SolidColorBrush TextColor { get; }

        IList<ITreeNodeViewModel> GetAllChildren();
        void ClearAllChildren();
        void UpdateHasChildren();

        Guid Id { get; }

        string HelpSection { get; }
    }
}
