using System;
using System.Windows.Forms;

namespace Zenvodor.Controls
{
	/// <summary>
	/// A single-line text box that raises EnterPressed when Enter is pressed in it.
	/// </summary>
	public class InputBox : TextBox
	{
		public event EventHandler EnterPressed;

		protected virtual void OnEnterPressed(EventArgs e)
		{
			if (EnterPressed != null)
				EnterPressed(this, e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter)
			{
				// The key is kept from the box, which would otherwise beep.
				e.SuppressKeyPress = true;
				OnEnterPressed(EventArgs.Empty);
			}
		}
	}
}
