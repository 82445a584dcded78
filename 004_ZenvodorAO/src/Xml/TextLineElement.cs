/*
 * Represents a TextLine element whose text attribute is both its Value and its Text, which share
 * one field. Each instance gets a generated name from a counter shared by all instances.
 */
using System;
using System.Xml;

namespace Zenvodor.AO.Xml
{
	/// <summary>
	/// Description of TextLineElement.
	/// </summary>
	public class TextLineElement : IAOElement
	{
		/// <summary>
		/// Shared by every instance and never reset, so names run Line1, Line2 and so on across all
		/// files read in the process; the name is never read from or written to XML.
		/// </summary>
		private static int lineIndex;
		
		private string name;
		private string text;
		
		public TextLineElement()
		{
			this.text = string.Empty;
			name = string.Format("Line{0}", ++lineIndex);
		}
		
		public TextLineElement(string text)
		{
			this.text = text;
			name = string.Format("Line{0}", ++lineIndex);
		}
		
		#region IAOElement properties
		
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
        
        public string Value
        {
            get { return text; }
            set { text = value; }
        }
		
		public bool HasChildren
		{
			get { return false; }
		}
		
		#endregion
		
		#region Properties
		
		public string Text
		{
			get { return text; }
			set { text = value; }
		}
		
		#endregion
		
		#region IAOElement methods
		
		public void ReadXml(XmlReader reader)
		{
			// Without attributes the text stays empty; if attributes are present but there is no
			// text attribute, it becomes null.
			if(reader.HasAttributes)
            	text = reader.GetAttribute("text");
		}
		
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("TextLine");
            writer.WriteAttributeString("text", text);
            writer.WriteEndElement();
		}
		
		/// <summary>
		/// Matches only by the generated name, for example "Line4".
		/// </summary>
		public IAOElement GetElement(string name)
		{
			if(this.name == name)
				return this;
			
			return null;
		}
		#endregion
		
		#region System.Object overrides
		
		public override string ToString()
		{
			return string.Format("[TextLine] {0}", text);
		}

		#endregion
	}
}
