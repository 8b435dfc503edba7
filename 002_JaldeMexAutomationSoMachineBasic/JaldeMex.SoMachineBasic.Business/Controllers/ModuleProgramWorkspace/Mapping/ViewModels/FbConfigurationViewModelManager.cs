/*
 * Keeps one configuration view model factory per program tree item, in a single instance built
 * eagerly. The constructor first registers the fixed communication, data logging and clock kinds.
 * It then walks the program element kinds; for each motion block that ProgramTreeItemTypeHelper
 * maps to a tree item, it registers a pulse train view model for Pto names and a drive view model
 * otherwise. GetFactory returns null for kinds that have no factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// Finds, for a program tree item of function blocks, the factory of their configuration
    /// view models.
    /// </summary>
    public sealed class FbConfigurationViewModelManager
    {
        /// <summary>
        /// Built when the class is first used, so all registrations have run before any caller can
        /// reach the instance.
        /// </summary>
        private static readonly FbConfigurationViewModelManager _instance = new FbConfigurationViewModelManager();
        private readonly Dictionary<ProgramTreeItemType, FbConfigurationViewModelFactory> _factories = new Dictionary<ProgramTreeItemType, FbConfigurationViewModelFactory>();

        private FbConfigurationViewModelManager()
        {
            Register(ProgramTreeItemType.ReadVarBasic, fb => new VarBasicViewModel(fb));
            Register(ProgramTreeItemType.WriteVarBasic, fb => new VarBasicViewModel(fb));
            Register(ProgramTreeItemType.WriteReadVarBasic, fb => new WriteReadVarBasicViewModel(fb));
            Register(ProgramTreeItemType.DataLoggingBlock, fb => new DataLogging.DataLoggingViewModel(fb));
            Register(ProgramTreeItemType.SendRecvMsgBasic, fb => new SendRecvMsgViewModel(fb));
            Register(ProgramTreeItemType.SendRecvSMS, fb => new SendRecvMsgViewModel(fb));
            Register(ProgramTreeItemType.Rtc, fb => new RtcViewModel(fb));
            // Only names that start with Mc and that the helper maps reach the inner test. The
            // helper maps such names only when they end with Pto or Atv, so the else branch
            // receives the Atv ones.
            foreach (var type in Enum.GetValues(typeof(Entities.Program.ProgramElementTypes)).Cast<Entities.Program.ProgramElementTypes>())
            {
                ProgramTreeItemType treeItemType;
                if (ProgramTreeItemTypeHelper.TryGetTreeItemType(type, out treeItemType) && type.ToString().StartsWith("Mc"))
                {
                    if (type.ToString().EndsWith("Pto"))
                    {
                        Register(treeItemType, fb => new Pto.FbPtoViewModel(fb));
                    }
                    else
                    {
                        Register(treeItemType, fb => new DriveViewModel(fb));
                    }
                }
            }
        }

        public static FbConfigurationViewModelManager Instance
        {
            get { return _instance; }
        }

        public void Register(ProgramTreeItemType treeItemType, Func<IFunctionBlock, FbConfigurationViewModelBase> create)
        {
            // Registering a tree item again replaces its factory.
            _factories[treeItemType] = new FbConfigurationViewModelFactory(create);
        }

        /// <summary>
        /// The factory of that kind of block, or null.
        /// </summary>
        public FbConfigurationViewModelFactory GetFactory(ProgramTreeItemType treeItemType)
        {
            FbConfigurationViewModelFactory factory;
            return _factories.TryGetValue(treeItemType, out factory) ? factory : null;
        }
    }
}
