using System;
using System.Collections.Generic;
using System.Xml;

namespace Zenvodor.FC.TSW
{
/// <summary>Represents a chat tab.</summary>
public class ChatTab : IEquatable<ChatTab>, IComparable<ChatTab>
{
	/// <summary>Stores the associated XML node.</summary>
	private XmlNode tabNode;

	/// <summary>The name of the tab.</summary>
	private string name;

	/// <summary>True if autosubscription is on, else false.</summary>
	private bool isAutoSubscribe;
	private XmlNode channelNamesNode;
	private XmlNode channelIDsNode;

	/// <summary>The channel names.</summary>
	private List<string> channelNames = new List<string>();

	/// <summary>The channel IDs.</summary>
	private List<string> channelIDs = new List<string>();

	public ChatTab(XmlNode tabNode)
	{
		this.tabNode = tabNode;

		Parse();
	}

	/// <summary>
	/// Resets all parsed state first so a repeated parse does not add channels twice.
	/// </summary>
	private void Parse()
	{
		name = null;
		isAutoSubscribe = false;
		channelNames.Clear();
		channelIDs.Clear();

		foreach (XmlNode node in tabNode.ChildNodes)
		{
			switch (node.Name)
			{
				case "String":
					switch (node.Attributes["name"].Value)
					{
						case "name":
							name = node.Attributes["value"].Value;
							break;

						// A single channel is stored as a lone String or Int64 node, several as an
						// Array; the node is kept so UpdateChannels can rewrite it in place.
						case "selected_group_fixnames":
							channelNames.Add(node.Attributes["value"].Value);
							channelNamesNode = node;
							break;
					}
					break;

				case "Bool":
					switch (node.Attributes["name"].Value)
					{
						case "is_autosubscribe_window":
							// Convert.ToBoolean accepts only "True" or "False", in any case; other
							// text throws FormatException.
							isAutoSubscribe = Convert.ToBoolean(node.Attributes["value"].Value);
							break;
					}
					break;

				case "Int64":
					switch (node.Attributes["name"].Value)
					{
						case "selected_group_ids":
							channelIDs.Add(node.Attributes["value"].Value);
							channelIDsNode = node;
							break;
					}
					break;
		
				case "Array":
					switch (node.Attributes["name"].Value)
					{
						case "selected_group_fixnames":
							foreach (XmlNode child in node.ChildNodes)
							{
								if (child.Name != "String") continue;
								channelNames.Add(child.Attributes["value"].Value);
							}
							channelNamesNode = node;
							break;

						case "selected_group_ids":
							foreach (XmlNode child in node.ChildNodes)
							{
								if (child.Name != "Int64") continue;
								channelIDs.Add(child.Attributes["value"].Value);
							}
							channelIDsNode = node;
							break;
					}
					break;
			}
		}
	}

	/// <summary>Toggles a channel.</summary>
	/// <param name="name">The name of the channel.</param>
	/// <param name="id">The ID of the channel.</param>
	/// <param name="subscribed">If true, we subscribe to the channel, else unsubscribe.</param>
	public void ToggleChannel(string name, string id, bool subscribed)
	{
		// With autosubscribe on, the lists name excluded channels, so subscribing means removing
		// from them and unsubscribing means adding.
		if (isAutoSubscribe)
		{
			// unsubscribe
			if (subscribed)
				RemoveChannel(name, id);
			else
				AddChannel(name, id);
		}
		else
		{
			// subscribe
			if (subscribed)
				AddChannel(name, id);
			else
				RemoveChannel(name, id);
		}
	}

	/// <summary>Adds a channel.</summary>
	/// <param name="name">The name of the channel.</param>
	/// <param name="id">The ID of the channel.</param>
	/// <remarks>This method does nothing if the channel is already listed.</remarks>
	public void AddChannel(string name, string id)
	{
		// do nothing if channel already exists
		if (channelNames.Contains(name)) return;
		// Name and ID are checked separately, so a pair where only one half is listed is also
		// skipped, keeping both lists the same length.
		if (channelIDs.Contains(id)) return;

		channelNames.Add(name);
		channelIDs.Add(id);

		UpdateChannels();
	}

	/// <summary>Removes a channel.</summary>
	/// <param name="name">The name of the channel.</param>
	/// <param name="id">The ID of the channel.</param>
	/// <remarks>This method does nothing if the channel is not listed.</remarks>
	public void RemoveChannel(string name, string id)
	{
		// do nothing if channel does not exist
		if (!channelNames.Contains(name)) return;
		// Both name and ID must be listed before either is removed, so the two lists stay in step.
		if (!channelIDs.Contains(id)) return;

		channelNames.Remove(name);
		channelIDs.Remove(id);

		UpdateChannels();
	}

