/*
 * Loads a character's chat window layout. Read loads every Windows_*.xml file in the given folder
 * as an XmlFile and passes each one to ParseFile, which turns the top-level entries named
 * "windows" into ChatWindow objects. The loaded documents are kept in Files because the windows
 * and tabs hold and edit nodes inside them.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Zenvodor.FC.TSW
{
public class Chat
{
	private List<XmlFile> files = new List<XmlFile>();
	private List<ChatWindow> windows = new List<ChatWindow>();

	public Chat()
	{
	}

	public void Read(string path)
	{
		DirectoryInfo chat = new DirectoryInfo(path);
		FileInfo[] windowFiles = chat.GetFiles("Windows_*.xml");
		foreach (FileInfo file in windowFiles)
		{
			XmlFile xmlFile = new XmlFile();
			xmlFile.Load(file.FullName);
			files.Add(xmlFile);
			ParseFile(xmlFile);
		}
	}

	private void ParseFile(XmlFile xmlFile)
	{
		foreach (XmlNode node in xmlFile.DocumentElement)
		{
			if (node.Attributes["name"].Value != "windows") continue;
			// An Array holds several windows, one for each child, while an Archive is a single
			// window.
			if (node.Name == "Array" )
			{
				ChatWindow wnd;
				foreach (XmlNode child in node.ChildNodes)
				{
					wnd = new ChatWindow(child);
					windows.Add(wnd);
				}
				continue;
			}
			if (node.Name == "Archive")
			{
				ChatWindow wnd = new ChatWindow(node);
				windows.Add(wnd);
			}
		}

	}

	public List<XmlFile> Files
	{
		get { return files; }
	}

	public List<ChatWindow> Windows
	{
		get { return windows; }
	}
}
}
