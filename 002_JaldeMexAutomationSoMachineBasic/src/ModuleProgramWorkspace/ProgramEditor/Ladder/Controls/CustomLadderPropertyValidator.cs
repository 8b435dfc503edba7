namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Linq;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Business.Controllers.ModuleProgramWorkspace;
    using Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
    using Business.ProgramValidation.IntelliSense;
    using Business.ProgramValidation.IntelliSense.Models;
    using CustomerSoftware.Pace.ShellToolkit.Helpers;
    using Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
    using Resources;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using Virtualization;
   
    /// <summary>
    ///     Label with an user edition mode.
    /// </summary>
    public class CustomLadderPropertyValidator : Control
    {
        #region Constants

        /// <summary>
        ///     define hint text default font size
        /// </summary>
        private const int bigFont = 15;

        /// <summary>
        ///     define text default font size
        /// </summary>
        private const int smallFont = 9;

        #endregion

        #region Fields

        /// <summary>
        /// Hint text block
        /// </summary>
        private System.Windows.Controls.TextBlock _hintTbk;

        /// <summary>
        /// Text block
        /// </summary>
        private System.Windows.Controls.TextBlock _tbk;

        /// <summary>
        /// TextBox to edit
        /// </summary>
        private System.Windows.Controls.TextBox _tbx;

        /// <summary>
        /// Suggestion Popup
        /// </summary>
        private PopupWithHelp _suggestionsPopup;

        /// <summary>
        /// Error Popup
        /// </summary>
        private Popup _errorPopup;

        /// <summary>
        /// List filled with suggestions.
        /// </summary>
        private System.Windows.Controls.ListBox _suggestionsList;

        /// <summary>
        /// Smart coding function helper popup.
        /// </summary>
        private PopupWithHelp _tooltipHelperPopup;

        /// <summary>
        /// Smart coding function button.
        /// </summary>
        private Button _smartCodingWizardBtn;

        /// <summary>
        /// Render variable adorner
        /// reserve extra space for user edition
        /// </summary>
        private LadderPropertyValidatorAdorner _adorner;

        /// <summary>
        ///     Adorner layer
        /// </summary>
        private AdornerLayer _adornerLayer;

        /// <summary>
        ///     Provides mechanism to know if this control is an internal one (i.e. not a top level one for the program's ladder)
        /// </summary>
        private readonly bool _internalControl = false;

        /// <summary>
        /// Found in OnLoaded and released in OnUnloaded.
        /// </summary>
        private VirtualizingGrid _virtualizingGrid;
        /// <summary>
        /// Taken from the DataContext at load time; used to read the rung index.
        /// </summary>
        private IRungController _parentRungController;
        #endregion

        #region Presentation Dependency Properties

        /// <summary>
        /// Text dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
                     "Text",
                     typeof(string),
                     typeof(CustomLadderPropertyValidator),
                    new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }

            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// text alignment dependency property.
        /// </summary>
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register(
                     "TextAlignment",
                     typeof(System.Windows.TextAlignment),
                     typeof(CustomLadderPropertyValidator)
                     , new UIPropertyMetadata(System.Windows.TextAlignment.Left));

        /// <summary>
        /// Gets the text alignment.
        /// </summary>
        /// <value>
        /// The text alignment.
        /// </value>
        public System.Windows.TextAlignment TextAlignment
        {
            get
            {
                return (System.Windows.TextAlignment)this.GetValue(TextAlignmentProperty);
            }

            set
            {
                this.SetValue(TextAlignmentProperty, value);
            }
        }

        /// <summary>
        /// value of future text value
        /// </summary>
        public static readonly DependencyProperty FutureTextProperty = DependencyProperty.Register(
                     "FutureText",
                     typeof(string),
                     typeof(CustomLadderPropertyValidator),
                    new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the future text.
        /// </summary>
        /// <value>
        /// The future text.
        /// </value>
        public string FutureText
        {
            get
            {
                return (string)this.GetValue(FutureTextProperty);
            }

            set
            {
                this.SetValue(FutureTextProperty, value);
            }
        }

        /// <summary>
        /// value of hint text
        /// </summary>
        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register(
                     "HintText",
                     typeof(string),
                     typeof(CustomLadderPropertyValidator),
                    new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the value of hint text.
        /// </summary>
        /// <value>
        /// The value of hint text.
        /// </value>
        public string HintText
        {
            get
            {
                return (string)this.GetValue(HintTextProperty);
            }

            set
            {
                this.SetValue(HintTextProperty, value);
            }
        }
        
        /// <summary>
        /// Usage of the functions smart coding.
        /// </summary>
        public static readonly DependencyProperty UseFunctionsSmartCodingProperty = DependencyProperty.Register(
                     "UseFunctionsSmartCoding",
                     typeof(bool),
                     typeof(CustomLadderPropertyValidator),
                    new UIPropertyMetadata(false));

        /// <summary>
        /// Gets the value indicating the unsage of the functions smart coding.
        /// </summary>
        /// <value>
        /// The value indicating the unsage of the functions smart coding.
        /// </value>
        public bool UseFunctionsSmartCoding
        {
            get
            {
                return (bool)this.GetValue(UseFunctionsSmartCodingProperty);
            }

            set
            {
                this.SetValue(UseFunctionsSmartCodingProperty, value);
            }
        }

        /// <summary>
        /// Usage of auto completion.
        /// </summary>
        public static readonly DependencyProperty AutomaticSmartCodingAutoCompletionProperty = DependencyProperty.Register(
                     "AutomaticSmartCodingAutoCompletion",
                     typeof(bool),
                     typeof(CustomLadderPropertyValidator),
                    new UIPropertyMetadata(false));

        /// <summary>
        /// Gets the value indicating the usage of the functions smart coding auto completion.
        /// </summary>
        /// <value>
        /// The value indicating the usage of the functions smart coding auto completion.
        /// </value>
        public bool AutomaticSmartCodingAutoCompletion
        {
            get
            {
                return (bool)this.GetValue(AutomaticSmartCodingAutoCompletionProperty);
            }

            set
            {
                this.SetValue(AutomaticSmartCodingAutoCompletionProperty, value);
            }
        }

        /// <summary>
        /// Usage of smart coding tooltip helper function.
        /// </summary>
        public static readonly DependencyProperty SmartCodingTooltipHelperProperty = DependencyProperty.Register(
                     "SmartCodingTooltipHelper",
                     typeof(bool),
                     typeof(CustomLadderPropertyValidator),
                    new UIPropertyMetadata(false));

        /// <summary>
        /// Gets the value indicating the usage of the smart coding tooltip helper.
        /// </summary>
        /// <value>
        /// The value indicating the usage of the smart coding tooltip helper.
        /// </value>
        public bool SmartCodingTooltipHelper
        {
            get
            {
                return (bool)this.GetValue(SmartCodingTooltipHelperProperty);
            }

            set
            {
                this.SetValue(SmartCodingTooltipHelperProperty, value);
            }
        }

        /// <summary>
        /// Current function suggestion displayed by the smart coding tooltip helper.
        /// </summary>
        public static readonly DependencyProperty SmartCodingTooltipHelperFunctionProperty = DependencyProperty.Register(
                     "SmartCodingTooltipHelperFunction",
                     typeof(FunctionIntelliSenseDescriptor),
                     typeof(CustomLadderPropertyValidator),
                    new UIPropertyMetadata(null));

        /// <summary>
        /// Gets the value of the suggestion to display in the tooltip helper.
        /// </summary>
        /// <value>
        /// The value of the suggestion to display in the tooltip helper.
        /// </value>
        public FunctionIntelliSenseDescriptor SmartCodingTooltipHelperFunction
        {
            get
            {
                return (FunctionIntelliSenseDescriptor)this.GetValue(SmartCodingTooltipHelperFunctionProperty);
            }

            set
            {
                this.SetValue(SmartCodingTooltipHelperFunctionProperty, value);
            }
        }

        /// <summary>
        /// can edit the dependency property.
        /// </summary>
        public static readonly DependencyProperty CanEditProperty = DependencyProperty.Register(
                     "CanEdit",
                     typeof(bool),
                     typeof(CustomLadderPropertyValidator),
                     new UIPropertyMetadata(false, OnCanEditChanged));

        /// <summary>
        /// Gets or sets a value indicating whether this instance can edit.
        /// </summary>
        /// <value> <c>true</c> if this instance can edit; otherwise, <c>false</c>.</value>
        public bool CanEdit
        {
            get
            {
                return (bool)this.GetValue(CanEditProperty);
            }

            set
            {
                this.SetValue(CanEditProperty, value);
            }
        }

        /// <summary>
        /// Called when can edit changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnCanEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var myCustomUserControl = d as CustomLadderPropertyValidator;
            if (myCustomUserControl != null)
            {
                // Check if editing is already started, stop it in this case
                if (!myCustomUserControl.CanEdit && myCustomUserControl.EditionMode)
                {
                    // Leaving edition goes through ExitEditionMode, which copies the text box
                    // content into Text, so revoking CanEdit keeps what was typed.
                    myCustomUserControl.EditionMode = false;
                }
            }
        }

        /// <summary>
        /// can expand if space available dependency property.
        /// </summary>
        public static readonly DependencyProperty CanExpandIfSpaceAvailableProperty = DependencyProperty.Register(
                     "CanExpandIfSpaceAvailable",
                     typeof(bool),
                     typeof(CustomLadderPropertyValidator),
                     new UIPropertyMetadata(false, OnCanExpandIfSpaceAvailableChanged));

        /// <summary>
        /// Gets or sets a value indicating if grid can expand span in width for showing user edition dialog.
        /// </summary>
        /// <value> <c>true</c> if this instance can expand span if at least free cell; otherwise, <c>false</c>.</value>
        public bool CanExpandIfSpaceAvailable
        {
            get
            {
                return (bool)this.GetValue(CanExpandIfSpaceAvailableProperty);
            }

            set
            {
                this.SetValue(CanExpandIfSpaceAvailableProperty, value);
            }
        }

        /// <summary>
        /// Called when can expand if space available changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnCanExpandIfSpaceAvailableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var myCustomUserControl = d as CustomLadderPropertyValidator;
            if (myCustomUserControl != null)
            {
                // The adorner reserves room for widening into free cells. It is created once per
                // adorner layer, and IsActive is set to false when it is created.
                if (myCustomUserControl.CanExpandIfSpaceAvailable && myCustomUserControl._adornerLayer == null
                    && AdornerLayer.GetAdornerLayer(myCustomUserControl) != null)
                {
                    myCustomUserControl._adornerLayer = AdornerLayer.GetAdornerLayer(myCustomUserControl);
                    myCustomUserControl._adorner = new LadderPropertyValidatorAdorner(myCustomUserControl);
                    myCustomUserControl._adornerLayer.Add(myCustomUserControl._adorner);
                    myCustomUserControl.IsActive = false;
                }
                else if (myCustomUserControl._adornerLayer != null)
                {
                    // Clearing both fields lets a later change or template application add a fresh
                    // adorner.
                    myCustomUserControl._adornerLayer.Remove(myCustomUserControl._adorner);
                    myCustomUserControl._adorner = null;
                    myCustomUserControl._adornerLayer = null;
                }
            }
        }

        /// <summary>
        /// is in edition dependency property.
        /// </summary>
        public static readonly DependencyProperty EditionModeProperty = DependencyProperty.Register(
                     "EditionMode",
                     typeof(bool),
                     typeof(CustomLadderPropertyValidator),
                     new UIPropertyMetadata(false, OnEditionModeChanged));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in edition mode.
        /// </summary>
        /// <value> <c>true</c> if this instance is in edition mode; otherwise, <c>false</c>.</value>
        public bool EditionMode
        {
            get
            {
                return (bool)this.GetValue(EditionModeProperty);
            }

            set
            {
                this.SetValue(EditionModeProperty, value);
            }
        }

        /// <summary>
        /// Called when edition mode changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnEditionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var myCustomUserControl = d as CustomLadderPropertyValidator;
            // Before the template is applied, _tbx is null and changes are ignored;
            // SubscribeToEvent catches up at its end. Setting EditionMode to true while CanEdit is
            // false leaves the property true but shows no text box.
            if (myCustomUserControl != null && myCustomUserControl._tbx != null)
            {
                if (!myCustomUserControl.EditionMode)
                {
                    myCustomUserControl.ExitEditionMode();
                }
                else
                {
                    if (myCustomUserControl.CanEdit)
                    {
                        myCustomUserControl.EnterEditionMode();
                    }
                }
            }
        }

        /// <summary>
        /// is valid user input dependency property.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register(
            "IsValid",
            typeof(bool),
            typeof(CustomLadderPropertyValidator),
            new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value> <c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get
            {
                return (bool)this.GetValue(IsValidProperty);
            }

            set
            {
                this.SetValue(IsValidProperty, value);
            }
        }

        /// <summary>
        /// display the edit validation border if in error
        /// </summary>
        public static readonly DependencyProperty DisplayValidationBorderProperty =
            DependencyProperty.Register(
            "DisplayValidationBorder",
            typeof(bool),
            typeof(CustomLadderPropertyValidator),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether to display validation border if in error.
        /// </summary>
        /// <value> <c>true</c> if display validation border if in error; otherwise, <c>false</c>.</value>
        public bool DisplayValidationBorder
        {
            get
            {
                return (bool)this.GetValue(DisplayValidationBorderProperty);
            }

            set
            {
                this.SetValue(DisplayValidationBorderProperty, value);
            }
        }

        /// <summary>
        /// is active dependency property.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(CustomLadderPropertyValidator), new PropertyMetadata(true));

        /// <summary>
        /// Gets the value of is active.
        /// </summary>
        /// <value>
        /// The value of is active.
        /// </value>
        public bool IsActive
        {
            get
            {
                return (bool)this.GetValue(IsActiveProperty);
            }

            set
            {
                this.SetValue(IsActiveProperty, value);
            }
        }

        /// <summary>
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty SuggestionsProperty = DependencyProperty.Register(
            "Suggestions",
            typeof(ObservableCollection<string>),
            typeof(CustomLadderPropertyValidator),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Gets the suggestions.
        /// </summary>
        public ObservableCollection<string> Suggestions
        {
            get
            {
                return (ObservableCollection<string>)this.GetValue(SuggestionsProperty);
            }

            set
            {
                this.SetValue(SuggestionsProperty, value);
            }
        }

        /// <summary>
        /// Dependency property.
        /// </summary>
        public static readonly DependencyProperty SmartCodingSuggestionsProperty = DependencyProperty.Register(
            "FunctionIntelliSenseDescriptor",
            typeof(ObservableCollection<FunctionIntelliSenseDescriptor>),
            typeof(CustomLadderPropertyValidator),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Gets the smart coding suggestions.
        /// </summary>
        public ObservableCollection<FunctionIntelliSenseDescriptor> SmartCodingSuggestions
        {
            get
            {
                return (ObservableCollection<FunctionIntelliSenseDescriptor>)this.GetValue(SmartCodingSuggestionsProperty);
            }

            private set
            {
                this.SetValue(SmartCodingSuggestionsProperty, value);
            }
        }

        /// <summary>
        /// Dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowSuggestionsProperty = DependencyProperty.Register(
            "ShowSuggestions",
            typeof(bool),
            typeof(CustomLadderPropertyValidator),
            new UIPropertyMetadata(false, OnShowSuggestionsChanged));

        /// <summary>
        /// Gets a value indicating whether [show suggestions].
        /// </summary>
        public bool ShowSuggestions
        {
            get
            {
                return (bool)this.GetValue(ShowSuggestionsProperty);
            }

            set
            {
                this.SetValue(ShowSuggestionsProperty, value);
            }
        }

        /// <summary>
        /// Called when [show suggestions changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnShowSuggestionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var myCustomUserControl = d as CustomLadderPropertyValidator;
            if (myCustomUserControl != null && myCustomUserControl._suggestionsList != null)
            {
                // Activate/Deactivate the suggestion list events.
                if (myCustomUserControl.ShowSuggestions)
                {
                    // Handlers are added only on a change to true and removed on a change to
                    // false. Before the list exists this does nothing, and
                    // InitializeSuggestionPopup subscribes instead.
                    myCustomUserControl._suggestionsList.MouseLeftButtonUp += myCustomUserControl.OnSuggestionsListMouseLeftButtonUp;
                    myCustomUserControl._suggestionsList.PreviewKeyDown += myCustomUserControl.OnSuggestionsListPreviewKeyDown;
                }
                else
                {
                    myCustomUserControl._suggestionsList.MouseLeftButtonUp -= myCustomUserControl.OnSuggestionsListMouseLeftButtonUp;
                    myCustomUserControl._suggestionsList.PreviewKeyDown -= myCustomUserControl.OnSuggestionsListPreviewKeyDown;
                }
            }
        }

        /// <summary>
        /// is multiline dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMultiLineProperty = DependencyProperty.Register(
            "IsMultiLine",
            typeof(bool),
            typeof(CustomLadderPropertyValidator),
            new UIPropertyMetadata(false, OnIsMultiLineChanged));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is multi line.
        /// </summary>
        /// <value> <c>true</c> if this instance is multi line; otherwise, <c>false</c>.</value>
        public bool IsMultiLine
        {
            get
            {
                return (bool)this.GetValue(IsMultiLineProperty);
            }

            set
            {
                this.SetValue(IsMultiLineProperty, value);
            }
        }

        /// <summary>
        /// The multi line property callback
        /// </summary>
        /// <param name="dependencyObject">Object containing the property.</param>
        /// <param name="args">The args.</param>
        private static void OnIsMultiLineChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var ctrl = dependencyObject as CustomLadderPropertyValidator;
            if (ctrl != null && ctrl._tbx != null)
            {
                // Multi-line allows two wrapped lines in the box. The big display font applies
                // only when BigFont is also set; single-line always uses the small size.
                if ((bool)args.NewValue)
                {
                    ctrl._tbx.MaxLines = 2;
                    ctrl._tbx.TextWrapping = TextWrapping.Wrap;
                    ctrl._tbk.FontSize = ctrl.BigFont ? bigFont : smallFont;
                }
                else
                {
                    ctrl._tbx.MaxLines = 1;
                    ctrl._tbx.TextWrapping = TextWrapping.NoWrap;
                    ctrl._tbk.FontSize = smallFont;
                }
            }
        }
        
        /// <summary>
        /// Font size is set to BigFont dependency property.
        /// </summary>
	    public static readonly DependencyProperty BigFontProperty = DependencyProperty.Register(
                     "BigFont",
                     typeof(bool),
                     typeof(CustomLadderPropertyValidator),
                    new UIPropertyMetadata(false, OnBigFontChanged));

        /// <summary>
        /// Gets or sets a value indicating whether [big font].
        /// </summary>
        /// <value> <c>true</c> if [big font]; otherwise, <c>false</c>.</value>
        public bool BigFont
        {
            get
            {
                return (bool)this.GetValue(BigFontProperty);
            }

            set
            {
                this.SetValue(BigFontProperty, value);
            }
        }

        /// <summary>
        /// Called when [big font changed].
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnBigFontChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var ctrl = dependencyObject as CustomLadderPropertyValidator;
            if (ctrl != null && ctrl._tbx != null)
            {
                // BigFont enlarges the display text only in multi-line mode.
                if ((bool)args.NewValue && ctrl.IsMultiLine)
                {
                    ctrl._tbk.FontSize = bigFont;
                }
                else
                {
                    ctrl._tbk.FontSize = smallFont;
                }
            }
        }

        /// <summary>
        /// Checks if the character is valid for a function.
        /// </summary>
        /// <param name="car">Character to check.</param>
        /// <returns>True if the character is in Letter, Digit, _ or . .</returns>
        private bool IsFunctionChar(char car)
        {
            return char.IsLetter(car) || char.IsDigit(car) || car == '_' || car == '.';
        }

        /// <summary>
        /// Checks if the character is part of a function or equal to '%'.
        /// </summary>
        /// <param name="car">Character to check.</param>
        /// <returns>True if the character is in Letter, Digit, _ or . or equal to '%' .</returns>
        private bool IsFunctionCharWithPercent(char car)
        {
            return this.IsFunctionChar(car) || car == '%';
        }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="CustomLadderPropertyValidator" /> class.
        /// </summary>
        public CustomLadderPropertyValidator()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomLadderPropertyValidator"/> class.
        /// </summary>
        /// <param name="internalCtrl">The internal CTRL.</param>
        public CustomLadderPropertyValidator(bool internalCtrl)
        {
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
            // Internal controls never create the adorner when the template is applied.
            this._internalControl = internalCtrl;
            // SmartCodingSuggestions is created once here and afterwards only cleared and
            // refilled, so bindings keep the same instance.
            this.SmartCodingSuggestions = new ObservableCollection<FunctionIntelliSenseDescriptor>();
            this.AutomaticSmartCodingAutoCompletion = JaldeMex.Automation.SoMachineBasic.Business.Helpers.UserDataHelper.Retrieve(JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.SmartCodingSettingsViewModel.AutomaticSmartCodingAutoCompletionKey, true);
            this.SmartCodingTooltipHelper = JaldeMex.Automation.SoMachineBasic.Business.Helpers.UserDataHelper.Retrieve(JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.SmartCodingSettingsViewModel.SmartCodingTooltipHelperKey, true);
        }

        /// <summary>
        ///     Initializes static members of the <see cref="CustomLadderPropertyValidator" /> class.
        /// </summary>
        static CustomLadderPropertyValidator()
        {
            // Makes the control take its template from the default style keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderPropertyValidator), new FrameworkPropertyMetadata(typeof(CustomLadderPropertyValidator)));
        }

        #endregion 

        #region Methods

        /// <summary>
        /// During the call of this method our template is already applied to visual tree
        /// you can use this method to get access to its elements using powerful API of WPF framework.
        /// You can debug this method to get better understanding what happens exactly when you stylize a control.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // hintTbk, tbk and tbx are used without null checks in SubscribeToEvent and the
            // edition methods, so the template must provide them. smartCodingWizardBtn is
            // optional.
            this._hintTbk = this.Template.FindName("hintTbk", this) as System.Windows.Controls.TextBlock;
            this._tbk = this.Template.FindName("tbk", this) as System.Windows.Controls.TextBlock;
            this._tbx = this.Template.FindName("tbx", this) as System.Windows.Controls.TextBox;
            this._smartCodingWizardBtn = this.Template.FindName("smartCodingWizardBtn", this) as Button;

            // OnIsMultiLineChanged skips while _tbx is null, so a value set before the template
            // was applied is applied here.
            if (this.IsMultiLine && this._tbx != null)
            {
                this._tbx.MaxLines = 2;
                this._tbx.TextWrapping = TextWrapping.Wrap;
                if (this.BigFont)
                {
                    this._tbk.FontSize = bigFont;
                }
            }

            // Same creation as in OnCanExpandIfSpaceAvailableChanged. The null check keeps the two
            // from adding a second adorner on the same layer.
            if (!this._internalControl && this.CanExpandIfSpaceAvailable)
            {
                if (this._adornerLayer == null)
                {
                    this._adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    this._adorner = new LadderPropertyValidatorAdorner(this);
                    this._adornerLayer.Add(this._adorner);
                    this.IsActive = false;
                }
            }

            this.SubscribeToEvent();
        }

        /// <summary>
        /// Gives the focus to the edition text box when it is visible.
        /// </summary>
        public void SetFocus()
        {
            // Does nothing outside edition mode, when the text box is collapsed.
            if (this._tbx != null && this._tbx.Visibility == Visibility.Visible)
            {
                this._tbx.Focus();
            }
        }

        /// <summary>
        /// Initializes the tooltip helper popup.
        /// </summary>
        private void InitializeTooltipHelperPopup()
        {
            // Built once, on the first entry into edition, and only if UseFunctionsSmartCoding is
            // on at that time. StaysOpen false closes it on a click outside.
            if (this._tooltipHelperPopup == null && this.UseFunctionsSmartCoding)
            {
                this._tooltipHelperPopup = new PopupWithHelp
                {
                    StaysOpen = false,
                    IsOpen = false,
                    AllowsTransparency = true,
                    Placement = PlacementMode.Bottom,
                    HorizontalOffset = this.ActualWidth / 3
                };

                //Binding on placement target.
                Binding placementTargetBinding = new Binding { Source = this._tbx };
                this._tooltipHelperPopup.SetBinding(Popup.PlacementTargetProperty, placementTargetBinding);

                //Content template.
                Border suggestionHolder = new Border
                                              {
                                                  CornerRadius = new CornerRadius(5),
                                                  Padding = new Thickness(1),
                                                  MaxHeight = 120,
                                                  HorizontalAlignment = HorizontalAlignment.Stretch,
                                                  VerticalAlignment = VerticalAlignment.Stretch
                                              };
                suggestionHolder.Focusable = false;

                SmartCodingFunctionDescriptionPresenter tooltipHelper = new SmartCodingFunctionDescriptionPresenter();
                suggestionHolder.HorizontalAlignment = HorizontalAlignment.Center;
                Binding tooltipHelperFunctionBinding = new Binding("SmartCodingTooltipHelperFunction") { Source = this };
                tooltipHelper.SetBinding(SmartCodingFunctionDescriptionPresenter.FunctionDescriptorProperty, tooltipHelperFunctionBinding);

                suggestionHolder.Child = tooltipHelper;
                this._tooltipHelperPopup.Child = suggestionHolder;

                // prevent the mousemove event from being handled further
                this._tooltipHelperPopup.MouseMove += (s, e) => e.Handled = true;
            }
        }

        /// <summary>
        /// Initializes the suggestion popup.
        /// </summary>
        private void InitializeSuggestionPopup()
        {
            // The list type is fixed at first creation: a plain ListBox over Suggestions, or a
            // SmartCodingFunctionSuggestionsListBox over SmartCodingSuggestions when
            // UseFunctionsSmartCoding is on. Changing the flag later does not rebuild it.
            if (this._suggestionsPopup == null)
            {
                this._suggestionsPopup = new PopupWithHelp
                {
                    StaysOpen = false,
                    IsOpen = false,
                    AllowsTransparency = true,
                };

                //Binding on placement target.
                Binding placementTargetBinding = new Binding { Source = this._tbx };
                this._suggestionsPopup.SetBinding(Popup.PlacementTargetProperty, placementTargetBinding);

                //Content template.
                Border suggestionHolder = new Border
                                              {
                                                  CornerRadius = new CornerRadius(5),
                                                  Padding = new Thickness(1),
                                                  MaxHeight = 120,
                                                  HorizontalAlignment = HorizontalAlignment.Right,
                                                  VerticalAlignment = VerticalAlignment.Stretch,
                                              };

                if (!this.UseFunctionsSmartCoding)
                {
                    //LIST
                    this._suggestionsList = new System.Windows.Controls.ListBox
                                         {
                                             FontWeight = FontWeights.Normal,
                                             IsTabStop = false
                                         };

                    // Selection highlight template
                    this._suggestionsList.ItemTemplate = (DataTemplate)this.FindResource("SuggestionItemTemplate");

                    // Binding on Items source.
                    Binding sourceBinding = new Binding("Suggestions") { Source = this };
                    this._suggestionsList.SetBinding(ItemsControl.ItemsSourceProperty, sourceBinding);
                }
                else
                {
                    this._suggestionsPopup.Placement = PlacementMode.Bottom;
                    this._suggestionsPopup.HorizontalOffset = this.ActualWidth / 3;

                    //LIST
                    suggestionHolder.Focusable = false;

                    this._suggestionsList = new SmartCodingFunctionSuggestionsListBox();

                    // Binding on Items source.
                    suggestionHolder.HorizontalAlignment = HorizontalAlignment.Center;
                    Binding sourceBinding = new Binding("SmartCodingSuggestions") { Source = this };
                    this._suggestionsList.SetBinding(ItemsControl.ItemsSourceProperty, sourceBinding);

                    // Fills the list at once from the text before the caret; this needs
                    // _suggestionsList assigned above.
                    this.UpdateSuggestionListFromSmartCoding();
                }

                //Content template.
                suggestionHolder.Child = _suggestionsList;
                this._suggestionsPopup.Child = suggestionHolder;

                // prevent the mousemove event from being handled further
                this._suggestionsPopup.MouseMove += (s, e) => e.Handled = true;

                // Check if SmartCoding is in use. Activate/Deactivate events if same as parent.
                if (this.ShowSuggestions || this.UseFunctionsSmartCoding)
                {
                    //ensure these events are unsubscribed to prevent them from being added several times
                    this._suggestionsList.MouseLeftButtonUp -= this.OnSuggestionsListMouseLeftButtonUp;
                    this._suggestionsList.PreviewKeyDown -= this.OnSuggestionsListPreviewKeyDown;
                    this._suggestionsList.MouseLeftButtonUp += this.OnSuggestionsListMouseLeftButtonUp;
                    this._suggestionsList.PreviewKeyDown += this.OnSuggestionsListPreviewKeyDown;
                }
            }
        }

        /// <summary>
        /// Updates the suggestion list using SmartCoding.
        /// </summary>
        private void UpdateSuggestionListFromSmartCoding()
        {
            // The collection is cleared and refilled in place, never replaced. _tbx and
            // _suggestionsList must already exist.
            SmartCodingSuggestions.Clear();

            //Retrieve the text before the caret index.
            string text = GetSmartCodingTextToComplete();

            //Get Functions.
            IList<FunctionIntelliSenseDescriptor> matchingSuggestions = FunctionIntelliSenseHelper.GetMatchingFunctions(text);
            // With no match, the list stays empty and the selection set below becomes null.
            if (matchingSuggestions.Any())
            {
                foreach (FunctionIntelliSenseDescriptor suggestion in matchingSuggestions)
                {
                    SmartCodingSuggestions.Add(suggestion);
                }
            }

            //Set first function to be selected
            this._suggestionsList.SelectedItem = SmartCodingSuggestions.FirstOrDefault();
        }

        /// <summary>
        /// Retrieves the text to display smart coding suggestions.
        /// </summary>
        /// <returns>Text to use for smart coding suggestions.</returns>
        private string GetSmartCodingTextToComplete()
        {
            // Returns the run of function characters just before the caret. For "1+AB" with the
            // caret at 4 it returns "AB". With the caret at 0, or when the run holds a '%' (as in
            // "1+%X1"), it returns an empty string.
            string result = string.Empty;
            if (this._tbx.CaretIndex > 0)
            {
                //Get characters before the caret position.
                char[] beforeCharacters = this._tbx.Text.Substring(0, this._tbx.CaretIndex).ToCharArray();
                for (int index = beforeCharacters.Length - 1;
                     index >= 0 && this.IsFunctionCharWithPercent(beforeCharacters[index]);
                     index--)
                {
                    if (beforeCharacters[index] == '%')
                    {
                        // A '%' anywhere in the run disables completion for the whole word.
                        return string.Empty;
                    }

                    result = beforeCharacters[index] + result;
                }
            }

            return result;
        }

        /// <summary>
        /// Method called to place a smart coding suggestion.
        /// </summary>
        /// <param name="autoCompletedText">Autocompleted text.</param>
        /// <param name="selectedSuggestion">Function chosen.</param>
        private void PlaceSmartCodingSuggestionInTextBox(string autoCompletedText, FunctionIntelliSenseDescriptor selectedSuggestion)
        {
            // Replaces the typed prefix with the function name. Take "1+AB" with the caret at 4,
            // prefix "AB" and a function "ABS" that uses parentheses. The text becomes "1+ABS()"
            // and the caret goes to 4 - 2 + 3 + 1 = 6, between the parentheses. Without
            // parentheses, a space is appended and the caret lands after it. autoCompletedText
            // must be the text directly before the caret, as GetSmartCodingTextToComplete returns
            // it, for the Substring bounds to hold.
            int caretPosition = this._tbx.CaretIndex;
            string textAfter = this._tbx.Text;
            textAfter = textAfter.Substring(0, caretPosition - autoCompletedText.Length) +
                        selectedSuggestion.FunctionIdentifier + (selectedSuggestion.UseParenthesis ? "()" : " ") + textAfter.Substring(caretPosition);
          
            this._tbx.Text = textAfter;
            this._tbx.Focus();
           
            this._tbx.CaretIndex = caretPosition - autoCompletedText.Length + selectedSuggestion.FunctionIdentifier.Length + 1;
        }

        /// <summary>
        /// Initializes the error popup.
        /// </summary>
        private void InitializeErrorPopup()
        {
            // Shown instead of the suggestion popup when Suggestions is empty. Its content is a
            // fixed message, not bound to data.
            if (this._errorPopup == null)
            {
                this._errorPopup = new Popup
                {
                    StaysOpen = false,
                    IsOpen = false,
                    AllowsTransparency = true,
                };

                //Binding on placement target.
                Binding placementTargetBinding = new Binding { Source = this._tbx };
                this._errorPopup.SetBinding(Popup.PlacementTargetProperty, placementTargetBinding);

                //Content template.
                Border errorHolder = new Border
                                              {
                                                  CornerRadius = new CornerRadius(5),
                                                  Padding = new Thickness(1),
                                                  Margin = new Thickness(50, 0, 5, 0),
                                                  Background = this.FindResource("ErrorMessageBrush") as Brush,
                                                  HorizontalAlignment = HorizontalAlignment.Stretch,
                                                  VerticalAlignment = VerticalAlignment.Stretch
                                              };

                //DockPanel
                DockPanel suggestionDock = new DockPanel
                {
                    Margin = new Thickness(5),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                };

                //Error icon.
                var errorIcon = new Border
                {
                    Margin = new Thickness(0, 0, 8, 0),
                    Height = 14,
                    Width = 14,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    OpacityMask = (Brush)this.FindResource("StatusQuestion"),
                    Background = (Brush)this.FindResource("Accent-17")
                };
                DockPanel.SetDock(errorIcon, Dock.Left);

                //Error text.
                var errorMessage = new System.Windows.Controls.TextBlock
                {
                    Text = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.tbkNoSuggestion,
                    TextWrapping = TextWrapping.Wrap,
                    FontWeight = FontWeights.Bold,
                    Foreground = Brushes.White,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Margin = new Thickness(2),
                };

                suggestionDock.Children.Add(errorIcon);
                suggestionDock.Children.Add(errorMessage);

                //Content template.
                errorHolder.Child = suggestionDock;
                this._errorPopup.Child = errorHolder;
            }
        }

        private void OpenSmartCodingWizard()
        {
            // Enters edition first so the wizard gets a visible, filled text box to write into.
            // This has no effect if CanEdit is false.
            this.EditionMode = true;
            var smartCodingWizardWindow = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 550,
                Width = 600,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.SmartCodingFunctionWizardPopupTitle
            };
            smartCodingWizardWindow.PopupContent = new SmartCodingFunctionWizard(this._tbx, smartCodingWizardWindow);
            HelpSubscriptionHelper.SubscribeF1ToHelp(smartCodingWizardWindow);
            // ShowDialog blocks until the wizard closes. The fixed 600 by 550 window is centred on
            // the main window.
            smartCodingWizardWindow.ShowDialog();
            smartCodingWizardWindow.Focus();
        }

        /// <summary>
        /// Subscribes to needed event like edition, compilation.
        /// </summary>
        private void SubscribeToEvent()
        {
            if (this._smartCodingWizardBtn != null)
            {
                this._smartCodingWizardBtn.Click += delegate { this.OpenSmartCodingWizard(); };
            }

            // Clicking either the hint or the display text starts edition. Handled stops the click
            // from bubbling to ancestors once editing starts.
            this._hintTbk.MouseDown += (s, e) =>
            {
                if (this.CanEdit)
                {
                    this.EditionMode = true;
                    e.Handled = true;
                }
            };

            this._tbk.MouseDown += (s, e) =>
            {
                if (this.CanEdit)
                {
                    this.EditionMode = true;
                    e.Handled = true;
                }
            };

            // While the suggestion popup is open, focus moving into it keeps edition running.
            // Otherwise losing focus ends edition and commits the text. If the popup was never
            // created, nothing happens.
            this._tbx.LostFocus += (s, e) =>
            {
                //Do nothing if opened with mouse on missing suggestion.
                if (this._suggestionsPopup != null && !this._suggestionsPopup.IsOpen)
                {
                    this.EditionMode = false;
                    if (this._tooltipHelperPopup != null)
                    {
                        this._tooltipHelperPopup.IsOpen = false;
                    }
                }
            };

            this._tbx.PreviewKeyDown += (s, e) =>
            {
                // Return and Escape both leave edition through ExitEditionMode, so Escape commits
                // the box text the same way Return does.
                if (e.Key == Key.Return || e.Key == Key.Escape)
                {
                    this.EditionMode = false;
                    if (this._tooltipHelperPopup != null)
                    {
                        this._tooltipHelperPopup.IsOpen = false; //Close the tooltip
                    }
                }
                else if (e.Key == Key.Space && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                {
                    // Ctrl+Space opens the wizard only in smart coding mode.
                    if (this.UseFunctionsSmartCoding)
                    {
                        this.OpenSmartCodingWizard();
                    }
                }
                else
                {
                    #region V2 behaviour
                    if (this.ShowSuggestions)
                    {
                        // The first Up or Down opens the suggestion popup, or the error popup when
                        // Suggestions is empty. The next one moves focus into the list and selects
                        // the first entry. Suggestions must not be null here, since Any() is
                        // called on it.
                        if (e.Key == Key.Down || e.Key == Key.Up)
                        {
                            if (this._suggestionsPopup != null && !this._suggestionsPopup.IsOpen)
                            {
                                // FutureText is published before Suggestions is read.
                                this.FutureText = this._tbx.Text;

                                this._suggestionsPopup.IsOpen = this.Suggestions.Any();
                                this._errorPopup.IsOpen = !this.Suggestions.Any();
                            }
                            else if (this._suggestionsList.Items.Count > 0)
                            {
                                this._suggestionsList.Focus();
                                this._suggestionsList.SelectedItem = this.Suggestions.FirstOrDefault();
                            }

                            // Keeps the smart coding block below from handling the same key. The
                            // event itself is not marked handled.
                            return;
                        }
                    }
                    #endregion

                    #region Smart coding
                    if (this.UseFunctionsSmartCoding)
                    {
                        // Same two-step use of Up and Down. The popup opens only when there are
                        // matches and the caret is not inside an unclosed call, and the tooltip
                        // closes whenever the popup opens.
                        if (e.Key == Key.Down || e.Key == Key.Up)
                        {
                            //Open the popup if not already opened.
                            if (this._suggestionsPopup != null && !this._suggestionsPopup.IsOpen)
                            {
                                //Don't close the popup when the user select a function.
                                this.UpdateSuggestionListFromSmartCoding();
                                this._suggestionsPopup.IsOpen = this.SmartCodingSuggestions.Any() 
                                    && this.CanDisplaySmartCoding();

                                if (this._tooltipHelperPopup != null)
                                {
                                    // The tooltip stays open only if it already was open and the
                                    // suggestion popup stayed closed.
                                    this._tooltipHelperPopup.IsOpen = this._tooltipHelperPopup.IsOpen && !this._suggestionsPopup.IsOpen;
                                }
                            }
                            else if (this._suggestionsList.Items.Count > 0)
                            {
                                this._suggestionsList.Focus();
                                this._suggestionsList.SelectedItem = this.SmartCodingSuggestions.FirstOrDefault();

                                if (this._tooltipHelperPopup != null)
                                {
                                    this._tooltipHelperPopup.IsOpen = false;
                                }
                            }
                        }
                    }
                    #endregion
                }
            };

            // SelectionChanged also fires when the caret moves, so suggestions follow the caret.
            // An open popup stays open while a word is before the caret. It opens on its own only
            // when AutomaticSmartCodingAutoCompletion is on.
            this._tbx.SelectionChanged += (s, e) =>
            {
                //Smart coding.
                if (this.UseFunctionsSmartCoding)
                {
                    if (this._suggestionsPopup != null)
                    {
                        this.UpdateSuggestionListFromSmartCoding();
                        this._suggestionsPopup.IsOpen = !string.IsNullOrEmpty(this.GetSmartCodingTextToComplete())
                            && this.SmartCodingSuggestions.Any()
                            && this.CanDisplaySmartCoding() 
                            && (this._suggestionsPopup.IsOpen || this.AutomaticSmartCodingAutoCompletion);
                    }

                    // The tooltip and the suggestion popup are never left open together; the
                    // tooltip closes whenever the suggestion popup is open.
                    if (this.SmartCodingTooltipHelper)
                    {
                        this.UpdateTooltipHelperContent();
                        
                        if (this._tooltipHelperPopup != null)
                        {
                            this._tooltipHelperPopup.IsOpen = this._tooltipHelperPopup.IsOpen 
                                && (this._suggestionsPopup == null || !this._suggestionsPopup.IsOpen);
                        }
                    }
                }
            };

            // The middle button opens the suggestion list in plain mode. In smart coding mode, any
            // click in the box closes the popup.
            this._tbx.PreviewMouseDown += (s, e) =>
            {
                if (this.ShowSuggestions && e.MiddleButton == MouseButtonState.Pressed)
                {
                    if (this._suggestionsPopup != null && !this._suggestionsPopup.IsOpen)
                    {
                        this.FutureText = this._tbx.Text;
                        this._suggestionsPopup.IsOpen = this.Suggestions.Any();
                        this._errorPopup.IsOpen = !this.Suggestions.Any();
                    }
                    else if (this._suggestionsList.Items.Count > 0)
                    {
                        this._suggestionsList.Focus();
                        this._suggestionsList.SelectedItem = this.Suggestions.FirstOrDefault();
                    }
                }
                else if (this.UseFunctionsSmartCoding)
                {
                    this._suggestionsPopup.IsOpen = false;
                }
            };

            this._tbx.MouseDown += (s, e) =>
            {
                if (this.UseFunctionsSmartCoding)
                {
                    this._suggestionsPopup.IsOpen = false;
                }
            };

            // Only edits made during edition update the popups, and ShowSuggestions takes
            // precedence over smart coding. The text assigned in EnterEditionMode also raises
            // this, since EditionMode is already true at that point.
            this._tbx.TextChanged += (s, e) =>
            {
                if (this.EditionMode && this.ShowSuggestions)
                {
                    this.FutureText = this._tbx.Text;
                    this._suggestionsPopup.IsOpen = this.Suggestions.Any();
                    this._errorPopup.IsOpen = !this.Suggestions.Any();
                }
                else if (this.EditionMode && this.UseFunctionsSmartCoding)
                {
                    this.FutureText = this._tbx.Text;
                    this.UpdateSuggestionListFromSmartCoding();
                    this._suggestionsPopup.IsOpen = !string.IsNullOrEmpty(this.GetSmartCodingTextToComplete()) 
                        && (this._suggestionsPopup.IsOpen || this.AutomaticSmartCodingAutoCompletion)
                        && this.SmartCodingSuggestions.Any()
                        && this.CanDisplaySmartCoding();
                }
            };

            // Keeps both popups offset by a third of the control width; a width of 90 gives 30.
            this._tbx.SizeChanged += (sender, args) =>
            {
                if (this.UseFunctionsSmartCoding)
                {
                    if (this._suggestionsPopup != null)
                    {
                        this._suggestionsPopup.HorizontalOffset = this.ActualWidth / 3;
                    }

                    if (this._tooltipHelperPopup != null)
                    {
                        this._tooltipHelperPopup.HorizontalOffset = this.ActualWidth / 3;
                    }
                }
                
            };

            // Software rendering is turned on only when the app setting parses as true. A missing
            // or unparsable value leaves rendering unchanged.
            bool renderLadderBySoftware;
            if (Boolean.TryParse(ConfigurationManager.AppSettings["ForceRenderLadderPropertyValidatorBySoftware"], out renderLadderBySoftware))
            {
                if (renderLadderBySoftware)
                {
                    this.Loaded += ForceRenderBySoftware; 
                }
            }

            // An EditionMode set before the template was applied was ignored by its change
            // callback, so edition is entered here.
            if (this.EditionMode && this.CanEdit)
            {
                this.EnterEditionMode();
            }
        }

        /// <summary>
        /// Setting RenderMode on the HwndTarget switches the whole window hosting this control to
        /// software rendering, not only this control.
        /// </summary>
        private void ForceRenderBySoftware(object sender, RoutedEventArgs e)
        {
            // get the PS
            PresentationSource ps = PresentationSource.FromVisual(this);
            if (ps != null)
            {
                // get the HwndTarget from the CompositionTarget
                HwndTarget hwndTarget = ps.CompositionTarget as HwndTarget;
                if (hwndTarget != null)
                {
                    // force RenderMode to SoftwareOnly
                    hwndTarget.RenderMode = RenderMode.SoftwareOnly;
                }
            }
        }

        /// <summary>
        /// Update content of the tooltip helper.
        /// </summary>
        private void UpdateTooltipHelperContent()
        {
            // The tooltip shows the call the caret is in and opens exactly when one is found.
            // Callers may close it again while the suggestion popup is open.
            string beforeCaret = this._tbx.Text;
            if (string.IsNullOrEmpty(beforeCaret) || this._tbx.CaretIndex == 0)
            {
                this.SmartCodingTooltipHelperFunction = null;
            }
            else
            {
                beforeCaret = beforeCaret.Substring(0, this._tbx.CaretIndex);
                this.SmartCodingTooltipHelperFunction = this.GetLatestFunctionCall(beforeCaret.ToCharArray());
            }

            if (this._tooltipHelperPopup != null)
            {
                this._tooltipHelperPopup.IsOpen = this.SmartCodingTooltipHelperFunction != null;
            }
        }

        /// <summary>
        /// Checks if can display the smart coding.
        /// Returns false if a function call was found before the caret and is not closed.
        /// </summary>
        /// <returns>True if the smart coding can be displayed.</returns>
        private bool CanDisplaySmartCoding()
        {
            // Suggestions are withheld while the caret is inside an unclosed call. This is false
            // for "ABS(x" when "ABS" matches a function with parentheses, and true for "ABS(x)".
            // The first two tests keep Substring and the scan away from empty input.
            return (string.IsNullOrEmpty(this._tbx.Text) || this._tbx.CaretIndex == 0 || 
                this.GetLatestFunctionCall(this._tbx.Text.Substring(0, this._tbx.CaretIndex).ToCharArray()) == null);
        }

        /// <summary>
        /// Method to get the function call surrounding the caret.
        /// </summary>
        /// <param name="previousCharacters">Section of the text before the caret.</param>
        /// <returns>If the code suggests there is a function call, returns the Function. Returns null otherwise.</returns>
        private FunctionIntelliSenseDescriptor GetLatestFunctionCall(char[] previousCharacters)
        {
            #region Variable declaration
            // Scans the text before the caret from right to left to find the function call the
            // caret sits in. For "ABS(x", the unmatched "(" sets canReturnWithParenthesisFunction.
            // "ABS" is then looked up at the start of the string, and the first match that uses
            // parentheses is returned. For "ABS(x)", the ")" and "(" pair up, both flags stay
            // false and the result is null. For "NOT x", the single space run sets
            // canReturnWithoutParenthesisFunction, so "NOT" can match a function without
            // parentheses. For "A B C", only "B" is tried, because "A" lies behind two space runs
            // and is rejected.
            var potentialWithoutParenthesisSpaceNumber = 0;
            // Number of ")" still waiting for their "(". While it is above zero, the characters
            // belong to a closed inner group and no word is collected.
            var parenthesisToCloseNumber = 0;
            var potentialFunctionCall = string.Empty;
            var canReturnWithoutParenthesisFunction = false;
            var canReturnWithParenthesisFunction = false;
            var canPotentiallyReturnAWithoutParenthesisFunction = true;
            FunctionIntelliSenseDescriptor foundFunction = null;
            // Starts as '\0' so that the first space met counts as a new space run.
            char previousChar = '\0'; 
            #endregion

            #region Iteration on characters
            for (var index = previousCharacters.Length - 1;
                 index >= 0 && foundFunction == null;
                 index--)
            {
                //If we are not in a parameter loop and we are in a function character.
                if (parenthesisToCloseNumber == 0 && this.IsFunctionChar(previousCharacters[index]))
                {
                    potentialFunctionCall = previousCharacters[index] + potentialFunctionCall;
                    // A word can still be a call without parentheses only if at most one space run
                    // separates it from the caret.
                    canPotentiallyReturnAWithoutParenthesisFunction = canPotentiallyReturnAWithoutParenthesisFunction && potentialWithoutParenthesisSpaceNumber <= 1;
                }
                else
                {
                    //If we arrived at the first character to parse and the string is not empty, we treat it like a character.
                    if (parenthesisToCloseNumber == 0 && !string.IsNullOrEmpty(potentialFunctionCall) 
                        && ((canPotentiallyReturnAWithoutParenthesisFunction && canReturnWithoutParenthesisFunction) || canReturnWithParenthesisFunction))
                    {
                        //We only count the number of non-conscutive spaces
                        if (previousChar != ' ' && previousCharacters[index] == ' ')
                        {
                            // The separating space is counted here because the switch below is
                            // skipped for this character.
                            potentialWithoutParenthesisSpaceNumber++;
                        }

                        //Return the function with same Identifier and the possibility to have parenthesis, or parenthesis.
                        var possibilities = FunctionIntelliSenseHelper.GetMatchingFunctions(potentialFunctionCall);
                        // Takes the first descriptor whose form fits. A function using parentheses
                        // needs an unmatched "(" after the word; one without parentheses needs a
                        // single space run after it.
                        foundFunction = possibilities.FirstOrDefault(
                            desc => (desc.UseParenthesis && canReturnWithParenthesisFunction) || 
                                (!desc.UseParenthesis && (canReturnWithoutParenthesisFunction && canPotentiallyReturnAWithoutParenthesisFunction)));
                        potentialFunctionCall = string.Empty;

                        if (foundFunction != null)
                        {
                            break;
                        }

                        previousChar = previousCharacters[index];
                        // The separator that ended the word is not passed to the switch, so a "("
                        // or ")" in this position does not change the parenthesis count.
                        continue;
                    }

                    potentialFunctionCall = string.Empty;
                    switch (previousCharacters[index])
                    {
                        case ')':
                            // Read backwards, a ")" opens a closed group. A call with parentheses
                            // cannot be returned until an unmatched "(" is found.
                            parenthesisToCloseNumber++;
                            canReturnWithParenthesisFunction = false;
                            canPotentiallyReturnAWithoutParenthesisFunction = potentialWithoutParenthesisSpaceNumber == 0;
                            break;
                        case '(':
                            //Check if the parenthesis was opened before a ')'.
                            if (parenthesisToCloseNumber > 0)
                            {
                                // This "(" closes a group opened by a ")" further right, so the
                                // caret is not inside that call.
                                parenthesisToCloseNumber--;
                                canReturnWithParenthesisFunction = false;
                            }
                            else
                            {
                                // An unmatched "(" means the caret is inside this call, and the
                                // next word to the left is its name.
                                canReturnWithParenthesisFunction = true;
                            }

                            // Once a space run has been passed, a parenthesis stops any later word
                            // from being taken as a call without parentheses.
                            canPotentiallyReturnAWithoutParenthesisFunction = potentialWithoutParenthesisSpaceNumber == 0;
                            break;
                        case ' ':
                            // Spaces keep the no-parenthesis form possible only for the first
                            // space run or for further spaces in that same run.
                            canPotentiallyReturnAWithoutParenthesisFunction = canPotentiallyReturnAWithoutParenthesisFunction && 
                                (potentialWithoutParenthesisSpaceNumber == 0 || previousChar == ' ');
                            if (previousChar != ' ')
                            {
                                potentialWithoutParenthesisSpaceNumber++;
                            }
                            
                            if (!canReturnWithParenthesisFunction && parenthesisToCloseNumber == 0)
                            {
                                // Outside parentheses and before any unmatched "(", a space run
                                // makes the next word a candidate call without parentheses.
                                canReturnWithoutParenthesisFunction = canPotentiallyReturnAWithoutParenthesisFunction;
                            }

                            break;
                        default:
                            // Any other separator, such as an operator, seen after a space run
                            // rules out the no-parenthesis form.
                            canPotentiallyReturnAWithoutParenthesisFunction = 
                                canPotentiallyReturnAWithoutParenthesisFunction && potentialWithoutParenthesisSpaceNumber == 0;
                            break;
                    }
                }

                previousChar = previousCharacters[index];
            }
            #endregion

            #region String case

            //We don't forget to try to catch the last function before the start of the string.
            if (foundFunction == null && !string.IsNullOrEmpty(potentialFunctionCall))
            {
                if ((canPotentiallyReturnAWithoutParenthesisFunction && canReturnWithoutParenthesisFunction) || canReturnWithParenthesisFunction)
                {
                    //Return the function with same Identifier and the possibility to have parenthesis, or parenthesis.
                    var possibilities = FunctionIntelliSenseHelper.GetMatchingFunctions(potentialFunctionCall);
                    foundFunction = possibilities.FirstOrDefault(
                        desc => (desc.UseParenthesis && canReturnWithParenthesisFunction) ||
                                (!desc.UseParenthesis && canPotentiallyReturnAWithoutParenthesisFunction && canReturnWithoutParenthesisFunction));
                }
            }

            #endregion

            return foundFunction;
        }

        /// <summary>
        /// Method called after the dispose the ladder element.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="routedEventArgs">Args of the event.</param>
        void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Mirrors OnLoaded, so an unloaded control receives no grid updates.
            if (this._virtualizingGrid != null)
            {
                this._virtualizingGrid.VisualChanged -= this.VirtualizingGridOnVisualChanged;
            }
        }

        /// <summary>
        /// Method called after the creation of the ladder element.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="routedEventArgs">Args of the event.</param>
        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // We subscribe to the event of the virtualization grid. When the scroll happen the adorner will have to be rendered
            this._virtualizingGrid = TreeHelper.FindVisualAncestor<VirtualizingGrid>(this);
            if (this._virtualizingGrid != null)
            {
                this._virtualizingGrid.VisualChanged += this.VirtualizingGridOnVisualChanged;
            }

            //Retrieves the RungController containing the ladder element
            LadderElementViewModel parentPropertyViewModel = this.DataContext as LadderElementViewModel;
            // The rung controller is read once at load; a later DataContext change is picked up
            // only on the next Loaded.
            if (parentPropertyViewModel != null)
            {
                this._parentRungController = parentPropertyViewModel.ParentRung;
            }
        }

        /// <summary>
        /// Method called when the visual of the virtualization grid changed.
        /// </summary>
        /// <param name="sender">Sender raising the event.</param>
        /// <param name="eventArgs">Args of the event.</param>
        private void VirtualizingGridOnVisualChanged(object sender, EventArgs eventArgs)
        {
            // Redraws the adorner only when this control's rung lies within the grid's rendered
            // range. Without a rung controller or an adorner layer, nothing happens.
            if (this._parentRungController != null)
            {
                int rungPosition = this._parentRungController.Entity.RungIndex;
                //We check if the Rung is currently visible in the VirtualizingGrid
                if (rungPosition >= this._virtualizingGrid.FirstRenderedIndex
                    && rungPosition <= this._virtualizingGrid.LastRenderedIndex
                    && this._adornerLayer != null && this._adornerLayer.GetAdorners(this) != null)
                {
                    //We invalidate the view to force rerender of the Validator Adorner
                    this._adornerLayer.Update(this);
                }
            }
        }

        /// <summary>
        /// Exits the edition mode of the dependency property.
        /// </summary>
        private void ExitEditionMode()
        {
            this._tbk.Visibility = Visibility.Visible;
            this._tbx.Visibility = Visibility.Collapsed;

            if (this._suggestionsPopup != null)
            {
                this._suggestionsPopup.IsOpen = false;
            }

            if (this._errorPopup != null)
            {
                this._errorPopup.IsOpen = false;
            }

            if (this._smartCodingWizardBtn != null)
            {
                // The wizard button stays visible for 500 ms after leaving edition.
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the change is
                // marshalled to the dispatcher. AutoReset is left true, so the timer keeps firing
                // until the dispatched action stops it. The button copies the text box visibility
                // at that moment, so re-entering edition within the delay keeps it shown.
                var delayedHide = new Timer(500);
                delayedHide.Elapsed += (sender, e) =>
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(
                        () =>
                        {
                            delayedHide.Stop();
                            this._smartCodingWizardBtn.Visibility = this._tbx.Visibility;
                        }));
                };
                delayedHide.Start();
            }

            // Commits the box text on every exit, whatever key or event ended edition.
            this.Text = this._tbx.Text;

            // Returns keyboard focus to the enclosing rung, if there is one.
            var rungControl = TreeHelper.FindVisualAncestor<RungControl>(this);
            if (rungControl != null)
            {
                rungControl.Focus();
            }
        }

        /// <summary>
        /// Enters the edition mode of the dependency property.
        /// </summary>
        private void EnterEditionMode()
        {
            // Popups are built lazily on the first entry and reused afterwards. The tooltip popup
            // is built only in smart coding mode.
            this.InitializeSuggestionPopup();
            this.InitializeTooltipHelperPopup();
            this.InitializeErrorPopup();

            this._tbk.Visibility = Visibility.Collapsed;
            this._tbx.Visibility = Visibility.Visible;

            if (this._smartCodingWizardBtn != null)
            {
                this._smartCodingWizardBtn.Visibility = Visibility.Visible;
            }

            this._tbx.Focus();
            // FutureText takes the box's previous content before the box is reloaded from Text.
            this.FutureText = this._tbx.Text;
            this._tbx.Text = this.Text;

            // Puts the caret at the end so that typing appends.
            if (!string.IsNullOrEmpty(this.Text))
            {
                this._tbx.CaretIndex = this.Text.Length;
            }
        }

        /// <summary>
        /// Called when [suggestions list mouse left button up].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnSuggestionsListMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // In smart coding mode the choice is inserted and edition continues. In plain mode the
            // selection replaces the whole Text and edition ends. A click with nothing selected is
            // swallowed.
            if (this._suggestionsList.SelectedItem != null)
            {
                if (this.UseFunctionsSmartCoding)
                {
                    this.PlaceSmartCodingSuggestionInTextBox(this.GetSmartCodingTextToComplete(), (FunctionIntelliSenseDescriptor)this._suggestionsList.SelectedItem);
                }
                else
                {
                    this._tbx.Text = this._suggestionsList.SelectedItem.ToString();
                    this.EditionMode = false;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Called when [suggestions list preview key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void OnSuggestionsListPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return applies the selection the same way a click does.
            if (e.Key == Key.Return && this._suggestionsList.SelectedItem != null)
            {
                if (this.UseFunctionsSmartCoding)
                {
                    this.PlaceSmartCodingSuggestionInTextBox(
                        this.GetSmartCodingTextToComplete(), 
                        (FunctionIntelliSenseDescriptor)this._suggestionsList.SelectedItem);
                }
                else
                {
                    this._tbx.Text = this._suggestionsList.SelectedItem.ToString();
                    this.EditionMode = false;
                }
            }
            else if (e.Key == Key.Escape || e.Key == Key.Back || e.Key == Key.Delete)
            {
                // Backspace, Delete and Escape in the list end edition and commit the box text.
                this.EditionMode = false;
                if (this._tooltipHelperPopup != null)
                {
                    this._tooltipHelperPopup.IsOpen = false; //Close the tooltip
                }
            }
        }
        #endregion

        /// <summary>
        /// Hides Popup.IsOpen with new, so only writes through a PopupWithHelp reference run this
        /// setter. F1 help is subscribed each time the popup goes from closed to open. Writes
        /// through a Popup reference or a binding bypass it.
        /// </summary>
        private class PopupWithHelp : Popup
        {
            public new bool IsOpen
            {
                get
                {
                    return base.IsOpen;
                }
                set
                {
                    // Setting the current value again does nothing.
                    if (value != base.IsOpen)
                    {
                        if (value)
                        {
                            HelpSubscriptionHelper.SubscribeF1ToHelp(this);
                        }

                        base.IsOpen = value;
                    }
                }
            }
        }
    }
}
