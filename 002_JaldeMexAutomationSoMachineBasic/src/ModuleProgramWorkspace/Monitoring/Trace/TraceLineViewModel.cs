/*
 * Turns one watch list item into a time-based chart line. The constructor resolves the item's
 * expression, rewriting a function block output to its compiled IO name and marking it as a bit
 * value, and it prepares two series plus a line renderer. Each call to UpdateMonitoredValue reads
 * the current value by reflection from the item's BaseObject, following either an array index or a
 * dotted property path. The value is converted to a double and appended, with the Offset added, at
 * a whole-second timestamp. A point is added at most once per second. The displayed series and the
 * export series receive the same points, except that binary lines get an extra step point on the
 * displayed series only.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using UserDefineFunctionBlock = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock.UserDefineFunctionBlock;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
  public class TraceLineViewModel : JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.ViewModelBase, IChartSeriesViewModel, INotifyPropertyChanged
  {
    #region const

    /// <summary>
    /// Matches the first bracketed decimal index, for example "[12]" in "Values[12]".
    /// </summary>
    private readonly Regex _regexArray = new Regex(@"\[[0-9]+\]", RegexOptions.Compiled);

    #endregion
    #region Private members

    private readonly WatchListItemViewModel _watchListItemViewModel;
    /// <summary>
    /// This is the property path read from BaseObject, which is ValueBindingName with every
    /// "BaseObject." removed.
    /// </summary>
    private readonly string _baseObjectValueName;
    private readonly Color _lineColor;
    /// <summary>
    /// When set, changes are drawn as square steps instead of sloped segments.
    /// </summary>
    private readonly bool _isBinaryValue;
    private readonly bool _isBitExtraction;

    /// <summary>
    /// The offset is added to every appended Y value, which lets several lines be stacked
    /// vertically. Changing it does not raise a notification and does not move points that are
    /// already in the series.
    /// </summary>
    private double _offset;

    private readonly string _expression;
    private XyDataSeries<TimeSpan, double> _dataSeries;
    /// <summary>
    /// This series receives the same measured points as the display series, but never the extra
    /// step points added for binary lines.
    /// </summary>
    private readonly XyDataSeries<TimeSpan, double> _dataSeriesToExport;
    private IRenderableSeries _renderableSeries;

    #endregion

    #region Properties

    public IDataSeries DataSeries
    {
      get { return this._dataSeries; }
      set
      {
        // The setter casts the value, so assigning a series of any other type throws.
        this._dataSeries = (XyDataSeries<TimeSpan, double>)value;
        OnPropertyChanged("DataSeries");
      }
    }

    public XyDataSeries<TimeSpan, double> DataSeriesToExport
    {
      get { return this._dataSeriesToExport; }
    }

    public IRenderableSeries RenderSeries
    {
      get { return this._renderableSeries; }
      set
      {
        this._renderableSeries = value;
        OnPropertyChanged("RenderSeries");
      }
    }

    public WatchListItemViewModel WatchListItemViewModel
    {
      get { return this._watchListItemViewModel; }
    }

    public Color LineColor
    {
      get { return this._lineColor; }
    }

    public double Offset
    {
      get { return this._offset; }
      set
      {
        if (this._offset != value)
        {
          this._offset = value;
        }
      }
    }

    public bool IsBinaryValue
    {
      get { return _isBinaryValue; }
    }

    #endregion

    #region Constructors

    public TraceLineViewModel(WatchListItemViewModel watchListItemViewModel, Color lineColor, bool isBinaryValue)
    {
      if(watchListItemViewModel == null)
      {
        throw new ArgumentNullException("watchListItemViewModel");
      }
      this._watchListItemViewModel = watchListItemViewModel;
      // The stripped name decides later whether reading uses the indexer path or the dotted
      // property path.
      this._baseObjectValueName = this._watchListItemViewModel.ValueBindingName.Replace("BaseObject.", string.Empty);

      this._expression = PlcObjects.ConvertInstructionFromBusCoupler(SoMachineBasicContext.Instance.CurrentProject, this._watchListItemViewModel.Expression);
      this._isBitExtraction = OperandTypeHelpers.IsBitExtraction(_expression);

      //Check the CompiledName of the output of an FB
      var fbSelected = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(_expression, false, true) as UserDefineFunctionBlock;
      if (fbSelected != null)
      {
        // The expression is split on the block address followed by a dot, so "A.Q" with address
        // "A" yields ["", "Q"]. Only this exact two-part case with a non-empty output name gets
        // rewritten.
        var variables = _expression.Split(new[] { string.Format("{0}.", fbSelected.Address) }, StringSplitOptions.None);
        if (variables.Length == 2 && !string.IsNullOrEmpty(variables[1]))
        {
          var outputName = variables[1];
          var output = fbSelected.Outputs.SingleOrDefault(output1 => output1.Name.Equals(outputName));
          if (output != null)
          {
            this._expression = output.MainCompiledIoName;
            // Function block outputs are read later as single bits, through the ":X" split in
            // UpdateMonitoredValue.
            this._isBitExtraction = true;
          }
        }
      }

      this._lineColor = lineColor;
      this._isBinaryValue = isBinaryValue;
      this._dataSeriesToExport = new XyDataSeries<TimeSpan, double>();
      this._dataSeries = new XyDataSeries<TimeSpan, double>();

      this._renderableSeries = new FastLineRenderableSeries()
      {
        SeriesColor = lineColor,
        RolloverMarkerTemplate = (System.Windows.Controls.ControlTemplate)System.Windows.Application.Current.Resources["TraceRolloverTemplate"]
      };
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns true only when a new point was appended. It returns false when there is no
    /// BaseObject, when the value is null or invalid, when the value is not numeric, or when a
    /// point already exists for the current second.
    /// </summary>
    public bool UpdateMonitoredValue(DateTime currentTime)
    {
      if(this._watchListItemViewModel.BaseObject == null)
      {
        return false;
      }

      object objectValue = null;

      // Check if the object is an array
      if(this._baseObjectValueName.Contains("["))
      {
        // The pattern takes one or more digits between brackets; if nothing matches, TryParse fails
        // and the index stays 0.
        Match match = this._regexArray.Match(this._baseObjectValueName);
        int index;
        int.TryParse(match.Groups[0].Value.Replace("[", string.Empty).Replace("]", string.Empty),out index);
        // Retreive the indexer property
        var indexerPropertyInfos = this._watchListItemViewModel.BaseObject.GetType().GetProperties().FirstOrDefault(e => e.GetIndexParameters().Any());

        if (indexerPropertyInfos!=null)
        {
          objectValue = indexerPropertyInfos.GetValue(this._watchListItemViewModel.BaseObject, new object[] { index });
        } 
      }
      else
      {
        // Retrieve the property
        var names = this._baseObjectValueName.Split('.');
        var propertyInfo = this._watchListItemViewModel.BaseObject.GetType().GetProperty(names[0]);

        if(propertyInfo != null)
        {
          objectValue = propertyInfo.GetValue(this._watchListItemViewModel.BaseObject, null);
          for(int i = 1; i < names.Length; i++)
          {
            var internalName = names[i];
            objectValue = objectValue.GetType().GetProperty(internalName).GetValue(objectValue, null);
          }
        }
      }

      // Don't add element if the value is null or not valid
      if(objectValue != null && this._watchListItemViewModel.IsValid)
      {
        // The value stays 0 for false bools and for bit expressions that cannot be parsed.
        Double value = 0;
        if(objectValue is bool)
        {
          // We refreshing a bool
          if((bool)objectValue)
          {
            value = 1;
          }
        }
        else if (this._isBitExtraction)
        {
          // An expression "A:X3" splits into ["A", "3"], so bit 3 of the value's text is
          // extracted. Any other shape keeps the value at 0.
          var splitted = this._expression.Split(new[] {":X"}, StringSplitOptions.RemoveEmptyEntries);
          int bitNumber;
          if(splitted.Length == 2 && int.TryParse(splitted[1], out bitNumber))
          {
            var bitValue = ValueTobaseNumberHelper.ExtractBitFromInt32(objectValue.ToString(), bitNumber);
            if(bitValue == "1")
            {
              value = 1;
            }
          }
        }
        else if(objectValue.GetType().IsEnum)
        {
          // We refreshing an enum - can be a state for an Fb, state machine
          value = (Int32)objectValue;
        }
        else
        {
          // For other values, we need to extract the numeric value
          if(!Double.TryParse(objectValue.ToString(), out value))
          {
            return false;
          }
        }

        // Check if the x axe has a new value
        var newVisibleRange = new TimeSpan(currentTime.Hour, currentTime.Minute, currentTime.Second);
        var maxX = (TimeSpan)this.DataSeries.XMax;
        if(maxX != newVisibleRange)
        {
          // For a binary line, the previous Y is first repeated at the new time whenever the value
          // has changed. For example, (10:00:01, 0) followed by a new value of 1 at 10:00:02
          // appends (10:00:02, 0) and then (10:00:02, 1), which draws a vertical edge.
          if (this._isBinaryValue)
          {
            // Check last value
            var indexLastValue = this._dataSeries.FindIndex(maxX, SearchMode.Exact);
            if (indexLastValue!=-1)
            {
              var lastYValue = this._dataSeries[DataSeriesColumn.Y, indexLastValue];
              
              if(Math.Abs(lastYValue-(Offset+value))>0)
              {
                this._dataSeries.Append(newVisibleRange, lastYValue);
              }
            }
          }
          this._dataSeries.Append(newVisibleRange, Offset + value);
          this._dataSeriesToExport.Append(newVisibleRange, Offset + value);
          return true;
        }
      }
      return false;
    }

    public void Clear()
    {
      // Both series are emptied together so that the export data stays aligned with what is
      // displayed.
      this._dataSeries.Clear();
      this._dataSeriesToExport.Clear();
    }

    #endregion
  }
}
