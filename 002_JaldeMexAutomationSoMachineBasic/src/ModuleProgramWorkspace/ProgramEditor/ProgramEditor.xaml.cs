/*
 * Moves the Grafcet editor found in this control's visual tree out of its parent Grid into a
 * separate resizable window and back again, toggled by PopupHandlingCommand. Opening saves the
 * editor's size limits, puts the editor and its controller into popup mode, and subscribes to
 * presenter and Grafcet controller changes so the selection made inside the window is mirrored
 * into the presenter's SelectedPouController. Closing, whether started by the command or by the
 * window itself, unsubscribes, restores the saved sizes and re-adds the editor to the remembered
 * Grid. The window size is kept in static fields, so the next popup opens at the last size, even
 * from another instance. A context menu handler also hands the menu this control's DataContext and
 * refreshes the presenter's clipboard types.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;


using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;

using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor
{
    /// <summary>
    /// Logique d'interaction pour ProgramEditor.xaml
    /// </summary>
    public partial class ProgramEditor : UserControl
    {

        public ProgramEditor()
        {
            this.InitializeComponent();
            // Lets the control take keyboard focus itself.
            this.Focusable = true;
        }



        private ICommand _popupHandlingCommand;
        /// <summary>
        /// The command is created on first access and reused afterwards, so every binding gets the
        /// same instance.
        /// </summary>
        public ICommand PopupHandlingCommand
        {
            get
            {
                if (_popupHandlingCommand == null)
                    _popupHandlingCommand = new Abt.Controls.SciChart.ActionCommand(HandleGrafcetPopupCommandExecute);

                return _popupHandlingCommand;
            }
        }


        /// <summary>
        /// The menu gets this control's DataContext so its bindings reach the presenter, and
        /// clipboard types are refreshed just before it shows; nothing happens if the sender has no
        /// ContextMenu.
        /// </summary>
        private void OnPouContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement contextMenuSource = (FrameworkElement)sender;
            if (contextMenuSource != null && contextMenuSource.ContextMenu != null)
            {
                contextMenuSource.ContextMenu.DataContext = DataContext;
                ProgramWorkspacePresenter presenter = DataContext as ProgramWorkspacePresenter;
                if (presenter != null)
                    presenter.RefreshClipboardTypes();
            }
        }


        #region Grafcet popup management

        /// <summary>
        /// Size values of the editor captured when it enters the popup and written back when it
        /// returns to the Grid.
        /// </summary>
        private double _grafcetEditorWidthBeforePopup;
        private double _grafcetEditorMaxWidthBeforePopup;
        private double _grafcetEditorHeightBeforePopup;
        private double _grafcetEditorMaxHeightBeforePopup;
        /// <summary>
        /// Static, so a resized popup size survives closing and is shared by all ProgramEditor
        /// instances; 1024 by 768 is only the starting size.
        /// </summary>
        private static double _grafcetPopupWidth = 1024;
        private static double _grafcetPopupHeight = 768;
        /// <summary>
        /// The Grafcet controller currently tied to the open popup, whose PropertyChanged
        /// subscription must be removed when the popup closes or the presenter switches Grafcet.
        /// </summary>
        private PouController _backupGrafcetController;

        private PopupWindows _grafcetPopupWindows;
        /// <summary>
        /// The Grid the editor was taken from, used to put it back on close.
        /// </summary>
        private Grid _grid;
        /// <summary>
        /// A non-null window means a popup is open, so the same command opens and closes it.
        /// </summary>
        private void HandleGrafcetPopupCommandExecute()
        {
            if (_grafcetPopupWindows != null)
            {
                HandleGrafcetPopupClosing(false);
            }
            else
            {
                HandleGrafcetPopupOpening();
             }
        }

        private void HandleGrafcetPopupOpening()
        {
            // Only the first GrafcetEditor found under this control is moved; without one, the
            // command does nothing.
            GrafcetEditor grafcetEditor = TreeHelper.FindVisualChild<GrafcetEditor>(this);
            if (grafcetEditor != null)
            {
                //Stockage du MaxHeight de l'editeur Grafcet avant de l'integrer dans la popup
                _grafcetEditorHeightBeforePopup = grafcetEditor.Height;
                _grafcetEditorMaxHeightBeforePopup = grafcetEditor.MaxHeight;
                _grafcetEditorWidthBeforePopup = grafcetEditor.Width;
                _grafcetEditorMaxWidthBeforePopup = grafcetEditor.MaxWidth;

                grafcetEditor.PopupMode = true ;
                ((GrafcetController)grafcetEditor.PouController).PopupMode = true;
                // Remembered here because the presenter's selection can change while the popup is
                // open.
                _backupGrafcetController = ((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController;
                Grid parent = grafcetEditor.Parent as Grid;
                if (parent != null)
                {
                    _grid = parent;

                    // A WPF element can have only one logical parent, so the editor must leave the
                    // Grid before it becomes the window content.
                    parent.Children.Remove(grafcetEditor);

                    _grafcetPopupWindows = new PopupWindows
                    {
                        Owner = Application.Current.MainWindow
                        ,

                        WindowStyle = WindowStyle.None,
                        MinHeight = 400,
                        MinWidth = 722,
                        Height = _grafcetPopupHeight,
                        Width = _grafcetPopupWidth,
                        ResizeMode = ResizeMode.CanResize,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Title = LocalizationResources.GrafcetEditorPopupTitle,
                        PopupContent = grafcetEditor,
                        horizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto,
                        verticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto,
                    };

                    HelpSubscriptionHelper.SubscribeF1ToHelp(_grafcetPopupWindows);
             
                    _grafcetPopupWindows.SizeChanged += new System.Windows.SizeChangedEventHandler(_popupWindows_SizeChanged);
                    _grafcetPopupWindows.Closing += new System.ComponentModel.CancelEventHandler(_grafcetPopupWindows_Closing);

                    // A step selected in the workspace is handed to the Grafcet controller so the
                    // popup opens with that step selected.
                    if (((ProgramWorkspacePresenter)DataContext).SelectedPouController is StepPouController)
                    {
                        ((GrafcetController)((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController).SelectedPouController = ((ProgramWorkspacePresenter)DataContext).SelectedPouController;
                    }
 
                    ((ProgramWorkspacePresenter)DataContext).PropertyChanged += new PropertyChangedEventHandler(ProgramEditorDataContext_PropertyChanged);
                    ((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController.PropertyChanged += new PropertyChangedEventHandler(GrafcetPouController_PropertyChanged);

                    // Show is not modal, so the workspace stays usable while the popup is open.
                    _grafcetPopupWindows.Show();

                    // Setting null and then the saved value again makes the property pass through
                    // a different value, so even a setter that only notifies on real changes still
                    // notifies, and GrafcetPouController_PropertyChanged pushes the selection to
                    // the presenter.
                    PouController temp = ((GrafcetController)((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController).SelectedPouController;
                    
                    if (temp !=null)
                    {
                        ((GrafcetController)((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController).SelectedPouController = null;
                        ((GrafcetController)((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController).SelectedPouController = temp;
                    }



                    

                }
                
            }
        }

        /// <summary>
        /// Follows a Grafcet switch in the presenter while the popup is open; the inequality check
        /// ignores notifications that keep the same controller. The old controller leaves popup
        /// mode and loses its handler, and a selection that is not a GrafcetController closes the
        /// popup instead.
        /// </summary>
        void ProgramEditorDataContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedGrafcetController" && _backupGrafcetController != ((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController)
            {
                if (_backupGrafcetController != null && _backupGrafcetController is GrafcetController)
                {
                    _backupGrafcetController.PropertyChanged -= new PropertyChangedEventHandler(GrafcetPouController_PropertyChanged);
                    ((GrafcetController)_backupGrafcetController).PopupMode = false;
                }

                if (!(((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController is GrafcetController))
                {
                    HandleGrafcetPopupClosing(false);
                    return;
                }

                _backupGrafcetController = ((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController;
                ((GrafcetController)_backupGrafcetController).PopupMode = true;

                ((GrafcetController)_backupGrafcetController).SelectedPouController = ((ProgramWorkspacePresenter)DataContext).SelectedPouController as StepPouController;

                _backupGrafcetController.PropertyChanged += new PropertyChangedEventHandler(GrafcetPouController_PropertyChanged);

            }
        }

        /// <summary>
        /// When the Grafcet's inner selection changes, the presenter gets that POU, or the Grafcet
        /// controller itself when the inner selection is null, so clearing a step selects the whole
        /// Grafcet.
        /// </summary>
        void GrafcetPouController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedPouController" && _grafcetPopupWindows != null && ((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController != null)
            {
                PouController selectedPouController = ((GrafcetController)((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController).SelectedPouController ?? ((ProgramWorkspacePresenter)DataContext).SelectedGrafcetController;
                ((ProgramWorkspacePresenter)DataContext).SelectedPouController = selectedPouController;

            }
        }


        /// <summary>
        /// Reached both when the user closes the window and through the Close call in
        /// HandleGrafcetPopupClosing.
        /// </summary>
        void _grafcetPopupWindows_Closing(object sender, CancelEventArgs e)
        {
            HandleGrafcetPopupClosing(true);
        }

        /// <summary>
        /// With false, Close raises Closing, which calls back here with true; the full teardown
        /// therefore runs once, inside the window's Closing event.
        /// </summary>
        private void HandleGrafcetPopupClosing(bool closedFromWindow)
        {

            if (_grafcetPopupWindows != null)
            {
                if (!closedFromWindow)
                {
                    _grafcetPopupWindows.Close();
                    return;
                }

                // Taken before PopupContent is cleared, since the editor must be released from the
                // window before it can be added back to the Grid.
                FrameworkElement grafnetEditor = _grafcetPopupWindows.PopupContent;
                ((GrafcetEditor)grafnetEditor).PopupMode = false;
                if (_backupGrafcetController != null && _backupGrafcetController is GrafcetController)
                {
                    ((GrafcetController)_backupGrafcetController).PopupMode = false;
                    _backupGrafcetController.PropertyChanged -= new PropertyChangedEventHandler(GrafcetPouController_PropertyChanged);
                }

                _grafcetPopupWindows.SizeChanged -= new System.Windows.SizeChangedEventHandler(_popupWindows_SizeChanged);
                _grafcetPopupWindows.Closing -= new System.ComponentModel.CancelEventHandler(_grafcetPopupWindows_Closing);
                ((ProgramWorkspacePresenter)DataContext).PropertyChanged -= new PropertyChangedEventHandler(ProgramEditorDataContext_PropertyChanged);

                //Reinjection ds onglet du Grafcet Editor "PopupContent" et retour à la taille initiale
                _grafcetPopupWindows.PopupContent = null;
                grafnetEditor.MaxHeight = _grafcetEditorMaxHeightBeforePopup;
                grafnetEditor.Height = _grafcetEditorHeightBeforePopup;
                grafnetEditor.MaxWidth = _grafcetEditorMaxWidthBeforePopup;
                grafnetEditor.Width = _grafcetEditorWidthBeforePopup;

                // Cleared before the editor is re-added, so a later command opens a new popup
                // instead of trying to close this one.
                _grafcetPopupWindows = null;

                _backupGrafcetController = null;

                _grid.Children.Add(grafnetEditor);



                                // The same null-then-restore step as on opening, so views bound to
                                // SelectedPouController refresh now that the editor is back in the
                                // workspace.
                                PouController temp = ((ProgramWorkspacePresenter)DataContext).SelectedPouController;
                    ((ProgramWorkspacePresenter)DataContext).SelectedPouController = null;
                    ((ProgramWorkspacePresenter)DataContext).SelectedPouController = temp;

            }

        }

        /// <summary>
        /// Records the current window size for the next popup and keeps the editor inside the
        /// window frame; a 1024 by 768 window limits the editor to 959 by 668.
        /// </summary>
        void _popupWindows_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            _grafcetPopupHeight = _grafcetPopupWindows.ActualHeight;

            _grafcetPopupWidth = _grafcetPopupWindows.ActualWidth;

            _grafcetPopupWindows.PopupContent.MaxWidth = _grafcetPopupWidth - 65;

            _grafcetPopupWindows.PopupContent.MaxHeight = _grafcetPopupHeight - 100;
        }



        #endregion
    }
}
