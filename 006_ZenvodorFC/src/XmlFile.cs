using System;
using System.IO;
using System.Xml;

namespace Zenvodor.FC
{
/// <summary>Extends the XmlDocument class.</summary>
public class XmlFile : XmlDocument
{
	private string fileName;

	public XmlFile()
	{
	}

	/// <summary>Creates the document and loads it like <see cref="Load(string)"/>.</summary>
	public XmlFile(string fileName)
	{
		Load(fileName);
	}

	public string FileName
	{
		get { return fileName; }
		set { fileName = value; }
	}

	/// <summary>Tests whether the file exists.</summary>
	public bool Exists
	{
		get { return File.Exists(fileName); }
	}

	/// <summary>Gets the root element.</summary>
	/// <remarks>The root element is the child of the document element.</remarks>
	public XmlNode Root
	{
		// Assumes a loaded document; with nothing loaded DocumentElement is null and this throws.
		get { return DocumentElement.FirstChild; }
	}

	/// <summary>Loads an XML file from a file path.</summary>
	/// <param name="fileName">The path to the file.</param>
	public override void Load(string fileName)
	{
		this.fileName = fileName;
		if (Exists)
		{
			try
			{
				// With no resolver, external entities and DTDs are not fetched while loading.
				XmlResolver = null;
				base.Load(fileName);
			}
			// Only an I/O error is passed over; malformed XML throws an XmlException, so the caller
			// does not go on with an empty document and save it over the file.
			catch (IOException)
			{
			}
		}
	}

	/// <summary>Saves the XML file in the file path specified in Load.</summary>
	public void Save()
	{
		Save(fileName);
		// Swaps the trailing "xml" for "bxml", e.g. "MainPrefs.xml" gives "MainPrefs.bxml"; that
		// file is deleted so it is not used in place of the saved text.
		string binFileName = fileName.Substring(0, fileName.Length-3) + "bxml";
		FileInfo binFi = new FileInfo(binFileName);
		if (binFi.Exists)
			binFi.Delete();
	}

	/// <summary>Debug hook, only compiled in debug builds.</summary>
	[System.Diagnostics.Conditional("DEBUG")]
	public void Debug()
	{
	}

	/// <summary>Gets an element by type and name.</summary>
	/// <param name="type">The element type.</param>
	/// <param name="name">The element name.</param>
	/// <returns>The first matching element.</returns>
	public XmlElement GetElement(string type, string name)
	{
		XmlElement firstElement = null;
		XmlNodeList elements = this.GetElementsByTagName(type);
		// GetElementsByTagName returns elements only, so the cast is safe; gives null when no
		// element has the name.
		foreach (XmlElement element in elements)
		{
			if (element.HasAttributes && element.GetAttribute("name") == name)
			{
				firstElement = element;
				break;
			}
		}
		return firstElement;
	}

	/// <summary>Remove single or double quotes from a string value.</summary>
	/// <param name="text">The string value.</param>
	/// <returns>Returns the string without quotation characters.</returns>
	public static string StripQuotes(string text)
	{
		if (string.IsNullOrEmpty(text)) return string.Empty;
		// Strips quotes at both ends only, so "'a'" gives a; inner quotes stay.
		return text.Trim(new char[] { '"', '\'' });
	}

	/// <summary>Add double quotes to a string value.</summary>
	/// <param name="text">The string value.</param>
	/// <returns>Returns the string with double quote characters.</returns>
	public static string AddQuotes(string text)
	{
		return '"' + StripQuotes(text) + '"';
	}
}
}
