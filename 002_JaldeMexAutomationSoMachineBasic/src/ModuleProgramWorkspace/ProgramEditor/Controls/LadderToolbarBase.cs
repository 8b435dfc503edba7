/*
 * Abstract base for ladder toolbars: it starts collapsed and is shown or collapsed through
 * IsUserControlVisible. While loaded, it listens to the application context and calls the
 * subclass's Analyze when "ConnectedAndSync" changes. Subclasses handle data context changes
 * themselves. They can route value status events through BaseObjectOnValueStatusChanged, which
 * records whether the value is invalid before calling Analyze.
 */
#region

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    public abstract class LadderToolbarBase : UserControl
    {
        #region DependencyProperties

        /// <summary>
        /// Defaults to false, which matches the collapsed state set in the constructor. The
        /// callback maps true to Visible and false to Collapsed.
        /// </summary>
        public static readonly DependencyProperty IsUserControlVisibleProperty =
            DependencyProperty.Register("IsUserControlVisible",
                                        typeof (bool),
                                        typeof (LadderToolbarBase),
                                        new UIPropertyMetadata(false, OnIsUserControlVisiblePropertyChangedCallback));

        public bool IsUserControlVisible
        {
            get { return (bool) GetValue(IsUserControlVisibleProperty); }
            set { SetValue(IsUserControlVisibleProperty, value); }
        }

        private static void OnIsUserControlVisiblePropertyChangedCallback(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LadderToolbarBase ladderToolbarBase = d as LadderToolbarBase;

            if (ladderToolbarBase != null)
            {
                ladderToolbarBase.Visibility = ladderToolbarBase.IsUserControlVisible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion DependencyProperties

        #region Constructors

        protected LadderToolbarBase()
        {
            ProjectContext = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();

            // Collapsed here because the default value false never raises the change callback.
            Visibility = Visibility.Collapsed;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            DataContextChanged += OnLadderContactOrCoilToolbarDataContextChanged;
        }
        #endregion Constructors

        #region Members

        protected readonly ISoMachineBasicContext ProjectContext;
        /// <summary>
        /// True when the last reported value status was invalid; reset to false on each load.
        /// </summary>
        protected bool InvalidValue;

        #endregion Members

        #region Methods

        /// <summary>
        /// Overrides should call this base method so the application context handler is still
        /// removed.
        /// </summary>
        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ProjectContext.ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            ProjectContext.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
            InvalidValue = false;
        }

        protected abstract void OnLadderContactOrCoilToolbarDataContextChanged(object sender, DependencyPropertyChangedEventArgs e);

        public abstract void Analyze();

        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ConnectedAndSync"))
            {
                Analyze();
            }
        }

        /// <summary>
        /// Status events with a null or empty value are ignored completely: InvalidValue is left
        /// unchanged and Analyze is not called.
        /// </summary>
        protected void BaseObjectOnValueStatusChanged(object sender, ValueStatusEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Value))
            {
                InvalidValue = !e.IsValid;
                Analyze();
            }
        }

        #endregion //Methods
    }
}
