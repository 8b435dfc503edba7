using System.Windows.Forms;

/// <summary>
/// Provides for the adding and removal of control panels containing
/// IO data elements on the screen specific to a particular device.
/// </summary>
namespace M2XXBDLG
{
	/// <summary>
	/// Abstract, so only device-specific subclasses can be shown.
	/// </summary>
	public abstract class ExpansionPanel: Panel
	{
		/// <summary>
		/// Create a new instance of an ExpansionPanel object.
		/// </summary>
		public ExpansionPanel ( ) : base ( )
		{
		}

		/// <summary>
		/// Perform a specific screen update on the designated control.
		/// </summary>
		public virtual void updateInputOnScreen ( int e )
		{

		}

		/// <summary>
		/// Abstract, so every device panel must supply its own refresh of the input controls.
		/// </summary>
		public abstract void updateInputsOnScreen ( );

		public abstract void updateOutputsOnScreen ( );

		private void tn ( )
		{

		}

		protected void InitializeComponent ( )
		{

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose ( bool disposing )
		{
			// Both branches reach base.Dispose, so the Panel's own handle and child controls are
			// released whether called from Dispose or from the finalizer.
			if ( disposing )
			{
				try
				{
				}
				finally
				{
					// Placed in finally so the base disposal still runs if the managed cleanup
					// above throws.
					base.Dispose ( disposing );
				}
			}
			else
			{
				base.Dispose ( disposing );
			}
		}
	} // class
}
