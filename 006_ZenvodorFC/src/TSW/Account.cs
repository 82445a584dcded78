using System;
using System.IO;
using System.Collections.Generic;

namespace Zenvodor.FC.TSW
{
/// <summary>Represents an account.</summary>
public class Account : IEquatable<Account>, IComparable<Account>
{
	/// <summary>The directory info for this account.</summary>
	private DirectoryInfo dirInfo;

	/// <summary>Stores the characters.</summary>
	private List<Character> characters;

	/// <summary>Creates a new account.</summary>
	/// <param name="dirInfo">The directory info for this account.</param>
	public Account(DirectoryInfo dirInfo)
	{
		this.dirInfo = dirInfo;
	}

	/// <summary>Creates a new account.</summary>
	/// <param name="account">The name of the account.</param>
	public Account(string account)
	{
		// Both null and empty names are refused, each with ArgumentNullException.
		if (string.IsNullOrEmpty(account)) throw new ArgumentNullException("account");
		// The account folder sits directly under the game's Prefs folder, so the account name is
		// the folder name.
		dirInfo = new DirectoryInfo(System.IO.Path.Combine(Prefs.GetPath(), account));
	}

	/// <summary>Tests whether the account is valid.</summary>
	/// <returns>True if the directory exists, else false.</returns>
	public bool IsValid()
	{
		return dirInfo.Exists;
	}

	/// <summary>Tests whether an account is valid.</summary>
	/// <param name="account">The name of the account.</param>
	/// <returns>True if name is valid, else false.</returns>
	public static bool IsValid(string account)
	{
		// A null name makes Path.Combine throw here, unlike the constructor's explicit check.
		return Directory.Exists(System.IO.Path.Combine(Prefs.GetPath(), account));
	}

	/// <summary>Creates an account.</summary>
	public void Create()
	{
		dirInfo.Create();
	}

	/// <summary>Lists all accounts.</summary>
	/// <returns>A list of accounts.</returns>
	public static List<Account> List()
	{
		DirectoryInfo dirInfo = new DirectoryInfo(Prefs.GetPath());
		// A missing Prefs folder or one with no subfolders gives null, not an empty list; callers
		// must check for null.
		if (!dirInfo.Exists) return null;
		DirectoryInfo[] directories = dirInfo.GetDirectories();
		if (directories.Length > 0)
		{
			List<Account> accounts = new List<Account>();
			foreach (DirectoryInfo directory in directories)
			{
				Account account = new Account(directory);
				accounts.Add(account);
			}
			return accounts;
		}
		return null;
	}

	/// <summary>Gets all account names.</summary>
	/// <returns>A string array with all account names.</returns>
	public static string[] Names()
	{
		// Same rules as List, but returns only the folder names, in the order GetDirectories gives
		// them.
		DirectoryInfo dirInfo = new DirectoryInfo(Prefs.GetPath());
		if (!dirInfo.Exists) return null;
		DirectoryInfo[] directories = dirInfo.GetDirectories();
		if (directories.Length > 0)
		{
			string[] accounts = new string[directories.Length];
			for (int i = 0; i<directories.Length; i++) accounts[i] = directories[i].Name;
			return accounts;
		}
		return null;
	}

	/// <summary>Gets the account name.</summary>
	public string Name
	{
		get { return dirInfo.Name; }
	}

	/// <summary>Gets the list of characters.</summary>
	public List<Character> Characters
	{
		get
		{
			if (characters == null) RefreshCharacters();
			return characters;
		}
	}

	/// <summary>Refreshes the character list.</summary>
	public void RefreshCharacters()
	{
		characters = new List<Character>();
		// Only subfolders whose names start with "Char" count as characters; the Character
		// constructor expects a number after those four letters.
		DirectoryInfo[] directories = dirInfo.GetDirectories("Char*");
		foreach (DirectoryInfo directory in directories)
		{
			Character character = new Character(directory);
			characters.Add(character);
		}
	}

	/// <summary>Returns the name of the account.</summary>
	/// <returns>The name of the account, else the base implementation.</returns>
	public override string ToString()
	{
		if (string.IsNullOrEmpty(Name)) return base.ToString();
		return Name;
	}

	/// <summary>An hash function for this object.</summary>
	/// <returns>An has code.</returns>
	public override int GetHashCode()
	{
		// Hash, equality and ordering go by folder name only.
		return Name.GetHashCode();
	}

	/// <summary>Tests whether two objects are equal.</summary>
	/// <param name="other">The other object.</param>
	/// <returns>True if equal, else false.</returns>
	public bool Equals(Account other)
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
		Account account = obj as Account;
		return (account != null) && Equals(account);
	}

	/// <summary>Tests whether two objects are equal.</summary>
	/// <param name="act1">The first object.</param>
	/// <param name="act2">The second object.</param>
	/// <returns>True if equal, else false.</returns>
	public static bool operator == (Account act1, Account act2)
	{
		// Reference checks first keep the null cases away from Equals.
		if (ReferenceEquals(act1, act2)) return true;
		if (ReferenceEquals(act1, null)) return false;
		if (ReferenceEquals(act2, null)) return false;
		return act1.Equals(act2);
	}

	/// <summary>Tests whether two objects are not equal.</summary>
	/// <param name="act1">The first object.</param>
	/// <param name="act2">The second object.</param>
	/// <returns>True if not equal, else false.</returns>
	public static bool operator != (Account act1, Account act2)
	{
		if (ReferenceEquals(act1, act2)) return false;
		if (ReferenceEquals(act1, null)) return true;
		if (ReferenceEquals(act2, null)) return true;
		return !act1.Equals(act2);
	}

	/// <summary>Compares two objects.</summary>
	/// <param name="other">The other object.</param>
	/// <returns>The compare result.</returns>
	public int CompareTo(Account other)
	{
		return Name.CompareTo(other.Name);
	}	
}
}
