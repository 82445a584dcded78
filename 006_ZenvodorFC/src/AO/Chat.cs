using System.Collections.Generic;
using System.IO;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents the chat information for a character.
	/// </summary>
	public class Chat
	{
		private List<ChatWindow> windows = new List<ChatWindow>();
		/// <summary>
		/// Initialises a new instance of the <see cref="Chat"/> class.
		/// </summary>
		public Chat()
		{
		}

		#region Read

		/// <summary>
		/// Reads the Chat data.
		/// </summary>
		/// <param name="path">The path where the chat folder is found.</param>
		public void Read(string path)
		{
			// A missing Windows folder throws DirectoryNotFoundException.
			DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(path, "Windows"));
			// Only folders whose names start with "Window" count as chat windows.
			DirectoryInfo[] windowDirs = dirInfo.GetDirectories("Window*");
			// No clear is done before adding, so calling Read twice duplicates the windows.
			foreach (DirectoryInfo d in windowDirs)
			{
				ChatWindow window = new ChatWindow(d);
				windows.Add(window);
			}
		}
		#endregion

		#region Windows

		/// <summary>
		/// Gets a list of <see cref="Zenvodor.FC.AO.ChatWindow"/>s.
		/// </summary>
		public List<ChatWindow> Windows
		{
			get { return windows; }
		}
		#endregion
	}
}
