using System;
using System.Xml;

namespace Zenvodor.AO.Xml
{
	/// <summary>
	/// Summary description for UnknownElement
	/// </summary>
	public class UnknownElement : IAOElement
	{
		private string name;
		private string value;
		
		public UnknownElement()
		{
			name = string.Empty;
			value = string.Empty;
		}
		
		public UnknownElement(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
		
		#region Properties
		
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
			// Without attributes the name falls back to "Unknown", so lookups by name can still
			// match an element of unknown type.
			if(reader.HasAttributes)
				name = reader.GetAttribute("name");
        	else
        		name = "Unknown";
            // The whole element, its children included, is kept as raw markup so WriteXml can emit
            // it unchanged. It is read through a subtree reader, which leaves the reader on the
            // element's end as the callers' loops expect (ReadOuterXml alone moves past it).
            using (XmlReader subtree = reader.ReadSubtree())
            {
                subtree.Read();
                value = subtree.ReadOuterXml();
            }
        }
        
        public void WriteXml(XmlWriter writer)
		{
			// The stored markup is written raw, so a Value that is not well-formed XML goes
			// straight into the output.
			writer.WriteRaw(value);
		}
		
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
            return "[Unknown] " + value;
        }
        
        #endregion
	}
}
