/*
 * Shows a modal popup comparing two projects. ShowComparison builds a fixed-size window and hosts
 * a new view in it, with a presenter made from the two project descriptors and their prefixes,
 * then blocks until the window closes. Four expanders (IL, hardware, software, display) act as an
 * accordion: opening one closes the rest, and closing the open one is undone. The ShowDifferences
 * property swaps a filter on the six IL list views and then sets ShowAllGroup, which opens or
 * closes the group expanders inside them. Column widths are shared out evenly on load and whenever
 * an expander opens.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ProjectComparison;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects
{
    public partial class CompareProjectsView : ICompareProjectsView
    {
        #region Properties

        /// <summary>
        /// Defaults to false, so every IL line shows until the property is set.
        /// </summary>
        public static readonly DependencyProperty ShowDifferencesProperty = DependencyProperty.Register(
            "ShowDifferences",
            typeof (bool),
            typeof (CompareProjectsView),
            new UIPropertyMetadata(false, OnShowDifferencesChangedCallback));

        public bool ShowDifferences
        {
            get { return (bool) GetValue(ShowDifferencesProperty); }
            set { SetValue(ShowDifferencesProperty, value); }
        }

        private static void OnShowDifferencesChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The previous override cursor is saved so the wait cursor lasts only while the views
            // are refiltered.
            var currentCursor = SECursor.OverrideCursor;
            SECursor.OverrideCursor = Cursors.Wait;
            var sender = d as CompareProjectsView;
            if (sender != null)
            {
                // GetDefaultView returns null for a list whose ItemsSource is null, so such
                // entries are dropped by the Where below.
                var collectionViews = new List<CollectionView>
                {
                    CollectionViewSource.GetDefaultView(sender.MastIlListView.ItemsSource) as CollectionView,
                    CollectionViewSource.GetDefaultView(sender.FastIlListView.ItemsSource) as CollectionView,
                    CollectionViewSource.GetDefaultView(sender.EventIlListView.ItemsSource) as CollectionView,
                    CollectionViewSource.GetDefaultView(sender.FreeIlListView.ItemsSource) as CollectionView,
                    CollectionViewSource.GetDefaultView(sender.UserFunctionIlListView.ItemsSource) as CollectionView,
                    CollectionViewSource.GetDefaultView(sender.UserFunctionBlockIlListView.ItemsSource) as CollectionView
                };

                foreach (CollectionView view in collectionViews.Where(v => v != null))
                {
                    if (sender.ShowDifferences)
                    {
                        // The differences filter keeps only ReportIlLineDiff items whose sides are
                        // not equal. An item of any other type is hidden.
                        view.Filter = ShowDifferencesFilter;
                    }
                    else
                    {
                        view.Filter = ShowAllCodeFilter;
                    }
                    view.Refresh();
                }
                // A dependency property callback runs only when the value changes, so this reopens
                // the groups only if ShowAllGroup was false.
                sender.ShowAllGroup = true;
            }
            SECursor.OverrideCursor = currentCursor;
        }

        /// <summary>
        /// Defaults to true, matching groups that start expanded.
        /// </summary>
        public static readonly DependencyProperty ShowAllGroupProperty = DependencyProperty.Register(
            "ShowAllGroup",
            typeof (bool),
            typeof (CompareProjectsView),
            new UIPropertyMetadata(true, OnShowAllGroupChangedCallback));

        public bool ShowAllGroup
        {
            get { return (bool) GetValue(ShowAllGroupProperty); }
            set { SetValue(ShowAllGroupProperty, value); }
        }

        private static void OnShowAllGroupChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var currentCursor = SECursor.OverrideCursor;
            SECursor.OverrideCursor = Cursors.Wait;
            var sender = d as CompareProjectsView;
            if (sender != null)
            {
                var listViews = new List<ListView>
                {
                    sender.MastIlListView,
                    sender.FastIlListView,
                    sender.EventIlListView,
                    sender.FreeIlListView,
                    sender.UserFunctionIlListView,
                    sender.UserFunctionBlockIlListView
                };

                foreach (var listView in listViews)
                {
                    // Every Expander found in each IL list's visual tree takes the new value: true
                    // opens all groups, false closes them.
                    foreach (var expander in listView.FindVisualChildren<Expander>())
                    {
                        expander.IsExpanded = (bool) e.NewValue;
                    }
                }
            }
            SECursor.OverrideCursor = currentCursor;
        }

        public CompareProjectsPresenter Presenter { get; private set; }

        #endregion

        /// <summary>
        /// The popup is owned by the main window, centred on it and fixed at 900 by 750 with no
        /// resizing. F1 help is wired before ShowDialog, which blocks until the popup closes.
        /// </summary>
        public static void ShowComparison(ProjectDescriptor project1, string prefix1, ProjectDescriptor project2, string prefix2)
        {
            var popup = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Width = 900,
                Height = 750,
                Title = LocalizationResources.CompareProjectTitle
            };
            // The constructor is private, so this method is the only way to build the view.
            popup.PopupContent = new CompareProjectsView(popup, project1, prefix1, project2, prefix2);
            popup.SubscribeF1ToHelp();
            popup.ShowDialog();
        }

        private readonly PopupWindows _owner;

        private CompareProjectsView(PopupWindows owner, ProjectDescriptor project1, string prefix1, ProjectDescriptor project2, string prefix2)
        {
            _owner = owner;
            InitializeComponent();
            Presenter = new CompareProjectsPresenter(project1, prefix1, project2, prefix2);
            // The presenter gets this view as its callback target, and the same presenter serves
            // as the DataContext for the XAML bindings.
            Presenter.AttachedView = this;
            DataContext = Presenter;
            // Columns are sized on Loaded because ActualWidth is still zero before the first
            // layout pass.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ResizeInternalGridViews();
        }

        private void ResizeIlListView()
        {
            var listViews = new List<ListView> {MastIlListView, FastIlListView, EventIlListView, FreeIlListView, UserFunctionIlListView, UserFunctionBlockIlListView};
            foreach (ListView listView in listViews.Where(l => l != null))
            {
                // Leaves 50 pixels of slack and splits the rest evenly, rounding up. For example,
                // a list 850 wide with 3 columns gives 800 / 3 = 266.67, so each column becomes
                // 267. A list not yet laid out gives -50 and is skipped.
                var desiredWidth = listView.ActualWidth - 50;
                if (desiredWidth > 0)
                {
                    var gridView = listView.View as GridView;
                    if (gridView != null)
                    {
                        foreach (GridViewColumn column in gridView.Columns)
                        {
                            column.Width = Math.Ceiling(desiredWidth / gridView.Columns.Count);
                        }
                    }
                }
            }
        }

        private void ResizeListBox(ListBox listBox)
        {
            if (listBox != null)
            {
                foreach (ListView listView in listBox.FindVisualChildren<ListView>())
                {
                    // Uses the wider of the inner list view and the list box, minus 70. For
                    // example, a list box 600 wide around a list view 550 wide gives 530, so 2
                    // columns get 265 each.
                    var desiredWidth = Math.Max(listView.ActualWidth, listBox.ActualWidth) - 70;
                    if (desiredWidth > 0)
                    {
                        var gridView = listView.View as GridView;
                        if (gridView != null)
                        {
                            foreach (GridViewColumn column in gridView.Columns)
                            {
                                column.Width = Math.Ceiling(desiredWidth / gridView.Columns.Count);
                            }
                        }
                    }
                }
            }
        }

        #region Expanders and ListViews Event Handling and  Colmuns Adaptation

        /// <summary>
        /// Closing the open section is reversed, so one section always stays open. OnExpanded is
        /// detached from all four expanders first, so reopening the sender does not collapse the
        /// others or resize columns. It is reattached afterwards.
        /// </summary>
        private void OnCollapsed(object sender, RoutedEventArgs e)
        {
            var expander = sender as Expander;
            if (expander != null)
            {
                if (IlExpander != null)
                {
                    IlExpander.Expanded -= OnExpanded;
                }
                if (HardwareExpander != null)
                {
                    HardwareExpander.Expanded -= OnExpanded;
                }
                if (SoftwareExpander != null)
                {
                    SoftwareExpander.Expanded -= OnExpanded;
                }
                if (DisplayExpander != null)
                {
                    DisplayExpander.Expanded -= OnExpanded;
                }

                expander.IsExpanded = true;

                if (IlExpander != null)
                {
                    IlExpander.Expanded += OnExpanded;
                }
                if (HardwareExpander != null)
                {
                    HardwareExpander.Expanded += OnExpanded;
                }
                if (SoftwareExpander != null)
                {
                    SoftwareExpander.Expanded += OnExpanded;
                }
                if (DisplayExpander != null)
                {
                    DisplayExpander.Expanded += OnExpanded;
                }
            }
        }

        /// <summary>
        /// Both handlers are detached from all four expanders, so setting them closed does not fire
        /// OnCollapsed (which would reopen them) or re-enter this method. Every section, the sender
        /// included, is closed, then only the sender is reopened. For example, with IL open,
        /// opening Hardware leaves only Hardware expanded, and the resize then touches only its
        /// list box.
        /// </summary>
        private void OnExpanded(object sender, RoutedEventArgs e)
        {
            var expander = sender as Expander;
            if (expander != null)
            {
                if (IlExpander != null)
                {
                    IlExpander.Collapsed -= OnCollapsed;
                    IlExpander.Expanded -= OnExpanded;
                    IlExpander.IsExpanded = false;
                }
                if (HardwareExpander != null)
                {
                    HardwareExpander.Collapsed -= OnCollapsed;
                    HardwareExpander.Expanded -= OnExpanded;
                    HardwareExpander.IsExpanded = false;
                }
                if (SoftwareExpander != null)
                {
                    SoftwareExpander.Collapsed -= OnCollapsed;
                    SoftwareExpander.Expanded -= OnExpanded;
                    SoftwareExpander.IsExpanded = false;
                }
                if (DisplayExpander != null)
                {
                    DisplayExpander.Collapsed -= OnCollapsed;
                    DisplayExpander.Expanded -= OnExpanded;
                    DisplayExpander.IsExpanded = false;
                }

                expander.IsExpanded = true;

                if (IlExpander != null)
                {
                    IlExpander.Collapsed += OnCollapsed;
                    IlExpander.Expanded += OnExpanded;
                }
                if (HardwareExpander != null)
                {
                    HardwareExpander.Collapsed += OnCollapsed;
                    HardwareExpander.Expanded += OnExpanded;
                }
                if (SoftwareExpander != null)
                {
                    SoftwareExpander.Collapsed += OnCollapsed;
                    SoftwareExpander.Expanded += OnExpanded;
                }
                if (DisplayExpander != null)
                {
                    DisplayExpander.Collapsed += OnCollapsed;
                    DisplayExpander.Expanded += OnExpanded;
                }
                ResizeInternalGridViews();
            }
        }

        /// <summary>
        /// Selects the tab as soon as the mouse button goes down on it.
        /// </summary>
        private void OnTabItemMouseDown(object sender, MouseButtonEventArgs e)
        {
            var tabItem = sender as TabItem;
            if (tabItem != null)
            {
                tabItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Only open sections are resized. The IL section covers the six IL list views, and each
        /// other section covers its configuration list box.
        /// </summary>
        private void ResizeInternalGridViews()
        {
            if (IlExpander != null && IlExpander.IsExpanded)
            {
                ResizeIlListView();
            }

            if (SoftwareExpander != null && SoftwareExpander.IsExpanded)
            {
                ResizeListBox(ConfigurationSoftwareListBox);
            }

            if (HardwareExpander != null && HardwareExpander.IsExpanded)
            {
                ResizeListBox(ConfigurationHardwareListBox);
            }

            if (DisplayExpander != null && DisplayExpander.IsExpanded)
            {
                ResizeListBox(ConfigurationDisplayListBox);
            }
        }

        #endregion

        private static bool ShowDifferencesFilter(object item)
        {
            var ilReportLine = item as ReportIlLineDiff;
            return ilReportLine != null && !ilReportLine.AreEqual();
        }

        /// <summary>
        /// Accepts every item, which removes the effect of the differences filter.
        /// </summary>
        private static bool ShowAllCodeFilter(object item)
        {
            return true;
        }

        #region ICommonView Implementation

        public void Display(string message, string title, InformationLevel level)
        {
            // Messages go straight to a dialog box. Questions are not supported and throw.
            DialogBoxHelper.Display(message, title, level);
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new NotSupportedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // Reports are shown with the application's main window as owner, not the comparison
            // popup.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        public string GetEnumStringValue(Enum enumeration)
        {
            // Labels come from the configuration-type converter, called with true as its
            // parameter. A result that is not a string comes back as null.
            return new ConfigurationTypeToHeaderLabelConverter().Convert(enumeration, typeof (Enum), true, CultureInfo.CurrentCulture) as string;
        }

        public string SaveToFilePath()
        {
            var saveFileDialog = new SaveFileDialog
            {
                CheckFileExists = false,
                CheckPathExists = true,
                ValidateNames = true,
                AddExtension = true,
                DefaultExt = ExcelFileHelper.DefaultExtension,
                Filter = LocalizationResources.ExcelFilesFilter + " (*" + ExcelFileHelper.DefaultExtension + ")|*" + ExcelFileHelper.DefaultExtension
            };
            var dialogResult = saveFileDialog.ShowDialog();
            // Focus returns to the view after the dialog closes.
            Focus();
            // A cancelled dialog returns null. A chosen name that already ends with the Excel
            // extension, in any letter case, is kept as is. Otherwise the extension is appended.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                var filePath = saveFileDialog.FileName;
                if (!filePath.EndsWith(ExcelFileHelper.DefaultExtension, true, CultureInfo.CurrentCulture))
                {
                    filePath += ExcelFileHelper.DefaultExtension;
                }
                return filePath;
            }
            return null;
        }

        #endregion
    }
}
