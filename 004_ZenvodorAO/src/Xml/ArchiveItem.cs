/*
 * A leaf element that keeps its tag as Type plus optional name and value attributes, reading them
 * from XML and writing them back through the IAOElement members. Container parsing matches these
 * items by Name and reads their Value.
 */
using System;
using System.Xml;

namespace Zenvodor.AO.Xml
{
	/// <summary>
	/// Summary description for ArchiveItem
	/// </summary>
	public class ArchiveItem : IAOElement
	{
		private string type;
		private string name;
		private string value;
		
		public ArchiveItem()
		{
			type = "Unknown";
			name = string.Empty;
			value = string.Empty;
		}
		
		public ArchiveItem(string type, string value)
		{
			this.type = type;
			this.name = string.Empty;
			this.value = value;
		}

		public ArchiveItem(string type, string name, string value)
		{
			this.type = type;
			this.name = name;
			this.value = value;
		}
		
		#region Properties

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
		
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

		#region Methods
        
        public void ReadXml(XmlReader reader)
        {
            // The type is taken from the tag before the attribute check, so an element with no
            // attributes keeps its tag but whatever name and value the object already had.
            type = reader.Name;
			if(!reader.HasAttributes)
				return;

			// A missing attribute gives null.
			name = reader.GetAttribute("name");
            value = reader.GetAttribute("value");
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(type);
			// The name attribute is written only when set, but value always is; for example type
			// "Int", name "x" and value "5" give <Int name="x" value="5" />.
			if(!string.IsNullOrEmpty(name))
				writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("value", value);
            writer.WriteEndElement();
        }
        
		/// <summary>
		/// A leaf matches only itself, by exact name.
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
			// For example "[Int] x=5" with a name, or "[Int] 5" without one.
			if(string.IsNullOrEmpty(name))
				return string.Format("[{0}] {1}", type, value);
			
			return string.Format("[{0}] {1}={2}", type, name, value);
		}

		#endregion
	}
}
