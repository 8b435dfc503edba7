/*
 * Wraps a WPF KeyEventArgs together with a flag telling whether the key occurred over the editor,
 * exposing selected members. Every property reads the wrapped instance live, so a null
 * keyEventArgs fails on first property access.
 */
using System;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramKeyEventArgs : EventArgs
    {
        private readonly KeyEventArgs _keyEventArgs;
        private readonly bool _isOverEditor;

        public bool IsOverEditor
        {
            get { return _isOverEditor; }
        }

        public bool IsDown
        {
            get { return _keyEventArgs.IsDown; }
        }

        public bool IsUp
        {
            get { return _keyEventArgs.IsUp; }
        }

        /// <summary>
        /// Writes through to the wrapped routed event, so a subscriber setting true marks the
        /// original WPF key event handled.
        /// </summary>
        public bool Handled
        {
            get
            {
                return _keyEventArgs.Handled;
            }
            set
            {
                _keyEventArgs.Handled = value;
            }
        }

        public Key Key
        {
            get { return _keyEventArgs.Key; }
        }

        /// <summary>
        /// Holds the real key when Key reports Key.System, as for Alt combinations.
        /// </summary>
        public Key SystemKey
        {
            get { return _keyEventArgs.SystemKey; }
        }

        public object OriginalSource
        {
            get { return _keyEventArgs.OriginalSource; }
        }

        public ProgramKeyEventArgs(KeyEventArgs keyEventArgs, bool isOverEditor)
        {
            this._keyEventArgs = keyEventArgs;
            this._isOverEditor = isOverEditor;
        }

    }
}
