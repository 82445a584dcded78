/*
 * Represents an HTMLColor element, mapping its name attribute to Name and its color attribute to
 * Value, and writing the same two attributes back.
 */
using System;
using System.Xml;

namespace Zenvodor.AO.Xml
{
	/// <summary>
	/// Description of HtmlColorElement.
	/// </summary>
	public class HtmlColorElement : IAOElement
	{
		private string name;
		private string value;
		
		public HtmlColorElement()
		{
		}
		
		#region IAOElement properties
		
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
        
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
		
		public bool HasChildren
		{
			get { return false; }
		}
		
		#endregion

		#region IAOElement methods
		
		public void ReadXml(XmlReader reader)
		{
			// Without attributes, both fields stay null.
			if(!reader.HasAttributes)
				return;

			name = reader.GetAttribute("name");
            value = reader.GetAttribute("color");
		}
		
		public void WriteXml(XmlWriter writer)
		{
			// The tag is always written as HTMLColor, which is the tag XmlFile.CreateElement maps
			// to this class.
			writer.WriteStartElement("HTMLColor");
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("color", value);
            writer.WriteEndElement();
		}
		
		/// <summary>
		/// Lets RootElement.GetElement find this color by its name attribute.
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
			return string.Format("[HtmlColor] {0}={1}", name, value);
		}

		#endregion
	}
}
