using System;
using System.Windows.Forms;

namespace Zenvodor.Controls
{
	/// <summary>
	/// Shows an exception, with its type, message and stack trace, in a modal message box.
	/// </summary>
	public static class ExceptionDialog
	{
		public static void Show(Exception ex)
		{
			MessageBox.Show(ex.ToString(), ex.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
