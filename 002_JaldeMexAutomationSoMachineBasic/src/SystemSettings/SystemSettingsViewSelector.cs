namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// System Settings view Selector.
    /// </summary>
    public class SystemSettingsViewSelector : DataTemplateSelector
    {
        #region Properties

        /// <summary>
        /// Gets or sets the general settings template.
        /// </summary>
        /// <value>The general settings template.</value>
        public DataTemplate GeneralSettingsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the ladder editor settings template.
        /// </summary>
        /// <value>The ladder editor settings template.</value>
        public DataTemplate LadderEditorSettingsTemplate { get; set; }
		/// <summary>
		/// Gets or sets the configuration settings template.
		/// </summary>
		/// <value>The configuration settings template.</value>
		public DataTemplate ConfigurationSettingsTemplate { get; set; }
		/// <summary>
		/// Gets or sets the activation settings template.
		/// </summary>
		/// <value>The activation settings template.</value>
		public DataTemplate ActivationSettingsTemplate { get; set; }
		/// <summary>
		/// Gets or sets the smart coding settings template.
		/// </summary>
		/// <value>The smart coding settings template.</value>
		public DataTemplate SmartCodingSettingsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the default template.
        /// </summary>
        /// <value>The default template.</value>
        public DataTemplate DefaultTemplate { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate" /> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>Returns a <see cref="T:System.Windows.DataTemplate" /> or null. The default value is null.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The container must be a FrameworkElement; any other container gets no template.
            FrameworkElement element = container as FrameworkElement;

            // The item is the selected tree item type, not a view model, so the template follows
            // the page type directly.
            if (element != null && item is SystemSettingsTreeItemType)
            {
                SystemSettingsTreeItemType systemSettingsType = (SystemSettingsTreeItemType)item;

				// Each page type needs its own case here and a template set in markup; a case
				// whose property was never set returns null.
				switch (systemSettingsType)
				{
					case SystemSettingsTreeItemType.General:
						return GeneralSettingsTemplate;
					case SystemSettingsTreeItemType.LadderEditor:
						return LadderEditorSettingsTemplate;
					case SystemSettingsTreeItemType.Configuration:
						return ConfigurationSettingsTemplate;
					case SystemSettingsTreeItemType.Activation:
						return ActivationSettingsTemplate;
					case SystemSettingsTreeItemType.SmartCoding:
						return SmartCodingSettingsTemplate;
					// None and any value without a case fall back to DefaultTemplate.
					default:
						return DefaultTemplate;
				}
            }

            // Null leaves the choice to WPF's default template lookup.
            return null;
        }

        #endregion
    }
}
