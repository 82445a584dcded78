using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Zenvodor.Controls
{
	/// <summary>
	/// A read-only text box that shows what the program writes to Console.Out from the time it is
	/// created; disposing it gives Console.Out back to the writer it had before.
	/// </summary>
	public class ConsoleView : TextBox
	{
		TextWriter previousOut;

		public ConsoleView()
		{
			Multiline = true;
			ScrollBars = ScrollBars.Vertical;
			ReadOnly = true;
			previousOut = Console.Out;
			Console.SetOut(new ViewWriter(this));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && previousOut != null)
			{
				Console.SetOut(previousOut);
				previousOut = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Appends the text at the end of the box; writes from other threads are passed to the
		/// box's own thread.
		/// </summary>
		class ViewWriter : TextWriter
		{
			ConsoleView view;

			public ViewWriter(ConsoleView view)
			{
				this.view = view;
				// A multiline text box breaks lines at CR LF.
				NewLine = "\r\n";
			}

			public override Encoding Encoding
			{
				get { return Encoding.Unicode; }
			}

			public override void Write(char value)
			{
				Write(value.ToString());
			}

			public override void Write(string value)
			{
				if (view.InvokeRequired)
					view.BeginInvoke(new Action<string>(view.AppendText), value);
				else
					view.AppendText(value);
			}
		}
	}
}
