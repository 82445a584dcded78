using System;
using System.IO;

using Zenvodor.Utilities;

namespace Zenvodor.FC.TSW
{
/// <summary>Represents a character.</summary>
public class Character
{
	/// <summary>The path to account.</summary>
	string topPath;

	/// <summary>The directory info for this character.</summary>
	private DirectoryInfo dirInfo;

	private uint id;
	private Chat chat;

	/// <summary>Creates a new character.</summary>
	/// <param name="dirInfo">The directory info for this character.</param>
	public Character(DirectoryInfo dirInfo)
	{
		// Expects the character folder three levels below another folder; a shallower path makes
		// Parent null and throws.
		topPath = dirInfo.Parent.Parent.Parent.FullName;
		this.dirInfo = dirInfo;

		// Drops the four-letter "Char" prefix; the rest must parse as an unsigned number, else the
		// constructor throws FormatException or OverflowException.
		string name = this.dirInfo.Name.Substring(4);
		id = Convert.ToUInt32(name);
	}

	/// <summary>Gets the character ID.</summary>
	public uint ID { get { return id; } }

	/// <summary>Gets the chat settings.</summary>
	public Chat Chat
	{
		get
		{
			if (chat == null) RefreshChat();
			return chat;
	}
	}

	/// <summary>Refreshes the chat window list.</summary>
	public void RefreshChat()
	{
		// Each refresh builds a new Chat and rereads every window file from disk, discarding
		// unsaved edits held by the old one.
		chat = new Chat();
		chat.Read(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "Chat"));
	}

	public override string ToString()
	{
		// A uint is never negative, so this always returns the ID as text.
		if (id < 0) return base.ToString();
		return id.ToString();
	}
}
}
