using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
    /// <summary>
    ///  <para> This class is a [Presenter] in the [Model-View-Presenter] architectural model </para>
    /// The presenter of the display page tree: an application node whose children follow the
    /// page list the display editor publishes, and the context menu of the add, remove, export
    /// and import commands.
    /// </summary>
    public partial class DisplayPageListPresenter : DisplayControllerBase<IDisplayView>
    {
        private readonly List<DisplayPage> _pages = new List<DisplayPage>();
        private DisplayTreeItemViewModel _selectedItem;

        public DisplayPageListPresenter()
        {
            Root = new DisplayTreeItemViewModel("Application", ApplicationOwnerType.Application, "DisplayApplicationSection");
            Items = new ObservableCollection<DisplayTreeItemViewModel> { Root };
            DisplayTreeViewOwnerTypeSelector.Presenter = this;
            PresenterHelper.Suscribe<PagesListChangeEvent, PagesListChangeEventArgs>(OnPagesListChanged, ThreadOption.PublisherThread);
            if (ModuleDisplayWorkspace.DisplayEditorPresenter.CurrentPages != null)
            {
                OnPagesListChanged(new PagesListChangeEventArgs { Pages = ModuleDisplayWorkspace.DisplayEditorPresenter.CurrentPages });
            }
        }

        /// <summary>
        /// The functional level of the current project, which decides the display steps the
        /// page tree offers (the default level when no project is open).
        /// </summary>
        public static ManagementLevel CurrentFunctionalLevel
        {
            get
            {
                var project = SoMachineBasicContext.Instance.CurrentProject;
                return project != null ? project.ManagementLevel : ManagementLevel.DefaultLevel;
            }
        }

        public DisplayTreeItemViewModel Root { get; private set; }

        public ObservableCollection<DisplayTreeItemViewModel> Items { get; private set; }

        public DisplayTreeItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = false;
                }
                _selectedItem = value;
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = true;
                }
                RaisePropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Pages can't be added, removed or renamed while the project is locked or a controller
        /// is connected.
        /// </summary>
        public bool IsLockedOrConnected
        {
            get { return ApplicationContext != null && (ApplicationContext.IsLocked || ApplicationContext.IsConnected); }
        }

        /// <summary>
        /// Opens the context menu of a tree item: add and import always, remove, export and rename
        /// for a page that is not read-only; nothing while locked or connected.
        /// </summary>
        public void CreateContextMenu(FrameworkElement view, DisplayTreeItemViewModel item)
        {
            if (IsLockedOrConnected)
            {
                return;
            }
            var menu = new ContextMenu();
            menu.Items.Add(CommandItem(Resources.LocalizationResources.treeMenuAddPage, SharedCommandType.AddPage));
            menu.Items.Add(CommandItem(Resources.LocalizationResources.treeMenuImportPage, SharedCommandType.ImportPage));
            if (item.Page != null && !item.Page.IsReadOnly)
            {
                menu.Items.Add(CommandItem(Resources.LocalizationResources.treeMenuRemovePage, SharedCommandType.RemovePage));
                menu.Items.Add(CommandItem(Resources.LocalizationResources.treeMenuExportPage, SharedCommandType.ExportPage));
                var rename = new MenuItem { Header = Resources.LocalizationResources.treeMenuRenamePage };
                rename.Click += (s, e) => item.ChooseToEnableRenamingMode();
                menu.Items.Add(rename);
            }
            if (item.Type == ApplicationOwnerType.Application)
            {
                menu.Items.Add(TranslationsItem("Export translations", false));
                menu.Items.Add(TranslationsItem("Import translations", true));
            }
            view.ContextMenu = menu;
            menu.IsOpen = true;
        }

        private MenuItem CommandItem(string header, SharedCommandType command)
        {
            var menuItem = new MenuItem { Header = header };
            menuItem.Click += (s, e) => PresenterHelper.Publish<CommandEvent, CommandEventArgs>(new CommandEventArgs(this, command));
            return menuItem;
        }

        /// <summary>
        /// A menu item that asks for the translations file of the activated languages and the
        /// current one, then requests their export to it or import from it.
        /// </summary>
        private static MenuItem TranslationsItem(string header, bool isImport)
        {
            var menuItem = new MenuItem { Header = header };
            menuItem.Click += (s, e) =>
            {
                Microsoft.Win32.FileDialog dialog = isImport ? (Microsoft.Win32.FileDialog)new Microsoft.Win32.OpenFileDialog() : new Microsoft.Win32.SaveFileDialog();
                dialog.Filter = "CSV (*.csv)|*.csv|Text (*.txt)|*.txt";
                if (dialog.ShowDialog() != true)
                {
                    return;
                }

                var format = dialog.FileName.EndsWith(".csv", System.StringComparison.OrdinalIgnoreCase) ? TranslationFileFormat.Csv : TranslationFileFormat.Text;
                var manager = UserLabelManagerViewModel.Instance;
                manager.TranslationsFilePath = dialog.FileName;
                var codes = manager.Languages.Values.Where(l => l.IsActivated || l.Code == manager.CurrentLanguage).Select(l => l.Code).ToList();
                PresenterHelper.Publish<TranslationsImportExportRequestedEvent, TranslationsImportExportRequestedEventArgs>(new TranslationsImportExportRequestedEventArgs(isImport, format, codes));
            };
            return menuItem;
        }

        private void OnPagesListChanged(PagesListChangeEventArgs e)
        {
            _pages.Clear();
            _pages.AddRange(e.Pages);
            Root.SetPagesChildren(_pages);
            foreach (var node in Root.Children)
            {
                node.Renaming -= OnRenaming;
                node.Renaming += OnRenaming;
            }
        }

        /// <summary>
        /// A page name the application can't take (empty, too long or already used) is refused.
        /// </summary>
        private void OnRenaming(object sender, PropertyChangingCancelEventArgs e)
        {
            var node = (DisplayTreeItemViewModel)sender;
            e.Cancel = !DisplayApplicationController.IsValidPageName(_pages, node.Page, e.NewValue as string);
        }
    }
}
