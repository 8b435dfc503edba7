using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using Microsoft.Win32;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
    /// <summary>
    /// The trace window of a watch list: one line per traced item, sampled every second, and
    /// the export of the samples to a CSV file.
    /// </summary>
    public class TraceViewModel : ViewModelBase
    {
        private static readonly Color[] Palette = { Colors.Red, Colors.Blue, Colors.Green, Colors.Orange, Colors.Purple, Colors.Brown, Colors.Magenta, Colors.Teal };

        private readonly Window _window;
        private readonly DispatcherTimer _timer;
        private bool _areAllDataExported = true;
        private ICommand _showExportDataCommand;
        private ICommand _chooseExportFileCommand;
        private ICommand _exportDataCommand;
        private string _exportFileName;
        private PopupWindows _exportWindow;

        public TraceViewModel(Window window, IEnumerable<WatchListItemViewModel> tracedItems, int timeBase)
        {
            _window = window;
            TimeBase = timeBase;
            TraceLines = new ObservableCollection<TraceLineViewModel>();
            var binaryBand = 0;
            foreach (var item in tracedItems)
            {
                var isBinary = IsBinary(item);
                var line = new TraceLineViewModel(item, Palette[TraceLines.Count % Palette.Length], isBinary);
                // On/off lines get a band of their own (0-1, 2-3, ...) so they do not overlap.
                if (isBinary)
                {
                    line.Offset = 2 * binaryBand++;
                }
                TraceLines.Add(line);
            }
            AllowCancelClose = true;
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _timer.Tick += OnTimerTick;
            _timer.Start();
        }

        public ObservableCollection<TraceLineViewModel> TraceLines { get; private set; }

        /// <summary>
        /// The time span shown by the chart, in seconds.
        /// </summary>
        public int TimeBase { get; private set; }

        /// <summary>
        /// False once a sample was taken after the last export.
        /// </summary>
        public bool AreAllDataExported
        {
            get { return _areAllDataExported; }
            private set
            {
                _areAllDataExported = value;
                OnPropertyChanged("AreAllDataExported");
            }
        }

        /// <summary>
        /// True once the user was asked, while the window closes, whether to export.
        /// </summary>
        public bool AskForSaveBeforeClosing { get; set; }

        /// <summary>
        /// Whether the question asked on closing offers Cancel.
        /// </summary>
        public bool AllowCancelClose { get; set; }

        /// <summary>
        /// Opens the export window (ExportTraceDataView) on this trace, while it has samples.
        /// </summary>
        public ICommand ShowExportDataCommand
        {
            get
            {
                return _showExportDataCommand ?? (_showExportDataCommand = new RelayCommand(ShowExportData, HasSamples));
            }
        }

        /// <summary>
        /// The CSV file the samples are exported to.
        /// </summary>
        public string ExportFileName
        {
            get { return _exportFileName; }
            set
            {
                _exportFileName = value;
                OnPropertyChanged("ExportFileName");
            }
        }

        /// <summary>
        /// Chooses the export file in a save dialog.
        /// </summary>
        public ICommand ChooseExportFileCommand
        {
            get
            {
                return _chooseExportFileCommand ?? (_chooseExportFileCommand = new RelayCommand(ChooseExportFile));
            }
        }

        /// <summary>
        /// Writes the samples to the export file and closes the export window.
        /// </summary>
        public ICommand ExportDataCommand
        {
            get
            {
                return _exportDataCommand ?? (_exportDataCommand = new RelayCommand(ExportData, () => HasSamples() && !string.IsNullOrWhiteSpace(ExportFileName)));
            }
        }

        /// <summary>
        /// The close was cancelled: the question is asked again at the next close.
        /// </summary>
        public void ClosingCancelled()
        {
            AskForSaveBeforeClosing = false;
        }

        /// <summary>
        /// Stops sampling (the window closes).
        /// </summary>
        public void UnsubscribeEvent()
        {
            _timer.Stop();
            _timer.Tick -= OnTimerTick;
        }

        private static bool IsBinary(WatchListItemViewModel item)
        {
            if (OperandTypeHelpers.IsBitExtraction(item.Expression))
            {
                return true;
            }
            if (item.BaseObject == null)
            {
                return false;
            }
            var property = item.BaseObject.GetType().GetProperty(item.ValueBindingName.Replace("BaseObject.", string.Empty));
            return property != null && property.PropertyType == typeof(bool);
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            var now = DateTime.Now;
            var sampled = false;
            foreach (var line in TraceLines)
            {
                sampled |= line.UpdateMonitoredValue(now);
            }
            if (sampled)
            {
                AreAllDataExported = false;
            }
        }

        /// <summary>Some line has samples to export.</summary>
        private bool HasSamples()
        {
            return TraceLines.Any(l => l.DataSeriesToExport.Count > 0);
        }

        /// <summary>Shows the export window over the trace until it is closed.</summary>
        private void ShowExportData()
        {
            _exportWindow = new PopupWindows
            {
                Owner = _window,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = LocalizationResources.TraceExportDatasTitle,
                PopupContent = new ExportTraceDataView { DataContext = this }
            };
            _exportWindow.ShowDialog();
            _exportWindow = null;
        }

        /// <summary>Takes the file chosen in the save dialog as the export file.</summary>
        private void ChooseExportFile()
        {
            var dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", DefaultExt = ".csv", FileName = ExportFileName };
            if (dialog.ShowDialog(_exportWindow ?? _window) == true)
            {
                ExportFileName = dialog.FileName;
            }
        }

        /// <summary>
        /// Writes one row per sampling time: the time, then the value of each line (empty when
        /// the line has no sample then).
        /// </summary>
        private void ExportData()
        {
            var times = TraceLines.SelectMany(l => l.DataSeriesToExport.XValues).Distinct().OrderBy(t => t).ToList();
            var rows = new List<string> { string.Join(";", new[] { "Time" }.Concat(TraceLines.Select(l => l.WatchListItemViewModel.Expression))) };
            foreach (var time in times)
            {
                var values = TraceLines.Select(l =>
                {
                    var index = l.DataSeriesToExport.XValues.IndexOf(time);
                    return index < 0 ? string.Empty : (l.DataSeriesToExport.YValues[index] - l.Offset).ToString(CultureInfo.InvariantCulture);
                });
                rows.Add(string.Join(";", new[] { time.ToString() }.Concat(values)));
            }
            File.WriteAllLines(ExportFileName, rows);
            AreAllDataExported = true;
            if (_exportWindow != null)
            {
                _exportWindow.Close();
            }
        }
    }
}
