namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents a text macro.
	/// </summary>
	public class TextMacro
	{
		private int id;
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
		
		private string name;
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		private string command;
		/// <summary>
		/// Gets or sets the command.
		/// </summary>
		public string Command
		{
			get { return command; }
			set { command = value; }
		}

		public override string ToString()
		{
			// For example id 3, name "hi", command "/s hello" gives "[ID::3] hi: /s hello".
			return string.Format("[ID::{0}] {1}: {2}", id, name, command);
		}
	}
}
