using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto
{
    /// <summary>
    /// The motion task tables assistant: edited copies of a table's steps, the velocity profile
    /// they give (time in ms, velocity in Hz), Apply (when every step is valid) and Cancel, both of
    /// which close the assistant's window.
    /// </summary>
    public class MotionTaskTablesAssistantViewModel : ViewModelBase
    {
        private readonly MotionTaskTable _table;
        private Action _closeOwner;
        private MotionStep _selectedStep;
        private ICommand _applyCommand;
        private ICommand _cancelCommand;
        private ICommand _addStepCommand;
        private ICommand _removeStepCommand;

        /// <param name="axes">The addresses of the pulse outputs configured as PTO axes.</param>
        public MotionTaskTablesAssistantViewModel(MotionTaskTable table, IEnumerable<string> axes)
        {
            _table = table;
            Axes = axes.ToList();
            Steps = new ObservableCollection<MotionStep>();
            AvailableNextSteps = new ObservableCollection<int>();
            VelocityProfile = new XyDataSeries<double, double>();
            Load();
        }

        public IList<string> Axes { get; private set; }

        public ObservableCollection<MotionStep> Steps { get; private set; }

        public MotionStep SelectedStep
        {
            get { return _selectedStep; }
            set
            {
                _selectedStep = value;
                OnPropertyChanged("SelectedStep");
            }
        }

        /// <summary>The steps the selected step may go on to (-1: end of the table).</summary>
        public ObservableCollection<int> AvailableNextSteps { get; private set; }

        public XyDataSeries<double, double> VelocityProfile { get; private set; }

        /// <summary>Why the last Apply wrote nothing, or null.</summary>
        public string Error { get; private set; }

        public ICommand ApplyCommand
        {
            get { return _applyCommand ?? (_applyCommand = new RelayCommand(Apply)); }
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }

        public ICommand AddStepCommand
        {
            get { return _addStepCommand ?? (_addStepCommand = new RelayCommand(AddStep, () => Steps.Count < MotionTaskTable.MaxSteps)); }
        }

        public ICommand RemoveStepCommand
        {
            get { return _removeStepCommand ?? (_removeStepCommand = new RelayCommand(RemoveStep, () => SelectedStep != null)); }
        }

        /// <summary>Keeps the window to close and shows the velocity profile on the chart.</summary>
        public void InitializeAssistant(Window owner, SciChartSurface chart)
        {
            _closeOwner = owner == null ? null : (Action)owner.Close;
            if (chart != null)
            {
                chart.RenderableSeries.Clear();
                chart.RenderableSeries.Add(new FastLineRenderableSeries { DataSeries = VelocityProfile });
            }
            UpdateProfile();
        }

        public void UpdateSelectedStepAvailability()
        {
            AvailableNextSteps.Clear();
            AvailableNextSteps.Add(-1);
            foreach (var step in Steps.Where(s => s != SelectedStep))
            {
                AvailableNextSteps.Add(step.Index);
            }
        }

        /// <summary>
        /// The first fault of the steps: an unknown axis, a velocity out of 1-100000 Hz, a ramp out
        /// of 1-100000 Hz/ms, a negative delay, or a next step that is itself or missing.
        /// </summary>
        public string Validate()
        {
            foreach (var step in Steps)
            {
                if (!Axes.Contains(step.Pto, StringComparer.OrdinalIgnoreCase))
                    return string.Format("Step {0}: {1} is not a configured PTO axis.", step.Index, step.Pto);
                if (step.Velocity < 1 || step.Velocity > PtoViewModel.MaximumFrequency)
                    return string.Format("Step {0}: the velocity must be between 1 and 100000 Hz.", step.Index);
                if (step.Acceleration < 1 || step.Acceleration > 100000 || step.Deceleration < 1 || step.Deceleration > 100000)
                    return string.Format("Step {0}: the ramps must be between 1 and 100000 Hz/ms.", step.Index);
                if (step.Delay < 0)
                    return string.Format("Step {0}: the delay cannot be negative.", step.Index);
                if (step.NextStep != -1 && (step.NextStep == step.Index || Steps.All(s => s.Index != step.NextStep)))
                    return string.Format("Step {0}: step {1} cannot follow it.", step.Index, step.NextStep);
            }
            return null;
        }

        /// <summary>
        /// Each move ramps up to its velocity, holds it and ramps down (a velocity move holds it for
        /// its delay); a move too short for its ramps peaks lower. The delay after a move is at rest.
        /// </summary>
        public void UpdateProfile()
        {
            VelocityProfile.Clear();
            double time = 0;
            int position = 0;
            VelocityProfile.Append(time, 0);
            foreach (var step in Steps.Where(s => s.Velocity > 0 && s.Acceleration > 0 && s.Deceleration > 0))
            {
                double velocity = step.Velocity;
                double hold = step.MoveType == MotionMoveType.MoveVelocity ? step.Delay : 0;
                if (step.MoveType != MotionMoveType.MoveVelocity)
                {
                    int target = step.MoveType == MotionMoveType.MoveAbsolute ? step.Position : position + step.Position;
                    double distance = Math.Abs(target - position);
                    position = target;
                    // Pulses covered by the two ramps: v * t / 2 each, with t in ms and v in Hz.
                    double rampDistance = velocity * velocity * (1.0 / step.Acceleration + 1.0 / step.Deceleration) / 2000;
                    if (distance < rampDistance)
                    {
                        velocity *= Math.Sqrt(distance / rampDistance);
                    }
                    else
                    {
                        hold = (distance - rampDistance) / velocity * 1000;
                    }
                }
                time += velocity / step.Acceleration;
                VelocityProfile.Append(time, velocity);
                time += hold;
                VelocityProfile.Append(time, velocity);
                time += velocity / step.Deceleration;
                VelocityProfile.Append(time, 0);
                if (step.MoveType != MotionMoveType.MoveVelocity && step.Delay > 0)
                {
                    time += step.Delay;
                    VelocityProfile.Append(time, 0);
                }
            }
        }

        private void Load()
        {
            Steps.Clear();
            foreach (var step in _table.MotionSteps)
            {
                Steps.Add(step.Clone());
            }
            SelectedStep = Steps.FirstOrDefault();
            Error = null;
            UpdateProfile();
        }

        private void AddStep()
        {
            var step = new MotionStep { Index = Steps.Count, Pto = Axes.FirstOrDefault(), Velocity = 1000, Acceleration = 100, Deceleration = 100 };
            Steps.Add(step);
            SelectedStep = step;
            UpdateProfile();
        }

        /// <summary>Removes the selected step; the steps after it move down one index.</summary>
        private void RemoveStep()
        {
            var removed = SelectedStep.Index;
            Steps.Remove(SelectedStep);
            foreach (var step in Steps)
            {
                if (step.Index > removed) step.Index--;
                if (step.NextStep == removed) step.NextStep = -1;
                else if (step.NextStep > removed) step.NextStep--;
            }
            SelectedStep = Steps.FirstOrDefault();
            UpdateProfile();
        }

        private void Apply()
        {
            Error = Validate();
            OnPropertyChanged("Error");
            if (Error != null)
            {
                return;
            }
            _table.MotionSteps.Clear();
            _table.MotionSteps.AddRange(Steps.Select(s => s.Clone()));
            Close();
        }

        private void Cancel()
        {
            Load();
            Close();
        }

        private void Close()
        {
            if (_closeOwner != null)
            {
                _closeOwner();
            }
        }
    }
}
