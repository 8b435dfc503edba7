/*
 * Finds every concrete tree item view model factory in the loaded assemblies and keeps one
 * instance of each, keyed by the page template type it reports. The scan runs once, when the
 * single shared instance is first requested. Callers then ask GetFactory for a template type and
 * use the returned factory to build view models.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

    internal class DisplayPageTreeItemFactoryManager
    {
        #region Private Members
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static DisplayPageTreeItemFactoryManager _instance;

        /// <summary>
        /// Holds at most one factory per TemplateType, keyed by the factory's own PageType.
        /// </summary>
        private readonly Dictionary<TemplateType, IDisplayPageTreeItemViewModelFactory> _factories = new Dictionary<TemplateType, IDisplayPageTreeItemViewModelFactory>();

        #endregion

        #region Constructor

        private DisplayPageTreeItemFactoryManager()
        {
            this.GetAndCreateFactories();
        }

        #endregion

        #region Singleton

        public static DisplayPageTreeItemFactoryManager Instance
        {
            get { return _instance ?? (_instance = new DisplayPageTreeItemFactoryManager()); }
        }

        #endregion

        #region Public Interface

        public IDisplayPageTreeItemViewModelFactory GetFactory(TemplateType pageType)
        {
            // A template type with no registered factory returns null, so callers must check the
            // result.
            if (!_factories.ContainsKey(pageType))
                return null;

            return _factories[pageType];
        }

        #endregion

        #region Private Utilities

        private void GetAndCreateFactories()
        {
            List<Type> listOfFactoryTypes = new List<Type>();
            // get the factories defined in all loaded assemblies
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblies)
                listOfFactoryTypes.AddRange(assembly.GetLoadedTypes().Where(item => typeof(IDisplayPageTreeItemViewModelFactory).IsAssignableFrom(item) && !item.IsAbstract));

            foreach (Type type in listOfFactoryTypes)
            {
                // get the default constructor
                ConstructorInfo constructor = type.GetConstructor(Type.EmptyTypes);
                // Factory types without a public parameterless constructor are skipped silently.
                if (constructor != null)
                {
                    var factory = constructor.Invoke(null) as IDisplayPageTreeItemViewModelFactory;
                    // Dictionary.Add throws if two factories report the same PageType, which stops
                    // the constructor.
                    this._factories.Add(factory.PageType, factory);
                }
            }
        }

        #endregion
    }
}
