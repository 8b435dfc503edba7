using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Start
{
    /// <summary>
    /// Registers, once for the process, every service that the views, presenters and controllers
    /// resolve through the service locator, each with the class that does its work.
    /// </summary>
    public static class StartServices
    {
        private static readonly object Sync = new object();
        private static DictionaryServiceLocator _locator;

        /// <summary>
        /// Registers the services and sets the locator; the program workspace controller is made by
        /// <paramref name="createWorkspace"/> once the other services can be resolved, and the
        /// program validation service is made from it. Later calls only set the same locator again.
        /// </summary>
        public static void Register(Func<IProgramWorkspaceController> createWorkspace)
        {
            lock (Sync)
            {
                if (_locator != null)
                {
                    ServiceLocator.SetLocatorProvider(() => _locator);
                    return;
                }
                var debugMessages = new DebugMessageService();
                var services = new Dictionary<Type, object>
                {
                    { typeof(ISoMachineBasicContext), SoMachineBasicContext.Instance },
                    { typeof(ITransactionManager), new TransactionManager() },
                    { typeof(ICatalogueService), CatalogueService.Default },
                    { typeof(ICatalogCustomService), new CatalogCustomService() },
                    { typeof(IManagementLevelService), new ManagementLevelService() },
                    { typeof(IInstructionValidatorManager), new InstructionValidatorManager() },
                    { typeof(IDebugMessageService), debugMessages },
                    { typeof(IDragAndDropService), new DragAndDropService() },
                    { typeof(INotifyUser), new UserNotifier() },
                    { typeof(IProjectDirtyService), new ProjectDirtyService() },
                    { typeof(IIndexedFunctionBlockService), new IndexedFunctionBlockService() },
                    { typeof(IAsyncCodeGeneratorService), new AsyncCodeGeneratorService() },
                    { typeof(IRisingFallingHandler), new RisingFallingHandler() }
                };
                var locator = new DictionaryServiceLocator(services);
                ServiceLocator.SetLocatorProvider(() => locator);
                var workspace = createWorkspace();
                var validation = new ProgramValidationService(workspace, debugMessages);
                services.Add(typeof(IProgramWorkspaceController), workspace);
                services.Add(typeof(IProgramValidationService), validation);
                services.Add(typeof(IValidationService), validation);
                _locator = locator;
            }
        }

        /// <summary>
        /// Puts the user's saved ladder editor settings (shortcut set, grid) in force, as the system
        /// settings do when they are opened: the editor reads them before the settings are opened.
        /// </summary>
        public static void ApplySavedSettings()
        {
            LadderSettings.Apply(new LadderEditorSettingsViewModel());
        }

        /// <summary>
        /// The ladder panel's rising and falling edge handler: the panel keeps it and calls nothing on it.
        /// </summary>
        public sealed class RisingFallingHandler : IRisingFallingHandler
        {
        }

        /// <summary>
        /// The service locator over the registered services; a service not registered throws
        /// ActivationException.
        /// </summary>
        private sealed class DictionaryServiceLocator : CommonServiceLocator.ServiceLocatorImplBase
        {
            private readonly Dictionary<Type, object> _services;

            /// <summary>
            /// Serves the given services.
            /// </summary>
            public DictionaryServiceLocator(Dictionary<Type, object> services)
            {
                _services = services;
            }

            /// <summary>
            /// The service registered for the type.
            /// </summary>
            protected override object DoGetInstance(Type serviceType, string key)
            {
                return _services[serviceType];
            }

            /// <summary>
            /// The one service registered for the type.
            /// </summary>
            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new[] { _services[serviceType] };
            }
        }
    }
}
