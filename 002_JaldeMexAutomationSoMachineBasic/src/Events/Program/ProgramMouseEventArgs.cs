/*
 * Wraps a WPF MouseEventArgs with an editor flag; properties read the wrapped instance, and
 * Handled writes through to it, marking the original mouse event handled.
 */
using System;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramMouseEventArgs : EventArgs
    {
        private readonly MouseEventArgs _mouseEventArgs;
        private readonly bool _isOverEditor;

        public bool Handled
        {
            get
            {
                return _mouseEventArgs.Handled;
            }
            set
            {
                _mouseEventArgs.Handled = value;
            }
        }

        /// <summary>
        /// Reports the left button state only, whatever button raised the event; a right click with
        /// the left button up yields Released.
        /// </summary>
        public MouseButtonState State
        {
            get{return _mouseEventArgs.LeftButton;}
        }

        public object OriginalSource
        {
            get{return _mouseEventArgs.OriginalSource;}
        }

        public bool IsOverEditor
        {
            get { return _isOverEditor; }
        }

        public ProgramMouseEventArgs(MouseEventArgs mouseEventArgs, bool isOverEditor)
        {
            this._mouseEventArgs = mouseEventArgs;
            this._isOverEditor = isOverEditor;
        }
    }
}
