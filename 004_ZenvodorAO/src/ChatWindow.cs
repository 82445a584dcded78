/*
 * Holds one chat window folder and reads its Config.xml and InputHistory.xml right away in the
 * constructor, not on first use. A missing file leaves that XmlFile with a null Root.
 */
using System.IO;
using Zenvodor.AO.Xml;
using Zenvodor.Utilities;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
	/// <summary>
	/// Settings of a chat window.
	/// </summary>
	public class ChatWindow
	{
		private DirectoryInfo dirInfo;
		private XmlFile config = new XmlFile();
		private XmlFile inputHistory = new XmlFile();
		
		public ChatWindow(DirectoryInfo dirInfo)
		{
			this.dirInfo = dirInfo;
			
			config.Read(Path.Combine(this.dirInfo.FullName, "Config.xml"));
			inputHistory.Read(Path.Combine(this.dirInfo.FullName, "InputHistory.xml"));
		}
		
		public XmlFile Config
		{
			get { return config; }
		}
		
		public XmlFile InputHistory
		{
			get { return inputHistory; }
		}
	}
}
