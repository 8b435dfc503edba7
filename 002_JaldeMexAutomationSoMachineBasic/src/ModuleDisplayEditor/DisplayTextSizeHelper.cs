/*
 * Trims text typed into a TextBox or a TextField so it fits a maximum width, and is meant to be
 * called from a TextChanged handler. TextChanged_CheckSize routes by sender type and skips
 * TextFields that use user labels. The CheckTextSize overloads ask
 * DisplayValidationHelper.ShrinkToFitKeyPadControl for a shortened string and a new caret
 * position. The caller owns the isHandlingText flag, passed by ref, which guards against re-entry.
 * Writing the shortened Text raises TextChanged again, and the flag makes that nested call return
 * at once.
 */
using System;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.TextField;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
	public static class DisplayTextSizeHelper
	{
		public static void TextChanged_CheckSize(object sender, TextChangedEventArgs e, int maxWidth, ref bool isHandlingText)
		{
			var textBox = sender as TextBox;
			var textField = sender as TextField.TextField;

			// A sender of any other type is ignored.
			if (textBox == null && textField == null) return;

			if (textBox != null)
			{
				// Normal text box - just deal with it
				CheckTextSize(textBox, e, maxWidth, ref isHandlingText);
			}
			else if (textField != null)
			{
				// If we're not using user labels, the check the text size
				if (!textField.UseUserLabels)
					CheckTextSize(textField, e, maxWidth, ref isHandlingText);
			}
		}

		public static void CheckTextSize(TextBox textbox, TextChangedEventArgs e, int maxWidth, ref bool isHandlingText)
		{
			var s = textbox.Text;
			// Empty text is left alone, and a call made while the flag is set returns without
			// acting.
			if (!String.IsNullOrEmpty(s) && !isHandlingText)
			{
				try
				{
					isHandlingText = true;
					if (null != e.Changes && e.Changes.Count > 0)
					{
						int newCaretIndex = textbox.CaretIndex;
						string str = DisplayValidationHelper.ShrinkToFitKeyPadControl(s, maxWidth, e, out newCaretIndex);
					    // Text is assigned only when shrinking changed it, which avoids raising
					    // another TextChanged for nothing.
					    if (String.CompareOrdinal(s, str) != 0)
					    {
					        textbox.Text = str;
					        textbox.CaretIndex = newCaretIndex;
					    }
					}
				}
				catch (ArgumentOutOfRangeException)
				{
				}
				finally
				{
					// The flag is cleared even when the swallowed ArgumentOutOfRangeException
					// occurs; in that case the text stays as typed.
					isHandlingText = false;
				}
			}
		}

		public static void CheckTextSize(TextField.TextField textfield, TextChangedEventArgs e, int maxWidth, ref bool isHandlingText)
		{
			var s = textfield.Text;
			if (!String.IsNullOrEmpty(s) && !isHandlingText)
			{
				try
				{
					isHandlingText = true;
					if (null != e.Changes && e.Changes.Count > 0)
					{
						int newCaretIndex = textfield.CaretIndex;
						string str = DisplayValidationHelper.ShrinkToFitKeyPadControl(s, maxWidth, e, out newCaretIndex);
					    if (String.CompareOrdinal(s, str) != 0)
					    {
					        textfield.Text = str;
					        textfield.CaretIndex = newCaretIndex;
					    }
					}
				}
				catch (ArgumentOutOfRangeException)
				{
				}
				finally
				{
					isHandlingText = false;
                    // Unlike the TextBox overload, this one marks the event handled whether or not
                    // the text was trimmed.
                    e.Handled = true;
				}
			}
		}
	}
}
