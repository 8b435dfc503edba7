namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    /// <summary>
    ///   Interaction logic for TabStatusIcon.xaml
    /// </summary>
    public partial class TabStatusIcon
    {
        #region Properties

        /// <summary>
        ///   Gets or sets whether it is a button.
        /// </summary>
        /// <value>The state.</value>
        public bool IsButton
        {
            get
            {
                // The cast is safe because the property is registered as bool with default false.
                return (bool)GetValue(IsButtonProperty);
            }

            set
            {
                SetValue(IsButtonProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of show OK Icon.
        /// </summary>
        /// <value>The value of show OK Icon.</value>
        public bool ShowOkIcon
        {
            get
            {
                return (bool)GetValue(ShowOkIconProperty);
            }

            set
            {
                SetValue(ShowOkIconProperty, value);
            }
        }

        /// <summary>
        ///   Gets or sets the message level.
        /// </summary>
        /// <value>The message level.</value>
        public MessageLevel MessageLevel
        {
            get
            {
                // The default when unset is MessageLevel.Good, not the first enum value.
                return (MessageLevel)GetValue(MessageLevelProperty);
            }

            set
            {
                SetValue(MessageLevelProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the device message level.
        /// </summary>
        /// <value>The device message level.</value>
        public DeviceMessageLevel DeviceMessageLevel
        {
                    get
                    {
                        // The default when unset is DeviceMessageLevel.None.
                        return (DeviceMessageLevel)GetValue(DeviceMessageLevelProperty);
                    }

                    set
                    {
                        SetValue(DeviceMessageLevelProperty, value);
                    }
        }

        /// <summary>
        /// Gets or sets the information level.
        /// </summary>
        /// <value>
        /// The information level.
        /// </value>
        public InformationLevel InformationLevel
        {
            get
            {
                // The default when unset is InformationLevel.None.
                return (InformationLevel)GetValue(InformationLevelProperty);
            }

            set
            {
                SetValue(InformationLevelProperty, value);
            }
        }
        #endregion

        #region Dependency Properties

        /// <summary>
        ///   The IsButton Property.
        /// </summary>
        public static readonly DependencyProperty IsButtonProperty = DependencyProperty.Register("IsButton", typeof(bool), typeof(TabStatusIcon), new PropertyMetadata(false));

        /// <summary>
        /// The ShowOkIcon Property.
        /// </summary>
        public static readonly DependencyProperty ShowOkIconProperty = DependencyProperty.Register("ShowOkIcon", typeof(bool), typeof(TabStatusIcon), new PropertyMetadata(false));

        /// <summary>
        ///   The MessageLevel Property.
        /// </summary>
        public static readonly DependencyProperty MessageLevelProperty = DependencyProperty.Register("MessageLevel", typeof(MessageLevel), typeof(TabStatusIcon), new PropertyMetadata(MessageLevel.Good));

        /// <summary>
        /// Dependency Property for DeviceMessageLevel.
        /// </summary>
        public static readonly DependencyProperty DeviceMessageLevelProperty = DependencyProperty.Register("DeviceMessageLevel", typeof(DeviceMessageLevel), typeof(TabStatusIcon), new PropertyMetadata(DeviceMessageLevel.None));

        /// <summary>
        /// Dependency Property for InformationLevel.
        /// </summary>
        public static readonly DependencyProperty InformationLevelProperty = DependencyProperty.Register("InformationLevel", typeof(InformationLevel), typeof(TabStatusIcon), new PropertyMetadata(InformationLevel.None));

        #endregion

        #region Events

        /// <summary>
        ///   Event fired when user clicks on the button.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add
            {
                // Handlers are attached to the routed ClickEvent, so a parent element can also
                // handle a click that bubbles up from this control.
                AddHandler(ClickEvent, value);
            }

            remove
            {
                RemoveHandler(ClickEvent, value);
            }
        }

        /// <summary>
        ///   The click event ID
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(TabStatusIcon));

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TabStatusIcon" /> class.
        /// </summary>
        public TabStatusIcon()
        {
            // Loads the Grid named MainButton from markup; the control gets its look only from
            // there.
            this.InitializeComponent();
        }
    }
}
