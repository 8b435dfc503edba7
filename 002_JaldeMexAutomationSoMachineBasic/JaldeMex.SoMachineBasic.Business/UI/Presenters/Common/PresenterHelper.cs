using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{

    /// <summary>
    /// The one event aggregator through which the modules tell each other of selections and
    /// commands, and the main presenter of the application.
    /// </summary>
    public static class PresenterHelper
    {
        private static readonly IEventAggregator EventAggregator = new EventAggregator();

        /// <summary>
        /// The presenter of the main window, set by the shell when it starts.
        /// </summary>
        public static object Presenter { get; set; }

        public static void Publish<TEvent, TArgs>(TArgs args) where TEvent : CompositePresentationEvent<TArgs>, new()
        {
            EventAggregator.GetEvent<TEvent>().Publish(args);
        }

        public static SubscriptionToken Suscribe<TEvent, TArgs>(Action<TArgs> action, ThreadOption threadOption) where TEvent : CompositePresentationEvent<TArgs>, new()
        {
            return EventAggregator.GetEvent<TEvent>().Subscribe(action, threadOption);
        }

        public static void Unsuscribe<TEvent, TArgs>(Action<TArgs> action) where TEvent : CompositePresentationEvent<TArgs>, new()
        {
            EventAggregator.GetEvent<TEvent>().Unsubscribe(action);
        }
    }
}
