/*
 * Represents a Value element whose name and value attributes are read into, and written from, the
 * Name and Value properties.
 */
using System;
using System.Xml;

namespace Zenvodor.AO.Xml
{
	/// <summary>
	/// Describes a value element containing name and optional value attributes.
	/// </summary>
	public class ValueElement : IAOElement
	{
		private string name;
		private string value;
		
		public ValueElement()
		{
			name = string.Empty;
			value = string.Empty;
		}
		
		public ValueElement(string name, string value)
		{
			this.name = name;
			this.value = value;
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

		#region IAO methods
		
		public void ReadXml(XmlReader reader)
		{
			// Without attributes, name and value keep their previous contents; if only one
			// attribute is present, the other becomes null.
			if(!reader.HasAttributes)
				return;

			name = reader.GetAttribute("name");
            value = reader.GetAttribute("value");
		}
		
		public void WriteXml(XmlWriter writer)
		{
			// The tag is always written as Value, for example <Value name="Width" value="640" />.
			writer.WriteStartElement("Value");
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("value", value);
            writer.WriteEndElement();
		}
		
		/// <summary>
		/// Lets RootElement.GetElement find this setting by its name attribute.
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
			return string.Format("[Value] {0}={1}", name, value);
		}

		#endregion
	}
}
