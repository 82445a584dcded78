using System;
using System.Collections.Generic;
using System.IO;

namespace Zenvodor.FC
{
/// <summary>Represents a function script.</summary>
public class Script : IEquatable<Script>, IComparable<Script>
{
	/// <summary>The script file.</summary>
	private FileInfo file;

	/// <summary>The list of lines.</summary>
	private List<string> lines;

	/// <summary>The complete content of the file as a string.</summary>
	private string content;

	/// <summary>Creates a new script.</summary>
	/// <param name="file">The path to the file.</param>
	public Script(FileInfo file)
	{
		this.file = file;
	}

	/// <summary>Tests whether the script is valid.</summary>
	/// <returns>True if the file exists, else false.</returns>
	public bool IsValid()
	{
		return file.Exists;
	}

	/// <summary>Tests whether a script is valid.</summary>
	/// <param name="path">The path to the script.</param>
	/// <param name="script">The name of the script file.</param>
	/// <returns>True if the file exists, else false.</returns>
	public static bool IsValid(string path, string script)
	{
		return File.Exists(System.IO.Path.Combine(path, script));
	}

	/// <summary>Creates a script.</summary>
	public void Create()
	{
		// FileInfo.Create returns an open stream; it is closed at once, so the empty file is free
		// to read and write.
		file.Create().Close();
	}

	/// <summary>Lists all scripts.</summary>
	/// <param name="path">The path to the game.</param>
	/// <returns>A list of scripts.</returns>
	public static List<Script> List(string path)
	{
		if (string.IsNullOrEmpty(path)) return null;
		DirectoryInfo dirInfo = new DirectoryInfo(System.IO.Path.Combine(path, "scripts"));
		if (!dirInfo.Exists) return null;
		FileInfo[] files = dirInfo.GetFiles();
		if (files.Length > 0)
		{
			List<Script> scripts = new List<Script>();
			foreach (FileInfo file in files)
			{
				Script script = new Script(file);
				scripts.Add(script);
			}
			return scripts;
		}
		return null;
	}

	/// <summary>Gets the script name.</summary>
	public string Name
	{
		get { return file.Name; }
	}

	/// <summary>Gets the list of lines.</summary>
	public List<string> Lines
	{
		get
		{
			if (lines == null) ReadLines();
			return lines;
		}
	}

	/// <summary>Gets the content.</summary>
	public string Content
	{
		get
		{
			if (content == null) ReadContent();
			return content;
		}
	}

	/// <summary>Reads a script file with lines.</summary>
	public void ReadLines()
	{
		lines = new List<string>();
		// Each ReadLine drops the line ending; Save writes them back with the platform line
		// ending.
		using (StreamReader reader = new StreamReader(file.FullName))
		{
			while (!reader.EndOfStream)
				lines.Add(reader.ReadLine());
		}
	}

	/// <summary>Reads a script file with content.</summary>
	public void ReadContent()
	{
		// This drops the line list, so Lines reads the file again.
		lines = null;
		using (StreamReader reader = new StreamReader(file.FullName))
		{
			content = reader.ReadToEnd();
		}
	}

	public void Save()
	{
		// Overwrites the file with the current lines; where they were not read yet, they are read
		// from the file first, before it is emptied for writing.
		if (lines == null) ReadLines();
		using (StreamWriter writer = new StreamWriter(file.FullName, false))
		{
			foreach (string line in lines) writer.WriteLine(line);
			writer.Flush();
			writer.Close();
		}
	}

	/// <summary>Returns the name of the script.</summary>
	/// <returns>The name of the script, else the base implementation.</returns>
	public override string ToString()
	{
		if (string.IsNullOrEmpty(Name)) return base.ToString();
		return Name;
	}

	/// <summary>An hash function for this object.</summary>
	/// <returns>An has code.</returns>
	public override int GetHashCode()
	{
		// Hash, equality and ordering all go by file name only, so two scripts in different
		// folders with the same name compare equal.
		return Name.GetHashCode();
	}

	/// <summary>Tests whether two objects are equal.</summary>
	/// <param name="other">The other object.</param>
	/// <returns>True if equal, else false.</returns>
	public bool Equals(Script other)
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
		Script script = obj as Script;
		return (script != null) && Equals(script);
	}

	/// <summary>Tests whether two objects are equal.</summary>
	/// <param name="script1">The first object.</param>
	/// <param name="script2">The second object.</param>
	/// <returns>True if equal, else false.</returns>
	public static bool operator == (Script script1, Script script2)
	{
		// Reference checks first keep the null cases away from Equals, which would throw on a null
		// left side.
		if (ReferenceEquals(script1, script2)) return true;
		if (ReferenceEquals(script1, null)) return false;
		if (ReferenceEquals(script2, null)) return false;
		return script1.Equals(script2);
	}

	/// <summary>Tests whether two objects are not equal.</summary>
	/// <param name="script1">The first object.</param>
	/// <param name="script2">The second object.</param>
	/// <returns>True if not equal, else false.</returns>
	public static bool operator != (Script script1, Script script2)
	{
		if (ReferenceEquals(script1, script2)) return false;
		if (ReferenceEquals(script1, null)) return true;
		if (ReferenceEquals(script2, null)) return true;
		return !script1.Equals(script2);
	}

	/// <summary>Compares two objects.</summary>
	/// <param name="other">The other object.</param>
	/// <returns>The compare result.</returns>
	public int CompareTo(Script other)
	{
		// Throws if other is null; the ordinal rules of the current culture decide the order.
		return Name.CompareTo(other.Name);
	}	
}
}
