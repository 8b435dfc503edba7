/*
 * Keeps a list of view models in step with the debug message service, wrapping each message with
 * the name of the POU it concerns and its zero-based position in the service's order. The
 * constructor fetches both services from the service locator, hooks the project loading events and
 * the service's collection, then fills the list once. Every later change to the service's
 * collection rebuilds the whole list. The exception is while a project is loading: those changes
 * are ignored, and nothing refills the list until the collection changes again after loading ends.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// The program messages list: mirrors the messages of the debug message service, each with the
    /// POU and rung it is about, and holds still while a project loads.
    /// </summary>
    public class ProgramDebugController
    {
        /// <summary>
        /// Set between the project's loading and loaded events; protected so overrides of the
        /// handlers and of OnMessagesCollectionChanged can read it.
        /// </summary>
        protected bool _isProjectLoading;

        public ProgramDebugController()
        {
            DebugMessageService = ServiceLocator.Current.GetInstance<IDebugMessageService>();
            Context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            Messages = new ObservableCollection<DebugMessageViewModel>();
            // These handlers go to the project descriptor that is current at construction; Context
            // must already be set here, since CurrentProject reads it.
            CurrentProject.NewProjectLoading += OnCurrentProjectLoading;
            CurrentProject.NewProjectLoaded += OnCurrentProjectLoaded;
            DebugMessageService.Messages.CollectionChanged += OnServiceMessagesChanged;
            FillMessages();
        }

        public IDebugMessageService DebugMessageService { get; private set; }

        public ISoMachineBasicContext Context { get; private set; }

        public ProjectDescriptor CurrentProject
        {
            get { return Context.CurrentProject; }
        }

        public ObservableCollection<DebugMessageViewModel> Messages { get; private set; }

        protected virtual void OnCurrentProjectLoading(object sender, ProjectLoadedEventArgs args)
        {
            _isProjectLoading = true;
        }

        protected virtual void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
        {
            _isProjectLoading = false;
        }

        /// <summary>
        /// Takes the service's messages again.
        /// </summary>
        protected virtual void OnMessagesCollectionChanged()
        {
            FillMessages();
        }

        private void OnServiceMessagesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_isProjectLoading)
            {
                return;
            }
            OnMessagesCollectionChanged();
        }

        private void FillMessages()
        {
            // Clearing first and numbering from zero keeps each item's position equal to its index
            // in the service's collection at the time of the fill.
            Messages.Clear();
            var position = 0;
            foreach (var message in DebugMessageService.Messages.ToList())
            {
                // ToList copies the service's messages before the loop, so the loop walks a fixed
                // list. A message with no POU of its own falls back to the IL/ladder POU holding
                // its rung; with neither, the name passed on is null.
                Messages.Add(new DebugMessageViewModel(message, PouName(message.Pou ?? FindPou(message.Rung)), position++));
            }
        }

        /// <summary>The IL/ladder POU that holds the rung, or null.</summary>
        private PouBase FindPou(RungEntity rung)
        {
            return rung == null ? null : CurrentProject.SoftwareConfiguration.Pous.OfType<IlLadderPou>().FirstOrDefault(p => p.RungEntities.Contains(rung));
        }

        /// <summary>The POU's name, or as the program tree names a POU without one ("POU 2").</summary>
        private static string PouName(PouBase pou)
        {
            if (pou == null)
            {
                return null;
            }
            return string.IsNullOrEmpty(pou.Name)
                ? string.Format(CultureInfo.CurrentUICulture, Common.CommonResources.LocalizationResources.PouIndexWithoutNameTemplate, pou.PouIndex)
                : pou.Name;
        }
    }
}
