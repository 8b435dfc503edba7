/*
 * Code-behind for a toolbar that writes 0 or 1 to a single monitored bit while connected to the
 * controller. Default, WriteZero and WriteOne act as radio-button state, and any change to them
 * runs UpdateWriteModel. That method writes only when IsValid holds: the toolbar is visible, the
 * base is valid and Default is not set. BOOL objects are written as "0" or "1". Word objects are
 * read, have the bit indexed by the ":X" suffix replaced, and are written back as a whole word.
 * After each write attempt a 400 ms timer marshals back to the UI thread to restore Default, and
 * view-model property changes hide or re-analyze the toolbar around base-object swaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
	public partial class WriteBitToolbar : LadderContactOrCoilToolbar
	{
		/// <summary>
		/// Created in OnLoaded and disposed and nulled in OnUnloaded, so code that can run after
		/// unload checks it for null.
		/// </summary>
		private Timer _timer;
		/// <summary>
		/// All three properties share OnWriteStatusChangedCallback, so setting any one of them
		/// attempts a write.
		/// </summary>
		public static readonly DependencyProperty DefaultProperty = DependencyProperty.Register("Default",
			typeof(bool), typeof(WriteBitToolbar),
			new UIPropertyMetadata(default(bool), OnWriteStatusChangedCallback));

		public static readonly DependencyProperty WriteZeroProperty = DependencyProperty.Register("WriteZero",
			typeof(bool), typeof(WriteBitToolbar),
			new UIPropertyMetadata(default(bool), OnWriteStatusChangedCallback));

		public static readonly DependencyProperty WriteOneProperty = DependencyProperty.Register("WriteOne",
			typeof(bool), typeof(WriteBitToolbar),
			new UIPropertyMetadata(default(bool), OnWriteStatusChangedCallback));


		public bool Default
		{
			get { return (bool) GetValue(DefaultProperty); }
			set { SetValue(DefaultProperty, value); }
		}

		
		public bool WriteZero
		{
			get { return (bool)GetValue(WriteZeroProperty); }
			set { SetValue(WriteZeroProperty, value); }
		}


		public bool WriteOne
		{
			get { return (bool) GetValue(WriteOneProperty); }
			set { SetValue(WriteOneProperty, value); }
		}

		private static void OnWriteStatusChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var toolbar = d as WriteBitToolbar;
			if (toolbar != null)
				toolbar.UpdateWriteModel();
		}

		/// <summary>
		/// Returns an object only when exactly one monitored object exists and it implements
		/// IWritableObject; otherwise null, which makes Analyze hide the toolbar.
		/// </summary>
		public IWritableObject MonitorableObject
		{
			get
			{
				if (BasedLadderElementViewModel != null && BasedLadderElementViewModel.MonitoredObjects.Count() == 1)
					return BasedLadderElementViewModel.MonitoredObjects.First().BaseObject as IWritableObject;
				return null;
			}
		}

		protected override bool IsValid
		{
			// Default being true blocks writing, which lets InitializeWrite reset the buttons
			// without triggering a write.
			get { return IsUserControlVisible && base.IsValid && !Default; }
		}

		protected override bool IsOneButtonActivated
		{
			get
			{
				// Counts the set flags, for example WriteOne true with the other two false gives
				// 1, while a transient state with two flags set gives 2 and returns false.
				var boolList = new List<bool>() {WriteZero, WriteOne, Default};
				return (boolList.Count(b => { return b; }) == 1);
			}
		}

		public WriteBitToolbar()
		{
			InitializeComponent();
		}

		protected override void SubscribeBasePlcObjectHandlers()
		{
			base.SubscribeBasePlcObjectHandlers();
			if (BasedLadderElementViewModel != null)
			{
				BasedLadderElementViewModel.PropertyChanged += BasedLadderElementViewModelOnPropertyChanged;
			}
		}

		protected override void UnsubscribeBasePlcObjectHandlers()
		{
			base.UnsubscribeBasePlcObjectHandlers();
			if (BasedLadderElementViewModel != null)
			{
				BasedLadderElementViewModel.PropertyChanged -= BasedLadderElementViewModelOnPropertyChanged;
			}
		}

		protected override void OnUnloaded(object sender, RoutedEventArgs e)
		{
			base.OnUnloaded(sender, e);
			_timer.Elapsed -= TimerOnElapsed;
			_timer.Dispose();
			_timer = null;
		}

		protected override void OnLoaded(object sender, RoutedEventArgs e)
		{
			base.OnLoaded(sender, e);
			// The interval is set here but the timer is not started; it is only started after a
			// write attempt.
			_timer = new Timer(400d);
			_timer.Elapsed += TimerOnElapsed;
			// Starts in the Default state so nothing is written on load.
			InitializeWrite();
		}

		private void TimerOnElapsed(object sender, ElapsedEventArgs e)
		{
			// Elapsed fires on a thread-pool thread, so the reset runs on the main thread;
			// stopping afterwards makes each Start produce a single reset.
			AsyncHelper.ExecuteActionInMainThread(() =>
			{
				InitializeWrite();
				// OnUnloaded may have disposed and nulled the timer before this marshalled action
				// runs.
				if (_timer != null)
					_timer.Stop();
			}, true, 0);
		}

		private void BasedLadderElementViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			var viewModel = sender as DeviceBasedLadderElementViewModel;
			if (viewModel != null)
			{
				// Before the base object is replaced, the toolbar is hidden and detached from the
				// old PLC object; once the new one is set, Analyze re-evaluates visibility and
				// handlers are reattached.
				if (e.PropertyName.Equals(@"BaseObjectChanging"))
				{
					if(MonitorableObject != null)
					{
						IsUserControlVisible = false;
						// Calls the base version so this toolbar's own PropertyChanged handler
						// stays attached and can see the following "BaseObject" notification.
						base.UnsubscribeBasePlcObjectHandlers();
					}
				}
				else if (e.PropertyName.Equals(@"BaseObject"))
				{
					if (MonitorableObject != null)
					{
						Analyze();
						base.SubscribeBasePlcObjectHandlers();
					}
				}
			}
		}

		/// <summary>
		/// Realise the analayze of the presences of a writable object
		/// </summary>
		public override void Analyze()
		{
			if (MonitorableObject != null)
			{
				var userFunctionObject = MonitorableObject as UserFunctionObject;
				// User-function objects are looked up in the invalid list by their compiled
				// address; other objects are looked up by their own address.
				string objectAdress = userFunctionObject != null ? userFunctionObject.CompiledAddress : BasedLadderElementViewModel.MonitoredObjects.First().BaseObject.Address;
				// to know if the current adress is in the watchlist and if it was valid
				InvalidValue = WatchListHelper.Instance.InvalidAddress.Contains(objectAdress);
			}
			else
				InvalidValue = false;
			// Enable writing on monitored object if writable
			// and writing is selectable in watch list and not invalid
			IsUserControlVisible = ProjectContext.ApplicationContext.ConnectedAndSync && MonitorableObject != null && MonitorableObject.CanWrite && WatchListHelper.IsValueEditableInWatchList(BasedLadderElementViewModel.Descriptor)
				&& !InvalidValue;
		}

		/// <summary>
		/// Update model on writing.
		/// </summary>
		private void UpdateWriteModel()
		{
			if (IsValid)
			{
				// This override also detaches the view-model handler; the finally block reattaches
				// everything even if the write throws.
				UnsubscribeBasePlcObjectHandlers();
				try
				{
					var monitorableObjectBool = MonitorableObject as IWritableValue<bool>;
					// types BOOL 
					if (monitorableObjectBool != null)
					{
						// WriteOne selects "1"; the only other valid single selection, WriteZero,
						// writes "0".
						MonitorableValueHelper.SetMonitorableFieldValue(BasedLadderElementViewModel.MonitoredObjects.First().BaseObject, WriteOne ? @"1" : @"0");
					}
					// type X
					else if (MonitorableObject is IWritableValue<short> || MonitorableObject is IWritableValue<ushort> )
					{
						int valueToBeModified;
						// If the current runtime value does not parse as an invariant integer,
						// nothing is written, but the finally block still restarts the timer.
						if ( int.TryParse( ((IMonitorableSingleObject)MonitorableObject).GetRuntimeValue(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out valueToBeModified))
						{
							// for output we don't write via the output name, but we force to the main compiled Address
							// in order to provoque the chart pou monitoring flag (and so to update linked word value via runtime engine message)
							var instructionFromBusCoupler = PlcObjects.ConvertInstructionFromBusCoupler(ProjectContext.CurrentProject, BasedLadderElementViewModel.Descriptor);
							if (BasedLadderElementViewModel.MonitoredObjects.First().BaseObject is UserFunctionWordObject && (BasedLadderElementViewModel.MonitoredObjects.First().BaseObject as UserFunctionWordObject).Type == UserFunctionObjectType.Output)
							{
								var fbUserDefinition = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(instructionFromBusCoupler.ToString(), false, true) as UserDefineFunctionBlock;
								if (fbUserDefinition != null)
								{
									// Splits the instruction on the block's address followed by
									// "." so that exactly two parts with a non-empty tail name an
									// output of that block. That output is then looked up by name.
									var splitted = instructionFromBusCoupler.ToString().Split(new string[] { string.Format("{0}.", fbUserDefinition.Address) }, StringSplitOptions.None);
									if (splitted.Length == 2 && !string.IsNullOrEmpty(splitted[1]))
									{
										var outputName = splitted[1];
										var outputHost = fbUserDefinition.Outputs.SingleOrDefault(output => output.Name.Equals(outputName));
										if (outputHost != null)
											instructionFromBusCoupler = outputHost.MainCompiledIoName;
									}
								}
							}

							int intValue;
							// For example, an instruction ending in ":X3" splits into two parts
							// with bit index 3. More or fewer ":X" parts, or a non-integer tail,
							// throws, and the exception leaves this method after the finally block
							// runs.
							string[] parsedString = instructionFromBusCoupler.Split(new string[] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
							if (parsedString.Length != 2 || !int.TryParse(parsedString[1], out intValue))
							{
								throw new InvalidOperationException("Cannot get bit extraction index");
							}
							// we don't analyze word index direclty for default slicing (ex: %MW234.4)
							// and note that word kind are not always WORD (ex : PID Process block auto/manual bit can have a MW kind while it's of type BOOL )

							// direct adress
							var monitorableObjectShort = MonitorableObject as IWritableValue<short>;
							if (monitorableObjectShort != null)
							{
								// The helper's result for the parsed word value, bit index and
								// WriteOne flag is formatted invariantly and written as the whole
								// word value.
								MonitorableValueHelper.SetMonitorableFieldValue(BasedLadderElementViewModel.MonitoredObjects.First().BaseObject,
									ValueTobaseNumberHelper.Int16ReplaceBit(valueToBeModified, intValue, WriteOne).ToString(System.Globalization.CultureInfo.InvariantCulture));
							}
							// State access
							var monitorableObjectUShort = MonitorableObject as IWritableValue<ushort>;
							if (monitorableObjectUShort != null)
							{
								MonitorableValueHelper.SetMonitorableFieldValue(BasedLadderElementViewModel.MonitoredObjects.First().BaseObject,
									ValueTobaseNumberHelper.UInt16ReplaceBit(valueToBeModified, intValue, WriteOne).ToString(System.Globalization.CultureInfo.InvariantCulture));
							}
						}
					}
				}
				finally
				{
					// The timer is started after each write attempt, so the radio buttons return to
					// default shortly afterwards.
					SubscribeBasePlcObjectHandlers();
					// Null when the control has been unloaded, in which case no reset to Default
					// is scheduled.
					if (_timer != null)
						_timer.Start();
				}
			}
		}

		private void InitializeWrite()
		{
			// Default is set first so the two following changes, which also fire the callback, see
			// IsValid as false and write nothing.
			Default = true;
			WriteZero = false;
			WriteOne = false;
		}
	}
}
