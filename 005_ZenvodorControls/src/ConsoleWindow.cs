using System;
using System.Text;
using System.Windows.Forms;
using Zenvodor.Utilities;
using System.IO;

namespace Zenvodor.Controls
{
	public partial class ConsoleWindow : Form
	{
		Stream stdin;

		public ConsoleWindow()
		{
			InitializeComponent();
			stdin = Console.OpenStandardInput();
		}

		void inputBox_EnterPressed(object sender, EventArgs e)
		{
			// The text is sent as UTF-8 bytes to this process's standard input stream, and then
			// the box is cleared.
			byte[] buf = Encoding.UTF8.GetBytes(inputBox.Text);
			stdin.Write(buf, 0, buf.Length);
			inputBox.Text = "";
		}
	}
}
