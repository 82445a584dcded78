using System.Collections.Generic;
using System.Xml;

namespace Zenvodor.FC.TSW
{
/// <summary>Represents a chat window.</summary>
public class ChatWindow
{
	/// <summary>Stores the associated XML node.</summary>
	private XmlNode windowNode;

	/// <summary>The tabs of the window.</summary>
	private List<ChatTab> tabs = new List<ChatTab>();

	public ChatWindow(XmlNode windowNode)
	{
		this.windowNode = windowNode;

		// Tabs follow the same shape as windows: an Array of tabs or a single Archive, under the
		// name "group_view_array"; any child without a "name" attribute throws.
		foreach (XmlNode node in this.windowNode.ChildNodes)
		{
			if (node.Attributes["name"].Value != "group_view_array") continue;
			if (node.Name == "Array")
			{
				ChatTab tab;
				foreach (XmlNode child in node.ChildNodes)
				{
					tab = new ChatTab(child);
					tabs.Add(tab);
				}
				continue;
			}
			if (node.Name == "Archive")
			{
				ChatTab tab = new ChatTab(node);
				tabs.Add(tab);
			}
		}
	}

	public XmlNode Node { get { return windowNode; } }

	/// <summary>Gets the list of tabs.</summary>
	public List<ChatTab> Tabs { get { return tabs; } }
}
}
