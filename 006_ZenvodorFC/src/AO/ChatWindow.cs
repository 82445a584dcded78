using System.IO;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents a chat window.
	/// </summary>
	public class ChatWindow
	{
		private DirectoryInfo dirInfo;

		private XmlFile config = new XmlFile();
		/// <summary>
		/// Gets the <see cref="XmlFile"/> object.
		/// </summary>
		public XmlFile Config
		{
			get { return config; }
		}

		private XmlFile inputHistory = new XmlFile();
		/// <summary>
		/// Gets the <see cref="XmlFile"/> object.
		/// </summary>
		public XmlFile InputHistory
		{
			get { return inputHistory; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Zenvodor.FC.AO.ChatWindow"/> class.
		/// </summary>
		/// <param name="dirInfo">The <see cref="System.IO.DirectoryInfo"/> object that represents the windows folder. 
		/// All necessary files are read from this folder.</param>
		public ChatWindow(DirectoryInfo dirInfo)
		{
			this.dirInfo = dirInfo;
			// Both files are loaded at once when the window is built, not on first use.
			config.Load(Zenvodor.Utilities.Path.Combine(this.dirInfo.FullName, "Config.xml"));
			inputHistory.Load(Zenvodor.Utilities.Path.Combine(this.dirInfo.FullName, "InputHistory.xml"));
		}
	}
}
