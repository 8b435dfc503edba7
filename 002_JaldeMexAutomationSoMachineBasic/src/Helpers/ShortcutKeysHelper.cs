/*
 * Turns a WPF key plus modifier flags into the single character the Windows keyboard layout gives
 * for it, or an empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public static class ShortcutKeysHelper
    {
        [DllImport("user32.dll")]
        private static extern int ToAscii(uint uVirtKey, uint uScanCode, byte[] lpKeyState, [Out] StringBuilder lpChar, uint uFlags);

        /// <summary>
        /// Standard Windows virtual-key codes for Shift, Control and Alt, used as indices into the
        /// keyboard state array.
        /// </summary>
        private const int VK_SHIFT = 16;
        private const int VK_CONTROL = 17;
        private const int VK_MENU = 18;

        public static string GetAsciiKey(Key key, ModifierKeys modifierKeys)
        {
            int virtualKey = KeyInterop.VirtualKeyFromKey(key);

            // A key counts as down when its high bit, 0x80, is set. All other entries stay zero,
            // so toggles such as Caps Lock count as off.
            byte[] keyboardState = new byte[256];
            if (modifierKeys.HasFlag(ModifierKeys.Shift))
            {
                keyboardState[VK_SHIFT] = 0x80;
            }
            if (modifierKeys.HasFlag(ModifierKeys.Alt))
            {
                keyboardState[VK_MENU] = 0x80;
            }
            if (modifierKeys.HasFlag(ModifierKeys.Control))
            {
                keyboardState[VK_CONTROL] = 0x80;
            }

            StringBuilder outputChar = new StringBuilder(2);

            int charCount = ToAscii((uint)virtualKey, 0, keyboardState, outputChar, 0);

            // Any count other than exactly one character, including none or two, gives an empty
            // string.
            if (charCount == 1)
            {
                return outputChar[0].ToString();
            }

            return String.Empty;
        }
    }
}