	/// <summary>
	/// Rewrites the XML for both lists from the in-memory lists. A list whose node Parse did not
	/// find gets a new Array at the end of the tab.
	/// </summary>
	private void UpdateChannels()
	{
		XmlNode prev;
		XmlAttribute attr;
		// update channel names
		if (channelNamesNode == null)
			channelNamesNode = Node.AppendChild(Node.OwnerDocument.CreateElement("Array"));
		else if (channelNamesNode.Name == "String")
		{
			// A lone String node cannot hold several values, so it is replaced by an Array at the
			// same position, after its previous sibling.
			prev = channelNamesNode.PreviousSibling;
			Node.RemoveChild(channelNamesNode);
			channelNamesNode = Node.OwnerDocument.CreateElement("Array");
			Node.InsertAfter(channelNamesNode, prev);
		}
		else
			channelNamesNode.RemoveAll();
		attr = Node.OwnerDocument.CreateAttribute("name");
		attr.Value = "selected_group_fixnames";
		channelNamesNode.Attributes.Append(attr);
		XmlElement element;
		foreach (string name in channelNames)
		{
			element = Node.OwnerDocument.CreateElement("String");
			attr = Node.OwnerDocument.CreateAttribute("value");
			attr.Value = name;
			element.Attributes.Append(attr);
			channelNamesNode.AppendChild(element);
		}

		// update channel IDs
		if (channelIDsNode == null)
			channelIDsNode = Node.AppendChild(Node.OwnerDocument.CreateElement("Array"));
		else if (channelIDsNode.Name == "Int64")
		{
			prev = channelIDsNode.PreviousSibling;
			Node.RemoveChild(channelIDsNode);
			channelIDsNode = Node.OwnerDocument.CreateElement("Array");
			Node.InsertAfter(channelIDsNode, prev);
		}
		else
			channelIDsNode.RemoveAll();
		attr = Node.OwnerDocument.CreateAttribute("name");
		attr.Value = "selected_group_ids";
		channelIDsNode.Attributes.Append(attr);
		foreach (string id in channelIDs)
		{
			element = Node.OwnerDocument.CreateElement("Int64");
			attr = Node.OwnerDocument.CreateAttribute("value");
			attr.Value = id;
			element.Attributes.Append(attr);
			channelIDsNode.AppendChild(element);
		}
	}

	public XmlNode Node { get { return tabNode; } }

	/// <summary>Gets the name of the tab.</summary>
	public string Name { get { return name; } }

	/// <summary>Gets whether we auto-subscribe to new channels.</summary>
	/// <remarks>False means that we subscribe to the listed channels, true means that we exclude them.</remarks>
	public bool IsAutoSubscribe { get { return isAutoSubscribe; } }

	/// <summary>Gets the list of channel names.</summary>
	public List<string> ChannelNames { get { return channelNames; } }

	/// <summary>Gets the list of channel IDs.</summary>
	public List<string> ChannelIDs { get { return channelIDs; } }

	public override string ToString()
	{
		string text = Name;
		if (string.IsNullOrEmpty(Name))
			text = base.ToString();
		if (isAutoSubscribe)
			text = text + " (autosub)";
		return text;
	}

	/// <summary>An hash function for this object.</summary>
	/// <returns>An has code.</returns>
	public override int GetHashCode()
	{
		// Hash, equality and ordering go by tab name, which is null when the tab has no name
		// entry, and then these throw.
		return Name.GetHashCode();
	}

	/// <summary>Tests whether two objects are equal.</summary>
	/// <param name="other">The other object.</param>
	/// <returns>True if equal, else false.</returns>
	public bool Equals(ChatTab other)
	{
		if (other == null)
			return false;
		return (Name.Equals(other.Name));
	}

	/// <summary>Tests whether another object is equal.</summary>
	/// <param name="obj">The other object.</param>
	/// <returns>True if equal, else false.</returns>
	public override bool Equals(object obj)
	{
		ChatTab tab = obj as ChatTab;
		return (tab != null) && Equals(tab);
	}

	/// <summary>Tests whether two objects are equal.</summary>
	/// <param name="tab1">The first object.</param>
	/// <param name="tab2">The second object.</param>
	/// <returns>True if equal, else false.</returns>
	public static bool operator == (ChatTab tab1, ChatTab tab2)
	{
		if (ReferenceEquals(tab1, tab2)) return true;
		if (ReferenceEquals(tab1, null)) return false;
		if (ReferenceEquals(tab2, null)) return false;
		return tab1.Equals(tab2);
	}

	/// <summary>Tests whether two objects are not equal.</summary>
	/// <param name="tab1">The first object.</param>
	/// <param name="tab2">The second object.</param>
	/// <returns>True if not equal, else false.</returns>
	public static bool operator != (ChatTab tab1, ChatTab tab2)
	{
		if (ReferenceEquals(tab1, tab2)) return false;
		if (ReferenceEquals(tab1, null)) return true;
		if (ReferenceEquals(tab2, null)) return true;
		return !tab1.Equals(tab2);
	}

	/// <summary>Compares two objects.</summary>
	/// <param name="other">The other object.</param>
	/// <returns>The compare result.</returns>
	public int CompareTo(ChatTab other)
	{
		return Name.CompareTo(other.Name);
	}	
}
}
