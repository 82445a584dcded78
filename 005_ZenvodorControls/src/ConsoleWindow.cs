using System;
using System.Text;
using System.Windows.Forms;
using Zenvodor.Utilities;
using System.IO;
using System.Collections.Concurrent;

namespace Zenvodor.Controls
{
	public partial class ConsoleWindow : Form
	{
		TypedInput stdin = new TypedInput();

		public ConsoleWindow()
		{
			InitializeComponent();
			Console.SetIn(stdin);
		}

		void inputBox_EnterPressed(object sender, EventArgs e)
		{
			// The text is passed as one line to the program's Console.In, where Console.ReadLine
			// returns it, and then the box is cleared.
			stdin.AddLine(inputBox.Text);
			inputBox.Text = "";
		}

		/// <summary>
		/// Console input made of the lines typed in the window; reading waits until a line is
		/// there.
		/// </summary>
		class TypedInput : TextReader
		{
			BlockingCollection<string> lines = new BlockingCollection<string>();
			string rest = "";

			public void AddLine(string line)
			{
				lines.Add(line + "\n");
			}

			public override int Peek()
			{
				if (rest.Length == 0)
					rest = lines.Take();
				return rest[0];
			}

			public override int Read()
			{
				int c = Peek();
				rest = rest.Substring(1);
				return c;
			}
		}
	}
}
