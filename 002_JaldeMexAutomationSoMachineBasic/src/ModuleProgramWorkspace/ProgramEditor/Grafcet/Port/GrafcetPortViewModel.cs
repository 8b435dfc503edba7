/*
 * Holds the state of one connection point attached to a Grafcet node view model: an identifying
 * Guid, a grid column, a horizontal offset, a parent node, a loop flag and a GoXam Spot. Column,
 * HorizontalOffset and Spot call OnPropertyChanged only when the assigned value differs.
 * ParentElement and IsUsedForLoop are assigned without any notification. The three constructors
 * chain, so every instance starts with IsUsedForLoop false and Spot set to Spot.None, and gets a
 * fresh Guid unless one is passed in.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public class GrafcetPortViewModel : DirtyViewModelBase
    {
        #region private

        /// <summary>
        /// Node that owns this port, fixed once the constructor has run.
        /// </summary>
        private readonly GrafcetNodeViewModel _nodeElement;
        private readonly Guid _id;
        private int _column;
        private int _horizontalOffset;
        private GrafcetNodeViewModel _parentElement;
        private bool _isUsedForLoop;
        private Northwoods.GoXam.Spot _spot;

        #endregion

        #region public properties

        public GrafcetNodeViewModel NodeElement { get { return _nodeElement; } }
        public Guid Id { get { return _id; } }

        public int Column
        {
            get { return _column; }
            set
            {
                // Assigning the current value again, such as 3 when Column is already 3, changes
                // nothing and raises no notification.
                if (_column != value)
                {
                    _column = value;
                    OnPropertyChanged("Column");
                }
            }
        }

        public int HorizontalOffset
        {
            get
            {
                return _horizontalOffset;
            }
            set
            {
                if (value != _horizontalOffset)
                {
                    _horizontalOffset = value;
                    OnPropertyChanged("HorizontalOffset");
                }
            }
        }

        /// <summary>
        /// Unlike Column, this setter calls no OnPropertyChanged, so listeners are not told when
        /// the parent changes.
        /// </summary>
        public GrafcetNodeViewModel ParentElement { get { return _parentElement; } set { _parentElement = value; } }

        public bool IsUsedForLoop { get { return _isUsedForLoop; } set { _isUsedForLoop = value; } }

        public Northwoods.GoXam.Spot Spot
        {
            get { return _spot; }
            set
            {
                if (_spot != value)
                {
                    _spot = value;
                    OnPropertyChanged("Spot");
                }
            }
        }

        #endregion

        #region de/ctors



        public GrafcetPortViewModel(GrafcetNodeViewModel nodeElement, Guid id)
        {
            _nodeElement = nodeElement;
            _id = id;
            _isUsedForLoop = false;
            // Spot.None is the starting spot until a caller assigns another one.
            _spot = Northwoods.GoXam.Spot.None;
        }

        /// <summary>
        /// Chains with a new Guid, so each port built this way gets its own Id.
        /// </summary>
        public GrafcetPortViewModel(GrafcetNodeViewModel nodeElement)

            : this(nodeElement, Guid.NewGuid())
        {
        }

        public GrafcetPortViewModel(GrafcetNodeViewModel nodeElement, Int32 column, GrafcetNodeViewModel parentElement)
            : this(nodeElement)
        {
            // The field is written directly, so this initial column raises no OnPropertyChanged.
            _column = column;
            _parentElement = parentElement;
        }

        #endregion
    }
}
