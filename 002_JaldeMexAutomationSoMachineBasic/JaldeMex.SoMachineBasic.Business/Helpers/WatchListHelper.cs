using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// The animation table: the expressions of the shown watch lists that the controller link
    /// reads. While the project is not in step with the controller, the expressions are stored
    /// and enter the table once it is.
    /// </summary>
    public class WatchListHelper
    {
        private static WatchListHelper _instance;

        private readonly ISoMachineBasicContext _context;
        private readonly Dictionary<WatchListController, HashSet<string>> _monitored = new Dictionary<WatchListController, HashSet<string>>();
        private readonly Dictionary<WatchListController, List<string>> _stored = new Dictionary<WatchListController, List<string>>();

        public WatchListHelper(ISoMachineBasicContext context)
        {
            _context = context;
            InvalidAddress = new HashSet<string>();
            _context.ApplicationContext.PropertyChanged += OnApplicationContextPropertyChanged;
        }

        public static WatchListHelper Instance
        {
            get { return _instance ?? (_instance = new WatchListHelper(ServiceLocator.Current.GetInstance<ISoMachineBasicContext>())); }
        }

        /// <summary>
        /// Expressions of the table that name no object of the project: the controller cannot read them.
        /// </summary>
        public HashSet<string> InvalidAddress { get; private set; }

        /// <summary>
        /// Every expression read for the shown watch lists, each once.
        /// </summary>
        public IEnumerable<string> AnimationTableObjects
        {
            get { return _monitored.Values.SelectMany(e => e).Distinct().ToList(); }
        }

        public IEnumerable<string> GetMonitoredExpressionsInWatchList(WatchListController controller)
        {
            HashSet<string> expressions;
            return _monitored.TryGetValue(controller, out expressions) ? expressions.ToList() : new List<string>();
        }

        /// <summary>
        /// Keeps the expressions shown by the controller's grid, to be read once in step with the controller.
        /// </summary>
        public void StoreWatchlistExpressions(WatchListController controller, IEnumerable<string> expressions)
        {
            _stored[controller] = expressions.ToList();
        }

        public void CleanWatchlistExpressions(WatchListController controller)
        {
            _stored.Remove(controller);
        }

        public void DynamicallyAddAnimationTableObjects(WatchListController controller, IEnumerable<string> expressions)
        {
            HashSet<string> monitored;
            if (!_monitored.TryGetValue(controller, out monitored))
            {
                monitored = new HashSet<string>();
                _monitored[controller] = monitored;
            }
            foreach (var expression in expressions.ToList())
            {
                monitored.Add(expression);
                if (_context.PlcObjects.GetPlcObject(StripBit(expression), false, true) == null)
                {
                    InvalidAddress.Add(expression);
                }
            }
        }

        public void DynamicallyRemoveAnimationTableObjects(WatchListController controller, IEnumerable<string> expressions)
        {
            HashSet<string> monitored;
            if (!_monitored.TryGetValue(controller, out monitored))
            {
                return;
            }
            foreach (var expression in expressions.ToList())
            {
                monitored.Remove(expression);
                if (!AnimationTableObjects.Contains(expression))
                {
                    InvalidAddress.Remove(expression);
                }
            }
            if (monitored.Count == 0)
            {
                _monitored.Remove(controller);
            }
        }

        private static string StripBit(string expression)
        {
            return OperandTypeHelpers.IsBitExtraction(expression) ? expression.Substring(0, expression.LastIndexOf(':')) : expression;
        }

        /// <summary>
        /// In step with the controller the stored expressions enter the table; out of step the
        /// table is emptied and its expressions are stored again.
        /// </summary>
        private void OnApplicationContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsSyncWithPlc")
            {
                return;
            }
            if (_context.ApplicationContext.IsSyncWithPlc)
            {
                foreach (var stored in _stored.ToList())
                {
                    DynamicallyAddAnimationTableObjects(stored.Key, stored.Value);
                }
                _stored.Clear();
            }
            else
            {
                foreach (var monitored in _monitored.ToList())
                {
                    _stored[monitored.Key] = monitored.Value.ToList();
                }
                _monitored.Clear();
                InvalidAddress.Clear();
            }
        }
    }
}
