/*
 * Gathers several WPF pieces of the workspace and properties UI: static predicates and small
 * capture classes that the program workspace presenter uses to filter ladder elements and
 * instruction lines, a protection-right user control with two dependency properties, and three
 * one-way binding converters. AskPassword builds a modal password prompt by wiring a PasswordView,
 * a popup window and a PasswordLockPresenter together. It then blocks on ShowDialog and reads the
 * view's Unlocked flag, which Unlock or Cancel set before closing the popup.
 * MonitoringValueToColorConverter turns a monitored value, its address and an element type into a
 * Visibility. BookmarkItemViewModel mirrors a DevExpress bookmark tree as nested, change-notifying
 * view models.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
	using System;
	using System.Linq;
	using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
	using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
	using System.Collections.ObjectModel;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Controls;
	using JaldeMex.Automation.SoMachineBasic.Entities.Program;
	using Xceed.Wpf.DataGrid;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
		/// <summary>
		/// An element counts as editable unless it is an Operate, an EmptyCell or a HorizontalLink;
		/// every other element type passes.
		/// </summary>
		private static bool IsEditableElementType(LadderElementViewModel elem)
		{
			return elem.ElementType != ProgramElementTypes.Operate
				&& elem.ElementType != ProgramElementTypes.EmptyCell
				&& elem.ElementType != ProgramElementTypes.HorizontalLink;
		}

		private static LadderEntity ToLadderEntity(LadderElementViewModel ladderElement)
		{
			// The entity is cast to EntityId to read its Id, so an entity of any other type makes
			// the cast throw InvalidCastException; the Id is passed alongside the entity as a
			// nullable Guid.
			return new LadderEntity(ladderElement.Entity, new System.Nullable<System.Guid>(((JaldeMex.Automation.SoMachineBasic.Entities.EntityId)ladderElement.Entity).Id));
		}

		private static bool IsEditing(InstructionLineViewModel inst)
		{
			return inst.IsEditing;
		}

		/// <summary>
		/// True when the line is being edited or its comment is being edited; IsNotEditing is the
		/// exact negation of this.
		/// </summary>
		private static bool IsEditingOrEditingComment(InstructionLineViewModel inst)
		{
			if (!(inst.IsEditing))
			{
				return inst.IsEditingComment;
			}
			return true;
		}

		/// <summary>
		/// True only when neither the line nor its comment is being edited.
		/// </summary>
		private static bool IsNotEditing(InstructionLineViewModel inst)
		{
			if (!(inst.IsEditing))
			{
				return !inst.IsEditingComment;
			}
			return false;
		}

		/// <summary>
		/// True when any one of the three flags is set: editing, editing the comment, or selected.
		/// </summary>
		private static bool IsEditingOrSelected(InstructionLineViewModel inst)
		{
			if (!(inst.IsEditing))
			{
				if (!(inst.IsEditingComment))
				{
					return inst.IsSelected;
				}
			}
			return true;
		}

		private static bool IsFloating(LadderElementViewModel i)
		{
			return i.IsFloating;
		}

		/// <summary>
		/// Returns the same flag as IsFloating.
		/// </summary>
		private static bool IsFloatingElement(LadderElementViewModel i)
		{
			return i.IsFloating;
		}

        /// <summary>
        /// Captures a controller so that its predicates can be passed as delegates;
        /// ilLadderController must be assigned before either predicate runs, since both dereference
        /// it.
        /// </summary>
        private sealed class LadderControllerScope
        {
            public IlLadderController ilLadderController;
            public LadderControllerScope() { }

            public bool IsMovableFloatingElement(LadderElementViewModel elem)
            {
                // The element is movable only if it is floating, final, not a function block, and
                // its right edge stops short of the last column. For example, with ColumnCount 10,
                // Column 8 and Width 2 the edge is 10, so it is not movable; Column 7 gives 9, so
                // it is movable.
                return elem.IsFloating && elem.IsFinal && elem.IsFunctionBlock == false && !(elem.Column + elem.Width == this.ilLadderController.ColumnCount);
            }

            public bool IsInSelectedRung(LadderElementViewModel elem)
            {
                // Tests membership in the controller's currently selected rung, so SelectedRung
                // must be non-null when this is called.
                return this.ilLadderController.SelectedRung.LadderElements.Contains(elem);
            }
        }
        /// <summary>
        /// Pairs a controller scope with the element being dropped, so that a predicate can pick
        /// that element out of a collection.
        /// </summary>
        private sealed class DroppedElementScope
        {
            public ProgramWorkspacePresenter.LadderControllerScope controllerScope;
            public LadderElementViewModel droppedElement;
            public DroppedElementScope() { }

            public bool IsDroppedElement(LadderElementViewModel elem)
            {
                // Casting to object does not bypass an overridden Equals, because Equals is
                // virtual; elem itself must be non-null.
                return ((object)elem).Equals(droppedElement);
            }
        }
    }
}
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Controls
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using JaldeMex.Automation.SoMachineBasic.Entities;
	using System.Windows.Input;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
	using Xceed.Wpf.DataGrid;
	using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
	using System.Collections.ObjectModel;
	using System.Windows.Controls;
	public partial class ProjectProtectionRight : UserControl
	{
		#region Dependency Properties

		/// <summary>
		/// The default is the empty string, so the control shows no action name until one is bound
		/// or set.
		/// </summary>
		public static readonly DependencyProperty ActionNameProperty = DependencyProperty.Register("ActionName", typeof(string), typeof(ProjectProtectionRight), new UIPropertyMetadata(""));

		public string ActionName
		{
			get { return (string)GetValue(ActionNameProperty); }
			set { SetValue(ActionNameProperty, value); }
		}

		/// <summary>
		/// Defaults to false until it is bound or set.
		/// </summary>
		public static readonly DependencyProperty IsOperatorAllowedProperty = DependencyProperty.Register("IsOperatorAllowed", typeof(bool), typeof(ProjectProtectionRight), new UIPropertyMetadata(false));

		public bool IsOperatorAllowed
		{
			get { return (bool)GetValue(IsOperatorAllowedProperty); }
			set { SetValue(IsOperatorAllowedProperty, value); }
		}

		#endregion

		public ProjectProtectionRight()
		{
			InitializeComponent();
		}
	}
}
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Converters
{
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;

	public class BooleanToYesNoConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed bool; null or any other type makes the unboxing cast
			// throw.
			if (((bool)value))
			{
				return LocalizationResources.lblYes;
			}
			return LocalizationResources.lblNo;
		}

		/// <summary>
		/// ConvertBack
		/// </summary>
		/// <param name="value">value</param>
		/// <param name="targetType">targetType</param>
		/// <param name="parameter">parameter</param>
		/// <param name="culture">culture</param>
		/// <returns>value</returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Binding is one-way only; converting back throws NotSupportedException.
			throw new NotSupportedException();
		}
	}
}
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Converters
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;

	public class BooleanAndConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// OfType keeps only bool entries, so null, unset or non-bool values are ignored rather
			// than counted as false. For example, {true, "x", false} gives false and {true, null}
			// gives true, while an empty array or one with no bools gives true.
			return values.OfType<bool>().Aggregate(true, (current, value) => current && value);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword
{
	using System;
	using System.Windows;
	using System.Windows.Input;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleAskPassword;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
	using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
	using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
	using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
	using JaldeMex.Automation.SoMachineBasic.Entities;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
	using JaldeMex.Automation.SoMachineBasic.UI.Controls;

	/// <summary>
	/// Adds WPF commands on top of the base controller, which holds the password verifier and the
	/// apply and cancel handlers.
	/// </summary>
	public class PasswordLockPresenter : PasswordLockController, IBasePresenter
	{
		#region Fields

		private ICommand _applyCommand;
		private ICommand _cancelCommand;

        #endregion

		public PasswordLockPresenter(Func<string, bool> passwordVerifier)
			: base(passwordVerifier)
		{
		}

		#region Command

		public ICommand ApplyCommand
		{
			// Each command is created on first access and cached, so every later get returns the
			// same RelayCommand instance.
			get { return _applyCommand ?? (_applyCommand = new RelayCommand(ApplyCommandExecute)); }
		}

		public ICommand CancelCommand
		{
			get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelCommandExecute)); }
		}
        #endregion
    }
}
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleAskPassword;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
	public partial class PasswordView : System.Windows.Controls.UserControl, IPasswordView
	{
		/// <summary>
		/// The window that Unlock and Cancel close; when it is null they only set the flag.
		/// </summary>
		private System.Windows.Window _popupContainer;

		#region Properties

		/// <summary>
		/// Read by AskPassword after the dialog closes; it keeps its default of false if the window
		/// is closed without going through Unlock.
		/// </summary>
		public bool Unlocked { get; private set; }

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public PasswordView(System.Windows.Window popup, string description)
		{
			InitializeComponent();

			descriptionTbx.Text = description;
            
            _popupContainer = popup;
            // Focus is deferred to the Loaded event so that the password box receives it once the
            // view is shown.
            RoutedEventHandler focusPasswordOnLoaded = delegate(object sender, RoutedEventArgs args)
            {
                Password.Focus();
            };

            this.Loaded+= focusPasswordOnLoaded;
		}

		#region Public Methods

		public void Unlock()
		{
			// The flag is set before Close so that, by the time ShowDialog returns in AskPassword,
			// Unlocked already holds true.
			Unlocked = true;
			if (_popupContainer != null)
			{
				_popupContainer.Close();
			}
		}

		public void Cancel()
		{
			Unlocked = false;
			if (_popupContainer != null)
			{
				_popupContainer.Close();
			}
		}

		/// <summary>
		/// Returns the password box content as a plain string for the presenter to check.
		/// </summary>
		public string GetUserPassword()
		{
			return Password.Password;
		}

		#endregion

		/// <summary>
		/// Show a modal popup of the view
		/// </summary>
		public static bool AskPassword(PasswordType type, Func<string, bool> passwordVerifier)
		{
			// The current override cursor is saved and cleared so the dialog shows a normal
			// cursor, and it is restored after the dialog closes.
			Cursor currentCursor = SECursor.OverrideCursor;
			SECursor.OverrideCursor = null;
			
			// Any PasswordType not listed in the switch keeps this generic title.
			string title = LocalizationResources.lblEnterPasswordTitle;
			switch (type)
			{
				case PasswordType.DecryptProject:
					title = LocalizationResources.lblEnterPasswordDecryptProjectTitle;
					break;

				case PasswordType.LockedProject:
					title = LocalizationResources.lblEnterPasswordLockedProjectTitle;
					break;

				case PasswordType.ReadImage:
					title = LocalizationResources.lblEnterPasswordReadImageTitle;
					break;

				case PasswordType.UdfLocked:
					title = LocalizationResources.lblEnterPasswordUdfLockedTitle;
					break;
			}

			// The popup has a fixed size, no border and no resize, and is centred on the main
			// window; its own Title is always the generic password label.
			var popup = new PopupWindows { Owner = Application.Current.MainWindow, WindowStyle = WindowStyle.None, Height = 300, Width = 500, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner, Title = LocalizationResources.lblPassword };

			// The type-specific title is shown in the view's description text, not as the window
			// title.
			var view = new PasswordView(popup, title);
            HelpSubscriptionHelper.SubscribeF1ToHelp(popup);
            var presenter = new PasswordLockPresenter(passwordVerifier) { AttachedView = view };
            
			// The presenter becomes the DataContext, so the view's bindings resolve against it and
			// its ApplyCommand and CancelCommand.
			view.DataContext = presenter;
			popup.PopupContent = view;
			// Blocks until the popup closes, whether through Unlock, Cancel or any other way of
			// closing the window.
			popup.ShowDialog();

            SECursor.OverrideCursor = currentCursor;

			return view.Unlocked;
		}
        #region Private methods
        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            Password.Focus();
        }
      
        #endregion
    }
}
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using JaldeMex.Automation.SoMachineBasic.Entities.Program;
	using JaldeMex.Automation.SoMachineBasic.Entities;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

	/// <summary>
	/// MonitoringValueToColorConverter
	/// </summary>
	public class MonitoringValueToColorConverter : IMultiValueConverter
	{
		/// <summary>
		/// Convert
		/// </summary>
		/// <param name="values">values</param>
		/// <param name="targetType">targetType</param>
		/// <param name="parameter">parameter</param>
		/// <param name="culture">culture</param>
		/// <returns>value</returns>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Expects values in the order value, address, element type; any other shape gives
			// Collapsed.
			if ((((values != null) && (values.Length == 3)) && (values[2] is ProgramElementTypes)))
			{
				ProgramElementTypes elementType = (ProgramElementTypes)values[2];
				string address = (values[1] as string);
				object value = values[0];
				// Null stands for an unknown state, which hides the indicator for every element
				// type.
				bool? result = null;
				if ((value is bool))
				{
					result = new bool?((bool)value);
				}
				else
				{
					// A non-boolean value gives a state only when the address resolves to a single
					// bit of a word, or names a bit whose value is the text "1" or "0". With a null or
					// empty address, result stays null.
					if (!(string.IsNullOrEmpty(address)))
					{
                        //语言字符串有可能是：I20.0.12
						try
						{
							// If the bus-coupler conversion throws, the address is kept
							// unconverted and in its original case.
							address = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcObjects.ConvertInstructionFromBusCoupler(Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject, address).ToUpperInvariant();
						}
						catch (Exception)
						{
						}
						// When the address names a user-defined function block, it is redirected
						// to the compiled I/O name of the output it refers to.
						var udfb = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(address.ToString(), false, true) as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock.UserDefineFunctionBlock;
						if (udfb != null)
						{
							// For a block whose Address is "A", the address "A.OUT" splits into ""
							// and "OUT", giving the output name "OUT". If the prefix occurs twice,
							// there are more than two parts and the address is left as is.
							string[] parts = address.ToString().Split(new string[] { string.Format("{0}.", udfb.Address) }, StringSplitOptions.None);
							if (((parts.Length == 2) && (!string.IsNullOrEmpty(parts[1]))))
							{
								string outputName = parts[1];
								// Output names are compared case-sensitively, and SingleOrDefault
								// throws if two outputs share the name.
								var uFBOutput = udfb.Outputs.SingleOrDefault(output => output.Name.Equals(outputName));
								if ((uFBOutput != null))
								{
									address = uFBOutput.MainCompiledIoName;
								}
							}
						}
						// "%MW5:X3" splits into "%MW5" and "3", giving bit 3 of the word. A suffix
						// such as "1.3" fails int.TryParse, and since there are two parts the
						// single-part branch does not apply either, so the state stays unknown.
						string[] addressParts = address.Split(new string[] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
						int bitIndex;
						// On peut avoir le mot ou directement le bit E0:X1.3
						if (((addressParts.Length == 2) && (int.TryParse(addressParts[1], out bitIndex) && (value != null))))
						{
							// The bit is taken from the value's text at bitIndex; a null or empty
							// result leaves the state unknown, and "1" means true.
							string bitValue = Business.Helpers.ValueTobaseNumberHelper.ExtractBitFromInt32(value.ToString(), bitIndex);
							if (!(string.IsNullOrEmpty(bitValue)))
							{
								result = new bool?(bitValue.Equals("1"));
							}
						}
						else if (addressParts.Length == 1 && ("1".Equals(value) || "0".Equals(value)))
						{
							// A bit's value is its object's Value, the text "1" or "0" the controller reads.
							result = new bool?("1".Equals(value));
						}
					}
				}
				// Contacts and coils show when the state is true. ReversedContact and WireOr show
				// when it is false, so a null state hides both groups. Any other element type is
				// always Collapsed.
				switch (elementType)
				{
					case ProgramElementTypes.Contact:
					case ProgramElementTypes.Coil:
					case ProgramElementTypes.DescendingCoil:
					case ProgramElementTypes.AscendingCoil:
					case ProgramElementTypes.ResetCoil:
					case ProgramElementTypes.SizedContact:
						if ((result.HasValue && result.Value))
						{
							return Visibility.Visible;
						}
						return Visibility.Collapsed;
					case ProgramElementTypes.ReversedContact:
					case ProgramElementTypes.WireOr:
						if ((result.HasValue && (result.Value == false)))
						{
							return Visibility.Visible;
						}
						return Visibility.Collapsed;
				}
			}
			return Visibility.Collapsed;
		}

		/// <summary>
		/// ConvertBack
		/// </summary>
		/// <param name="value">value</param>
		/// <param name="targetTypes">targetTypes</param>
		/// <param name="parameter">parameter</param>
		/// <param name="culture">culture</param>
		/// <returns>value</returns>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels
{
	using System;
	using DevExpress.XtraPrinting;
	using System.Collections.ObjectModel;
	using System.ComponentModel;

	/// <summary>
	/// BookmarkItemViewModel
	/// </summary>
	public class BookmarkItemViewModel : INotifyPropertyChanged
	{
		#region Private Members
		/// <summary>
		/// Created in each constructor and never replaced, so bindings to Children stay attached to
		/// the same collection.
		/// </summary>
		private readonly ObservableCollection<BookmarkItemViewModel> _children;
		private string _text;
		private int _pageIndex;
		private string _indices;
		private bool _isSelected;
		private bool _isExpanded;

		#endregion

		/// <summary>
		/// Gets Children
		/// </summary>
		public ObservableCollection<BookmarkItemViewModel> Children
		{
			get { return _children; }
		}

		/// <summary>
		/// Gets and sets Text
		/// </summary>
		public string Text
		{
			get { return _text; }
			// Text, PageIndex and Indices raise PropertyChanged on every set, even when the value
			// is unchanged; IsSelected and IsExpanded raise it only on a change.
			set
			{
				_text = value;
				OnPropertyChanged("Text");
			}
		}

		/// <summary>
		/// Gets and sets PageIndex
		/// </summary>
		public int PageIndex
		{
			get { return _pageIndex; }
			set
			{
				_pageIndex = value;
				OnPropertyChanged("PageIndex");
			}
		}

		/// <summary>
		/// Gets and sets Indices
		/// </summary>
		public string Indices
		{
			get { return _indices; }
			set
			{
				_indices = value;
				OnPropertyChanged("Indices");
			}
		}

		/// <summary>
		/// Gets and sets IsSelected
		/// </summary>
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if ((_isSelected != value))
				{
					_isSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}

		/// <summary>
		/// Gets and sets IsExpanded
		/// </summary>
		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				if ((_isExpanded != value))
				{
					_isExpanded = value;
					OnPropertyChanged("IsExpanded");
				}
			}
		}

		/// <summary>
		/// BookmarkItemViewModel
		/// </summary>
		public BookmarkItemViewModel(BookmarkNode bookmarkNode)
		{
			// Builds the whole subtree recursively, one view model per node. IsExpanded is left
			// false here, unlike in the string constructor.
			_text = bookmarkNode.Text;
			_pageIndex = bookmarkNode.PageIndex;
			_indices = bookmarkNode.Indices;
			_isSelected = false;
			_children = new ObservableCollection<BookmarkItemViewModel>();

			if ((bookmarkNode.Nodes.Count > 0))
			{
				foreach (BookmarkNode node in bookmarkNode.Nodes)
				{
					_children.Add(new BookmarkItemViewModel(node));
				}
			}
		}

		/// <summary>
		/// BookmarkItemViewModel
		/// </summary>
		public BookmarkItemViewModel(string bookmarkText, int pageIndex = 0)
		{
			// Creates a standalone node with empty Indices that starts expanded; the page defaults
			// to 0.
			_text = bookmarkText;
			_pageIndex = pageIndex;
			_indices = string.Empty;
			_isSelected = false;
			_isExpanded = true;
			_children = new ObservableCollection<BookmarkItemViewModel>();
		}

		/// <summary>
		/// AddChild
		/// </summary>
		/// <param name="bookmarkNode">bookmarkNode</param>
		public void AddChild(BookmarkItemViewModel bookmarkNode)
		{
			// A null child is ignored rather than added.
			if ((bookmarkNode != null))
			{
				_children.Add(bookmarkNode);
			}
		}

		/// <summary>
		/// AddChildren
		/// </summary>
		/// <param name="bookmarkNode">bookmarkNode</param>
		public void AddChildren(IBookmarkNodeCollection bookmarkNode)
		{
			// Each node is wrapped recursively, bringing in its full subtree; a null collection
			// throws when Count is read.
			if ((bookmarkNode.Count > 0))
			{
				foreach (BookmarkNode node in bookmarkNode)
				{
					_children.Add(new BookmarkItemViewModel(node));
				}
			}
		}

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// With no subscribers, nothing is raised.
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
