/*
 * Shows a three-way force toolbar (not forced, forced to 0, forced to 1) for the PLC object behind
 * a ladder element, and keeps it in step with that object's Force value in both directions.
 * Analyze decides visibility from the connection state, the watch list's invalid addresses and
 * CanForce, then copies the model's Force into the three bool dependency properties. Model
 * PropertyChanged events for Force re-run that copy. A change to any of the three properties runs
 * UpdateForceModel, which writes the selected state back to the model while the toolbar's own
 * model subscription is detached. A mouse-down snapshot of the flags lets a click on the
 * already-active forced button release the force.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
  /// <summary>
  /// Interaction logic for ForceBitToolbar.xaml
  /// </summary>
  public partial class ForceBitToolbar
  {
    #region Dependency properties

    #region NotForced

    /// <summary>
    /// NotForced Dependency Property
    /// </summary>
    public static readonly DependencyProperty NotForcedProperty =
        DependencyProperty.Register(
          "NotForced",
          typeof(bool),
          typeof(ForceBitToolbar),
          new UIPropertyMetadata(false, OnForcedStatusChangedCallback));

    /// <summary>
    /// Gets or sets the NotForced property.
    /// </summary>
    public bool NotForced
    {
      get { return (bool)(GetValue(NotForcedProperty)); }
      set { SetValue(NotForcedProperty, value); }
    }

    #endregion

    #region ForcedZero

    /// <summary>
    /// ForcedZero Dependency Property
    /// </summary>
    public static readonly DependencyProperty ForcedZeroProperty =
        DependencyProperty.Register(
          "ForcedZero",
          typeof(bool),
          typeof(ForceBitToolbar),
          new UIPropertyMetadata(false, OnForcedStatusChangedCallback));

    /// <summary>
    /// Gets or sets the ForcedZero property.
    /// </summary>
    public bool ForcedZero
    {
      get { return (bool)(GetValue(ForcedZeroProperty)); }
      set { SetValue(ForcedZeroProperty, value); }
    }

    #endregion

    #region ForcedOne

    /// <summary>
    /// ForcedOne Dependency Property
    /// </summary>
    public static readonly DependencyProperty ForcedOneProperty =
        DependencyProperty.Register(
          "ForcedOne",
          typeof(bool),
          typeof(ForceBitToolbar),
          new UIPropertyMetadata(false, OnForcedStatusChangedCallback));

    /// <summary>
    /// Gets or sets the ForcedOne property.
    /// </summary>
    public bool ForcedOne
    {
      get { return (bool)(GetValue(ForcedOneProperty)); }
      set { SetValue(ForcedOneProperty, value); }
    }

    /// <summary>
    /// Shared by all three properties, so every single flag assignment, including each step of
    /// AnalizeForceState and ToogleButton, reaches UpdateForceModel.
    /// </summary>
    private static void OnForcedStatusChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = d as ForceBitToolbar;

      if (null != control)
      {
        control.UpdateForceModel();
      }
    }

    #endregion

    #endregion

    #region Public properties

    /// <summary>
    /// Null when there is no view model or its BaseObject does not implement IForcableObject;
    /// Analyze and UpdateForceModel treat null as nothing to show or write.
    /// </summary>
    public IForcableObject MonitorableObject
    {
      get
      {
        return BasedLadderElementViewModel != null ? BasedLadderElementViewModel.BaseObject as IForcableObject : null;
      }
    }

    /// <summary>
    /// Adds visibility to the base check, so a hidden toolbar neither writes to the model nor
    /// toggles a button.
    /// </summary>
    protected override bool IsValid
    {
      get
      {
        return IsUserControlVisible && base.IsValid;
      }
    }

    protected override bool IsOneButtonActivated
    {
      get
      {
        var list = new List<bool> {ForcedZero, ForcedOne, NotForced};
        // True only when exactly one flag is set; for example, ForcedZero and NotForced both true
        // gives a count of 2 and so false.
        return list.Count(b => b) == 1;
      }
    }

    #endregion

    #region Constructor

    public ForceBitToolbar()
    {
      InitializeComponent();

      // Preview mouse-down fires before the radio buttons handle the click, so the snapshot holds
      // the flags as they were before the click changed them.
      PreviewMouseDown += OnPreviewMouseDown;
    }

    #endregion

    #region BasedLadderElementViewModel

    protected override void UnsubscribeBasePlcObjectHandlers()
    {
      base.UnsubscribeBasePlcObjectHandlers();
      // Without a view model or BaseObject there is nothing to detach and only the base handlers
      // are removed.
      if (BasedLadderElementViewModel != null && BasedLadderElementViewModel.BaseObject != null)
      {
        ((BaseEntity)BasedLadderElementViewModel.BaseObject).PropertyChanged -= BaseObjectOnPropertyChanged;
      }
    }

    protected override void SubscribeBasePlcObjectHandlers()
    {
      base.SubscribeBasePlcObjectHandlers();
      if (BasedLadderElementViewModel != null && BasedLadderElementViewModel.BaseObject != null)
      {
        ((BaseEntity)BasedLadderElementViewModel.BaseObject).PropertyChanged += BaseObjectOnPropertyChanged;
      }
    }

    /// <summary>
    /// Reacts to the view model swapping its BaseObject: before the swap the toolbar is hidden and
    /// detached from the old object, and after it the new object is analyzed and subscribed. Other
    /// senders and other property names are ignored.
    /// </summary>
    private void BasedLadderElementViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      var lifeCycleViewModel = sender as DeviceBasedLadderElementViewModel;
      if (lifeCycleViewModel != null)
      {
        if (e.PropertyName.Equals("BaseObjectChanging"))
        {
          if (MonitorableObject != null)
          {
            IsUserControlVisible = false;
            UnsubscribeBasePlcObjectHandlers();
          }
        }
        else if (e.PropertyName.Equals("BaseObject"))
        {
          if (MonitorableObject != null)
          {
            Analyze();
            SubscribeBasePlcObjectHandlers();
          }
        }
      }
    }

    #endregion

    #region MonitorableObject

    private void BaseObjectOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      var forcableValue = sender as IForcableValue;
      if (forcableValue != null)
      {
        // A null or empty property name signals that any property may have changed, so it also
        // triggers a re-read.
        if ("Force".Equals(e.PropertyName) ||
          String.IsNullOrEmpty(e.PropertyName))
        {
          AnalizeForceState();
        }
      }
    }

    #endregion

    #region Analyze Events

    private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      _notForcedSnapShot = NotForced;
      _forceZeroSnapShot = ForcedZero;
      _forceOneSnapShot = ForcedOne;
    }

    public override void Analyze()
    {
      if (MonitorableObject != null)
      {
        // An element whose address is in the watch list's invalid set gets InvalidValue true and
        // is then hidden below.
        InvalidValue = (WatchListHelper.Instance.InvalidAddress.Contains(BasedLadderElementViewModel.BaseObject.Address));
      }
      else
      {
        InvalidValue = false;
      }

      // All four conditions must hold; losing the connection or sync, for instance, hides the
      // toolbar even for a forcable object.
      IsUserControlVisible = ProjectContext.ApplicationContext.ConnectedAndSync && 
        MonitorableObject != null && MonitorableObject.CanForce && !InvalidValue;

      if (IsUserControlVisible)
      {
        AnalizeForceState();
      }
    }

    private void AnalizeForceState()
    {
      var monitorableValue = MonitorableObject as IForcableValue;
      if (monitorableValue != null)
      {
        // A Force value outside these three cases leaves the flags as they are.
        switch (monitorableValue.Force)
        {
          case ForceIoEnum.NotForced:
            NotForced = true;
            ForcedZero = false;
            ForcedOne = false;
            break;

          case ForceIoEnum.ForcedZero:
            ForcedZero = true;
            NotForced = false;
            ForcedOne = false;
            break;

          case ForceIoEnum.ForcedOne:
            ForcedOne = true;
            NotForced = false;
            ForcedZero = false;
            break;
        }
      }
    }

    #endregion

    #region Update force model

    private void UpdateForceModel()
    {
      if (IsValid)
      {
        // Detaching first keeps the Force assignment below from echoing back through
        // BaseObjectOnPropertyChanged into AnalizeForceState; the click handlers are removed so
        // AddClickEventHandlers can attach to the newly active button without duplicates.
        UnsubscribeBasePlcObjectHandlers();
        RemoveClickEventHandlers();

        var monitorableValue = MonitorableObject as IForcableValue;
        if (monitorableValue != null)
        {
          // The first set flag wins, in the order NotForced, ForcedZero, ForcedOne; with no flag
          // set the model is left untouched.
          if (NotForced)
          {
            monitorableValue.Force = ForceIoEnum.NotForced;
          }
          else if (ForcedZero)
          {
            monitorableValue.Force = ForceIoEnum.ForcedZero;
          }
          else if (ForcedOne)
          {
            monitorableValue.Force = ForceIoEnum.ForcedOne;
          }
        }

        SubscribeBasePlcObjectHandlers();
        AddClickEventHandlers();
      }
      else
      {
        // While invalid the toolbar stays fully detached, so model changes no longer reach the
        // flags.
        RemoveClickEventHandlers();
        UnsubscribeBasePlcObjectHandlers();
      }
    }

    // To raise forcing event even it is spying and user re-send the same value

    #region Re-send forcing value

    private void AddClickEventHandlers()
    {
      // Only the button matching the current forced state gets the handler; NotForced attaches
      // none, so clicking the not-forced button never toggles.
      if (ForcedZero)
      {
        Forced0Button.Click += OnForcedButtonClick;
      }
      else if (ForcedOne)
      {
        Forced1Button.Click += OnForcedButtonClick;
      }
    }

    private void RemoveClickEventHandlers()
    {
      // Removing a handler that was never attached does nothing, so both buttons are cleared
      // whichever one is active.
      Forced0Button.Click -= OnForcedButtonClick;
      Forced1Button.Click -= OnForcedButtonClick;
    }

    private void OnForcedButtonClick(object sender, RoutedEventArgs e)
    {
      var radioButton = sender as RadioButton;
      if (radioButton != null)
      {
        ToogleButton(radioButton);
      }
    }

    private void ToogleButton(RadioButton radioButton)
    {
      // Toggles only when the click left all three flags as they were at mouse-down, meaning it
      // landed on the button already in force; a click that switched to another state changes the
      // flags and fails this check.
      if (CanComputeChanging && IsValid)
      {
        if (radioButton.IsChecked.GetValueOrDefault())
        {
          // Clearing the forced flag and then setting NotForced passes through UpdateForceModel
          // twice; the second call writes NotForced to the model, so clicking an already-active
          // Forced 0 or Forced 1 button releases the force.
          if (ForcedZero)
          {
            ForcedZero = !ForcedZero;
          }
          else if (ForcedOne)
          {
            ForcedOne = !ForcedOne;
          }
          NotForced = true;
        }
      }
    }

    /// <summary>
    /// Flag values captured in OnPreviewMouseDown and compared in CanComputeChanging.
    /// </summary>
    private bool _notForcedSnapShot;
    private bool _forceZeroSnapShot;
    private bool _forceOneSnapShot;

    private bool CanComputeChanging
    {
      get { return _notForcedSnapShot == NotForced && _forceZeroSnapShot == ForcedZero && _forceOneSnapShot == ForcedOne; }
    }

    #endregion

    #endregion

  }
}
