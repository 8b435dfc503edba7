/*
 * Hosts up to three property panes in a WPF grid and shows, in each pane, the property view the
 * program workspace presenter has open at that index. When the data context becomes a
 * ProgramWorkspacePresenter, the control hands itself to the presenter as its properties view and
 * listens for its property changes. Every relevant change re-runs the pane visibility pass.
 * PropertyPosition stacks the grid's first three children as rows or places them side by side as
 * columns. BringItemIntoView lets the presenter scroll to an item in a grid control inside the
 * panes and select it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Interaction logic for ModuleProgramDataProperties.xaml
    /// </summary>
    public partial class ModuleProgramDataProperties : UserControl, IProgramDataPropertiesView
    {
        #region Properties
        public static readonly DependencyProperty PropertyPositionProperty =
            DependencyProperty.Register("PropertyPosition", typeof(PropertyPosition), typeof(ModuleProgramDataProperties), new PropertyMetadata(PropertyPosition.Horizontal));

        /// <summary>
        /// Setting this property also rearranges the grid, and that work is done in this wrapper's
        /// setter, after SetValue.
        /// </summary>
        public PropertyPosition PropertyPosition
        {
            get { return (PropertyPosition)GetValue(PropertyPositionProperty); }
            set
            {
                SetValue(PropertyPositionProperty, value);
                // DataPropertiesGrid must have at least three children, or the indexing below
                // throws.
                UIElementCollection ctrls = DataPropertiesGrid.Children;

                // Vertical puts child i in row i, spanning all three columns. Horizontal puts
                // child i in column i, spanning all three rows.
                if (value == PropertyPosition.Vertical)
                {
                    // vertical = show as tab
                    Grid.SetRow(ctrls[0], 0);
                    Grid.SetRow(ctrls[1], 1);
                    Grid.SetRow(ctrls[2], 2);

                    Grid.SetColumn(ctrls[0], 0);
                    Grid.SetColumn(ctrls[1], 0);
                    Grid.SetColumn(ctrls[2], 0);

                    Grid.SetColumnSpan(ctrls[0], 3);
                    Grid.SetColumnSpan(ctrls[1], 3);
                    Grid.SetColumnSpan(ctrls[2], 3);

                    Grid.SetRowSpan(ctrls[0], 1);
                    Grid.SetRowSpan(ctrls[1], 1);
                    Grid.SetRowSpan(ctrls[2], 1);
                }
                else
                {
                    // if we make propertypositi on horizontal => show as window
                    Grid.SetColumn(ctrls[0], 0);
                    Grid.SetColumn(ctrls[1], 1);
                    Grid.SetColumn(ctrls[2], 2);

                    Grid.SetRow(ctrls[0], 0);
                    Grid.SetRow(ctrls[1], 0);
                    Grid.SetRow(ctrls[2], 0);

                    Grid.SetRowSpan(ctrls[0], 3);
                    Grid.SetRowSpan(ctrls[1], 3);
                    Grid.SetRowSpan(ctrls[2], 3);

                    Grid.SetColumnSpan(ctrls[0], 1);
                    Grid.SetColumnSpan(ctrls[1], 1);
                    Grid.SetColumnSpan(ctrls[2], 1);
                }
            }
        }

        public static readonly DependencyProperty PopupModeProperty =
            DependencyProperty.Register("PopupMode", typeof(bool), typeof(ModuleProgramDataProperties), new PropertyMetadata(false));

        public bool PopupMode
        {
            get { return (bool)GetValue(PopupModeProperty); }
            set { SetValue(PopupModeProperty, value); }
        }

        public static readonly DependencyProperty PopupHandlingCommandProperty =
           DependencyProperty.Register("PopupHandlingCommand", typeof(ICommand), typeof(ModuleProgramDataProperties), new PropertyMetadata(null));

        public ICommand PopupHandlingCommand
        {
            get { return (ICommand)GetValue(PopupHandlingCommandProperty); }
            set { SetValue(PopupHandlingCommandProperty, value); }
        }

        #endregion

        #region Constructor
        public ModuleProgramDataProperties()
        {
            InitializeComponent();

            // Registration with the presenter happens on this event, not in the constructor.
            DataContextChanged += OnDataContextChanged;
        }

        ///<summary>
        /// When data context is changed, register to the new presenter
        ///</summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // register to the new presenter
            var presenter = e.NewValue as ProgramWorkspacePresenter;
            // A data context that is not a ProgramWorkspacePresenter is ignored.
            if (presenter != null)
            {
                // Gives the presenter this control through IProgramDataPropertiesView.
                presenter.UpdateProgramDataPropertiesView(this);
                presenter.PropertyChanged += OnPresenterPropertyChanged;
                // Syncs the panes with views that were already open before this control
                // subscribed.
                ShowDisplayedViews(presenter);
            }
        }

        /// <summary>
        /// The property views opened, closed or refreshed: each pane shows the view open at its index.
        /// </summary>
        private void OnPresenterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only these three property names trigger a refresh.
            if (e.PropertyName == "Title" || e.PropertyName == "CloseView" || e.PropertyName == "DisplayedViews")
            {
                // The sender is the presenter subscribed to in OnDataContextChanged, so the cast
                // holds.
                ShowDisplayedViews((ProgramWorkspacePresenter)sender);
            }
        }

        /// <summary>
        /// In each pane only the property view open at that index is visible.
        /// </summary>
        private void ShowDisplayedViews(ProgramWorkspacePresenter presenter)
        {
            // The pane count is fixed at three. Each pane's Content must be a Grid, or the cast
            // below throws.
            var panes = new[] { ContentControl1, ContentControl2, ContentControl3 };
            for (int i = 0; i < panes.Length; i++)
            {
                // With two open views, panes 0 and 1 take the types of DisplayedViews[0] and [1].
                // Pane 2 gets None, so every child whose type differs from None is collapsed.
                var shown = i < presenter.DisplayedViews.Count ? presenter.DisplayedViews[i].Item1 : WorkspaceViewType.None;
                // Each child of a pane grid is cast to FrameworkElement.
                foreach (FrameworkElement view in ((Grid)panes[i].Content).Children)
                {
                    // A child is visible only when its view type equals the pane's chosen type;
                    // all other children are collapsed.
                    view.Visibility = ViewTypeOf(view) == shown ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The property view a pane's view stands for; the user function (block) views are opened
        /// with their unit.
        /// </summary>
        private static WorkspaceViewType ViewTypeOf(FrameworkElement view)
        {
            // The checks run in order, and the first match decides the view type.
            if (view is Debug.ProgramDebugView)
            {
                return WorkspaceViewType.ProgramDebug;
            }
            if (view is CrossReferences.CrossReferencesView)
            {
                return WorkspaceViewType.CrossReferenceView;
            }
            if (view is ElementProperties.ElementPropertiesView)
            {
                // ElementPropertiesView maps to AddDdtEntityView.
                return WorkspaceViewType.AddDdtEntityView;
            }
            if (view is Symbols.SymbolListView)
            {
                return WorkspaceViewType.SymbolList;
            }
            // Any element that matched none of the checks above and is not UserFunctionProperties
            // counts as UserFunctionBlock.
            return view is ProgramEditor.UserFunction.UserFunctionProperties ? WorkspaceViewType.UserFunction : WorkspaceViewType.UserFunctionBlock;
        }
        #endregion

        #region Bring item into view of the data grid
        public void BringItemIntoView(IDataConfigurationViewModel item)
        {
            var view = TreeHelper.FindVisualChild<JaldeMex.CustomerSoftware.Pace.CSGridControl.GridControl>(this);
            // If no grid control is found, nothing happens.
            if (view != null)
            {
                // The item is scrolled into view first and then made the selected item.
                view.BringItemIntoView(item);
                view.SelectedItem = item;
            }
        }
        #endregion
    }
}
