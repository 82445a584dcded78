/*
 * Collects a character's chat windows by making a ChatWindow for each "Window*" folder under the
 * Windows subfolder of the given path.
 */
using System.Collections.Generic;
using System.IO;
using Zenvodor.AO.Xml;


namespace Zenvodor.AO
{
	/// <summary>
	/// Contains information about chats of a character.
	/// </summary>
	public class Chat
	{
		private List<ChatWindow> windows = new List<ChatWindow>();
		
		public Chat()
		{
		}
		
		public void Read(string path)
		{
			DirectoryInfo baseDir = new DirectoryInfo(Path.Combine(path, "Windows"));
			// If the Windows folder is missing, GetDirectories throws; otherwise windows are
			// appended in the order it returns them.
			DirectoryInfo[] dirInfos = baseDir.GetDirectories("Window*");
			foreach (DirectoryInfo windowDir in dirInfos) {
				ChatWindow window = new ChatWindow(windowDir);
				windows.Add(window);
			}
		}
		
		public List<ChatWindow> Windows
		{
			get { return windows; }
		}
	}
}
