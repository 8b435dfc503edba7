/*
 * Provides the shared behaviour of the program editor toolbars. Once loaded inside a PouView, the
 * toolbar places the content of a derived class's DataTemplate over that view as an adorner. It
 * also keeps UserFunctionBlockNames as a name-sorted, checkable menu of the current project's user
 * function blocks. Subscriptions to the project, its function block collection and each block are
 * made on Loaded, dropped on Unloaded, and moved across when a new project loads. The data context
 * is taken as the IlLadderController, and its menu requests and menu item key presses go to
 * ProgramEditorToolbarHelper, while keyboard focus changes are reported to the workspace
 * controller.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Tools;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    public abstract class ProgramEditorToolbarBase : UserControl, IProgramEditorToolbarBase
    {

        #region Properties

        /// <summary>
        /// Derived toolbars supply their menu headers and first items here; nothing in this base
        /// class reads them.
        /// </summary>
        public abstract MenuItem FunctionBlocksMenuHeader { get; }

        public abstract MenuItem XorMenuHeader { get; }

        public abstract MenuItem OtherMenuHeader { get; }

        public abstract MenuItem FirstFunctionBlockMenuItem { get; }

        public abstract MenuItem FirstXorMenuItem { get; }

        public abstract MenuItem FirstOtherMenuItem { get; }

        public ProjectDescriptor CurrentProject
        {
            // Resolved through the service locator on every read, so each access returns whatever
            // project the context holds at that moment.
            get { return ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject; }
        }

        public ObservableCollection<MenuItem> UserFunctionBlockNames
        {
            get { return (ObservableCollection<MenuItem>)GetValue(UserFunctionBlockNamesProperty); }
            set { SetValue(UserFunctionBlockNamesProperty, value); }
        }

        public IlLadderController IlLadderController
        {
            get { return (IlLadderController)GetValue(IlLadderControllerProperty); }
            set { SetValue(IlLadderControllerProperty, value); }
        }

        #endregion Properties
        #region DependencyProperties

        public static readonly DependencyProperty UserFunctionBlockNamesProperty = DependencyProperty.Register(
            "UserFunctionBlockNames", typeof(ObservableCollection<MenuItem>),
            typeof(ProgramEditorToolbarBase), new PropertyMetadata(null));

        public static readonly DependencyProperty IlLadderControllerProperty = DependencyProperty.Register(
            "IlLadderController", typeof(IlLadderController),
            typeof(ProgramEditorToolbarBase), new PropertyMetadata(null)
            );

        #endregion  DependencyProperties

        #region ctor

        public ProgramEditorToolbarBase()
        {
            // Each instance gets its own collection here, because the registered metadata default
            // is null and UpdateUserFunctionBlockNames clears and refills this collection in
            // place.
            UserFunctionBlockNames = new ObservableCollection<MenuItem>();

            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion ctor

        #region overridables

        /// <summary>
        /// Key of the DataTemplate that OnLoaded loads; derived toolbars must return the key of an
        /// existing resource, since FindResource throws when no resource matches.
        /// </summary>
        protected virtual string ToolbarTemplateName
        {
            get { return String.Empty; }
        }

        #endregion overridables

        #region eventHandling

        protected void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            PouView pouView = TreeHelper.FindVisualAncestor<PouView>(this);

            if (pouView != null)
            {
                //////////////////////////////////////////////////////////////////////////
                /// Adding the toolbar to the POU view as an adorner, replacing the first existing one.
                /// A UserControl is used to hold the content loaded from the toolbar's DataTemplate.
                //////////////////////////////////////////////////////////////////////////

                // getting the adorner layer
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(pouView);

                if (adornerLayer != null)
                {
                    Adorner[] adorners = adornerLayer.GetAdorners(pouView);
                    // Only the first adorner found on the view is removed before the new container
                    // is added; any further adorners stay in place.
                    if ((adorners != null) && (adorners.Length > 0))
                    {
                        adornerLayer.Remove(adorners[0]);
                    }

                    // get the DataTemplate for toolbar.
                    DataTemplate template = (DataTemplate)this.FindResource(ToolbarTemplateName);

                    // create an UserControl that keeps around the DataTemplate
                    // this object has to be added to the visual tree
                    UserControl userControl = new UserControl
                    {
                        Content = template.LoadContent()
                    };

                    AdornerContainer container = new AdornerContainer(pouView, userControl);
                    adornerLayer.Add(container);
                }
            }

            // These subscriptions are made even when no PouView ancestor or adorner layer was
            // found, and OnUnloaded removes exactly the same set.
            CurrentProject.NewProjectLoaded += OnNewProjectLoaded;
            CurrentProject.NewProjectLoading += OnNewProjectLoading;
            CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.CollectionChanged += UserFunctionBlocksOnCollectionChanged;

            GotKeyboardFocus += OnGotKeyboardFocus;
            LostKeyboardFocus += OnLostKeyboardFocus;

            // Each existing block is watched on its own so renames and object changes refresh the
            // menu; blocks added later are wired in UserFunctionBlocksOnCollectionChanged.
            foreach (UserFunctionBlockPou userFunctionBlockPou in CurrentProject.SoftwareConfiguration.UserFunctionBlockPous)
            {
                userFunctionBlockPou.PropertyChanged += UserFunctionBlockPouOnPropertyChanged;
            }

            UpdateUserFunctionBlockNames();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CurrentProject.NewProjectLoaded -= OnNewProjectLoaded;
            CurrentProject.NewProjectLoading -= OnNewProjectLoading;
            CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.CollectionChanged -= UserFunctionBlocksOnCollectionChanged;

            GotKeyboardFocus -= OnGotKeyboardFocus;
            LostKeyboardFocus -= OnLostKeyboardFocus;

            foreach (UserFunctionBlockPou userFunctionBlockPou in CurrentProject.SoftwareConfiguration.UserFunctionBlockPous)
            {
                userFunctionBlockPou.PropertyChanged -= UserFunctionBlockPouOnPropertyChanged;
            }
        }

        private void OnNewProjectLoading(object sender, ProjectLoadedEventArgs e)
        {
            // Detaches from the collection and blocks that CurrentProject exposes before loading
            // proceeds, so objects of the project being left keep no handlers; OnNewProjectLoaded
            // attaches to the new ones.
            CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.CollectionChanged -= UserFunctionBlocksOnCollectionChanged;

            foreach (UserFunctionBlockPou userFunctionBlockPou in CurrentProject.SoftwareConfiguration.UserFunctionBlockPous)
            {
                userFunctionBlockPou.PropertyChanged -= UserFunctionBlockPouOnPropertyChanged;
            }
        }

        private void OnNewProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.CollectionChanged += UserFunctionBlocksOnCollectionChanged;

            foreach (UserFunctionBlockPou userFunctionBlockPou in CurrentProject.SoftwareConfiguration.UserFunctionBlockPous)
            {
                userFunctionBlockPou.PropertyChanged += UserFunctionBlockPouOnPropertyChanged;
            }

            // Rebuilt here because the new project's blocks never passed through the collection
            // handler.
            UpdateUserFunctionBlockNames();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // If a ladderController exist... :
            if (IlLadderController != null)
            {
                //... unsubscribe from its events
                IlLadderController.OpenLadderMenuRequested -= OnOpenMenuRequested;
            }

            // Reset the ladderController
            IlLadderController = DataContext as IlLadderController;

            if (IlLadderController != null)
            {
                IlLadderController.OpenLadderMenuRequested += OnOpenMenuRequested;
            }
        }


        public void UserFunctionBlockPouOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a rename or a change to the block's objects rebuilds the menu; any other
            // property change is ignored.
            if (e.PropertyName.Equals("Name") || e.PropertyName.Equals("UserFunctionBlockObjects"))
            {
                UpdateUserFunctionBlockNames();
            }
        }

        public void UserFunctionBlocksOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset carries no OldItems or NewItems, so for it this handler neither rewires
            // per-block handlers nor rebuilds the menu.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                return;
            }

            // A Move lists the same block in both OldItems and NewItems; removing and then adding
            // leaves that block with a single subscription, as before.
            if (e.OldItems != null)
            {
                foreach (UserFunctionBlockPou oldItem in e.OldItems)
                {
                    oldItem.PropertyChanged -= UserFunctionBlockPouOnPropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (UserFunctionBlockPou newItem in e.NewItems)
                {
                    newItem.PropertyChanged += UserFunctionBlockPouOnPropertyChanged;
                }
            }
            UpdateUserFunctionBlockNames();
        }

        private void OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // GotKeyboardFocus and LostKeyboardFocus are routed, so they also fire when focus
            // moves to or from elements inside the toolbar, keeping the workspace controller's
            // toolbar-focus state current.
            ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().SetToolbarFocus(false);
        }

        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().SetToolbarFocus(true);
        }

        /// <summary>
        /// Rebuilds the whole menu instead of patching it. KeyUp handlers are first detached from
        /// the discarded items so they keep no reference to this control, then one checkable item
        /// per block is created in name order; blocks named B and A end up as A, then B.
        /// </summary>
        public void UpdateUserFunctionBlockNames()
        {

            foreach (MenuItem userFunctionBlockName in UserFunctionBlockNames)
            {
                userFunctionBlockName.KeyUp -= OnMenuItemKeyUp;
            }

            UserFunctionBlockNames.Clear();

            var orderedUserFunctionBlocks = CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.OrderBy(udfb => udfb.Name);

            Style textBlockStyle = null;
            // The style resource is looked up only when at least one item will be created; with no
            // blocks there is no lookup and the list stays empty.
            if (orderedUserFunctionBlocks.Any())
            {
                textBlockStyle = this.FindResource("ToolbarMenuItemTextBlockStyle") as Style;
            }

            foreach (var udfb in orderedUserFunctionBlocks)
            {
                MenuItem menuItem = new MenuItem();

                TextBlock textBlock = new TextBlock { Text = udfb.Name };

                // The as cast yields null when the resource is not a Style, and the TextBlock then
                // keeps its default look.
                if (textBlockStyle != null)
                {
                    textBlock.Style = textBlockStyle;
                }

                menuItem.Header = textBlock;

                menuItem.IsCheckable = true;

                HelpProperty.SetSectionId(menuItem, "TaskUdfb");

                menuItem.KeyUp += OnMenuItemKeyUp;

                menuItem.ToolTip = new ToolTip { Content = LocalizationResources.tooltipUserFunctionBlock };

                // IsChecked is recomputed whenever the controller's SelectedTool or this item's
                // Header changes; the converter gets both values plus the UserFunctionBlock
                // element type. Because the source is this control, replacing IlLadderController
                // also re-evaluates every item.
                MultiBinding binding = new MultiBinding { Converter = new UserFunctionBlockToBooleanConverter(), ConverterParameter = ProgramElementTypes.UserFunctionBlock };
                Binding activeToolBinding = new Binding { Path = new PropertyPath("IlLadderController.SelectedTool"), Source = this };
                Binding headerBinding = new Binding { Path = new PropertyPath("Header"), Source = menuItem };
                binding.Bindings.Add(activeToolBinding);
                binding.Bindings.Add(headerBinding);

                BindingOperations.SetBinding(menuItem, MenuItem.IsCheckedProperty, binding);

                UserFunctionBlockNames.Add(menuItem);
            }
        }

        private void OnOpenMenuRequested(object sender, ProgramLadderToolbarEventArgs eventArgs)
        {
            ProgramEditorToolbarHelper.OpenMenu(this, eventArgs.LadderAction);
        }

        protected void OnMenuItemKeyUp(object sender, KeyEventArgs e)
        {
            // Handled takes the helper's result, so keys the helper does not handle keep bubbling
            // to parent elements.
            e.Handled = ProgramEditorToolbarHelper.HandleKeyUp(this, e.Key, sender as MenuItem);
        }
        #endregion eventHandling
    }
}
