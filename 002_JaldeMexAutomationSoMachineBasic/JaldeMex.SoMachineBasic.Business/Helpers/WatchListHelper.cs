using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// What the watch lists and the online toolbars share: the addresses the controller refused,
    /// which expressions may be given a value, and the animation table (the expressions of the
    /// shown watch lists that the controller link reads). While the project is not in step with
    /// the controller, the expressions are stored and enter the table once it is.
    /// </summary>
    public class WatchListHelper
    {
        private static readonly WatchListHelper _instance = new WatchListHelper();
        private static readonly UmasTypeConverter _typeConverterForUmas = new UmasTypeConverter();

        private readonly Dictionary<WatchListController, HashSet<string>> _monitored = new Dictionary<WatchListController, HashSet<string>>();
        private readonly Dictionary<WatchListController, List<string>> _stored = new Dictionary<WatchListController, List<string>>();
        private readonly System.Windows.Threading.DispatcherTimer _readTimer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
        private ISoMachineBasicContext _context;

        private WatchListHelper()
        {
            InvalidAddress = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            _readTimer.Tick += (s, e) => ReadAnimationTableObjects(ServiceLocator.Current.GetInstance<IProgramWorkspaceController>());
        }

        public static WatchListHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>Converts typed values into what the controller exchanges.</summary>
        public static UmasTypeConverter TypeConverterForUmas
        {
            get { return _typeConverterForUmas; }
        }

        /// <summary>
        /// Addresses the controller does not hold: no value is shown or written for them.
        /// </summary>
        public ICollection<string> InvalidAddress { get; private set; }

        /// <summary>
        /// Every expression read for the shown watch lists, each once.
        /// </summary>
        public IEnumerable<string> AnimationTableObjects
        {
            get { return _monitored.Values.SelectMany(e => e).Distinct().ToList(); }
        }

        /// <summary>
        /// The application context, taken from the service locator at first use for the shared instance.
        /// </summary>
        private ISoMachineBasicContext Context
        {
            get
            {
                if (_context == null)
                {
                    Attach(ServiceLocator.Current.GetInstance<ISoMachineBasicContext>());
                }
                return _context;
            }
        }

        /// <summary>
        /// A value may be typed for an object of the memory or the I/O, not for an immediate
        /// value (12, -3, 16#FF) nor a constant (%KW, %KD, %KF), which the program cannot change.
        /// </summary>
        public static bool IsValueEditableInWatchList(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return false;
            }

            string text = expression.Trim();
            if (char.IsDigit(text[0]) || text[0] == '-' || text[0] == '+')
            {
                return false;
            }

            return !text.StartsWith("%K", StringComparison.OrdinalIgnoreCase);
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
            // Reading Context attaches the shared instance to the sync state before anything is stored;
            // already in step (the list opened after the download), the expressions enter the table now.
            var context = Context;
            _stored[controller] = expressions.ToList();
            if (context.ApplicationContext.IsSyncWithPlc)
            {
                FollowSyncState();
            }
        }

        /// <summary>
        /// Lets the read timer follow the sync state for the operands of the rungs on screen,
        /// which are read with or without a watch list.
        /// </summary>
        public void FollowRungOperands()
        {
            _readTimer.IsEnabled = Context.ApplicationContext.IsSyncWithPlc;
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
                if (Context.PlcObjects.GetPlcObject(StripBit(expression), false, true) == null)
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

        /// <summary>
        /// Reads from the controller the value of each object of the animation table, and of each
        /// operand the rungs of the workspace's IL/ladder units show, into the object's online
        /// value or, for a member of a block (%TM1.Preset), into that member's online value; a
        /// constant keeps its configured value, which the program cannot change; nothing is read
        /// while no controller is connected.
        /// </summary>
        public void ReadAnimationTableObjects(IProgramWorkspaceController workspace)
        {
            var connection = Services.ConnectionPollingService.Instance;
            if (!connection.IsConnected)
            {
                return;
            }
            var rungOperands = workspace.IlLadderControllers.SelectMany(c => c.Rungs).SelectMany(r => r.MonitoredDescriptors);
            foreach (var expression in AnimationTableObjects.Concat(rungOperands).Distinct(StringComparer.OrdinalIgnoreCase).Where(e => !InvalidAddress.Contains(e)).ToList())
            {
                var plcObject = Context.PlcObjects.GetPlcObject(expression, false, true);
                if (plcObject == null || plcObject is ConstantWord)
                {
                    continue;
                }
                if (string.Equals(plcObject.Address, expression, StringComparison.OrdinalIgnoreCase))
                {
                    plcObject.Value = connection.ReadValue(expression);
                }
                else if (expression.StartsWith(plcObject.Address + ".", StringComparison.OrdinalIgnoreCase))
                {
                    SetMember(plcObject, expression.Substring(plcObject.Address.Length + 1), connection.ReadValue(expression));
                }
            }
        }

        /// <summary>
        /// The property that holds the online value of a member of the object: "Runtime" and the
        /// member (%TM1.V in the timer's RuntimeV, %TM1.PRESET in its RuntimePreset, beside the
        /// configured Preset); null where the object holds that member online nowhere.
        /// </summary>
        public static PropertyInfo GetRuntimeProperty(object plcObject, string member)
        {
            return plcObject.GetType().GetProperty("Runtime" + member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        /// <summary>
        /// The name of the property that shows a member of the object (%TM1.PRESET): the one that
        /// holds it online (RuntimePreset), else the object's property of that name, else the member.
        /// </summary>
        public static string GetMemberPropertyName(object plcObject, string member)
        {
            var property = GetRuntimeProperty(plcObject, member) ?? plcObject.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return property == null ? member : property.Name;
        }

        /// <summary>
        /// Gives a member of a block the value read: the online value of the block's parameter of
        /// that name, else the object's online property of that member (what the watch-list line
        /// shows and the trace line samples); a configured value is never written by a read.
        /// </summary>
        private static void SetMember(BasePlcObject plcObject, string member, string value)
        {
            if (value == null)
            {
                return;
            }
            var block = plcObject as IFunctionBlock;
            var parameter = block == null ? null : block.Parameters.OfType<FbParameterElementBase>()
                .FirstOrDefault(p => string.Equals(p.RuntimeValuePropertyName, member, StringComparison.OrdinalIgnoreCase));
            if (parameter != null)
            {
                parameter.SetRuntimeValue(value);
                parameter.OnPropertyChanged(parameter.RuntimeValuePropertyName);
                return;
            }
            var property = GetRuntimeProperty(plcObject, member);
            if (property != null)
            {
                property.SetValue(plcObject, value, null);
            }
        }

        private void Attach(ISoMachineBasicContext context)
        {
            _context = context;
            _context.ApplicationContext.PropertyChanged += OnApplicationContextPropertyChanged;
        }

        private static string StripBit(string expression)
        {
            return OperandTypeHelpers.IsBitExtraction(expression) ? expression.Substring(0, expression.LastIndexOf(':')) : expression;
        }

        /// <summary>
        /// The table follows each change of the sync state.
        /// </summary>
        private void OnApplicationContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSyncWithPlc")
            {
                FollowSyncState();
            }
        }

        /// <summary>
        /// In step with the controller the stored expressions enter the table and the read timer
        /// runs; out of step the table is emptied and its expressions are stored again.
        /// </summary>
        private void FollowSyncState()
        {
            _readTimer.IsEnabled = _context.ApplicationContext.IsSyncWithPlc;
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
