using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;

namespace Zenvodor.AO.Xml
{
    /// <summary>
    /// Represents a <see cref="T:Archive"/> or a <see cref="T:Array"/>.
    /// </summary>
    public class ArchiveElement : IAOElement
    {
        private string type;
        private string name;
        private string code;
        private List<IAOElement> items = new List<IAOElement>();

        /// <summary>
        /// Initializes a new instance of <see cref="Zenvodor.AO.Xml.ArchiveElement"/> class.
        /// </summary>
        public ArchiveElement()
        {
            this.type = "Archive";
            this.name = string.Empty;
            this.code = "0";
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Zenvodor.AO.Xml.ArchiveElement"/> class.
        /// </summary>
        /// <param name="name">The name of the element.</param>
        /// <param name="code">The code of the element.</param>
        public ArchiveElement(string name, string code)
        {
            this.type = "Archive";
            this.name = name;
            this.code = code;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Zenvodor.AO.Xml.ArchiveElement"/> class.
        /// </summary>
        /// <param name="type">The type of the element.</param>
        /// <param name="name">The name of the element.</param>
        /// <param name="code">The code of the element.</param>
        public ArchiveElement(string type, string name, string code)
        {
            this.type = type;
            this.name = name;
            this.code = code;
        }
 
        /// <summary>
        /// Gets or sets the type of the element.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the name of the element.
        /// </summary>
        /// <value>The name of the element.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the value of the attribute with the name.
        /// </summary>
        /// <value>The value of the element.</value>
        public string Value
        {
            get { return code; }
            set { code = value; }
        } 

        /// <summary>
        /// Gets a value indicating whether this element has any children.
        /// </summary>
        /// <value>
        /// true if this instance has children; otherwise, false.
        /// </value>
        public bool HasChildren
        {
            get { return items.Count > 0; }
        }

        /// <summary>
        /// Gets a list of the child elements.
        /// </summary>
        /// <value>The child elements.</value>
        public List<IAOElement> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Reads the element from the xml reader.
        /// </summary>
        /// <param name="reader">The XmlReader to read from.</param>
		public void ReadXml(XmlReader reader)
		{
			// The reader must be positioned on this element's start tag, and type is taken from
			// its tag name.
			type = reader.Name;

           if (reader.HasAttributes)
            {
                // GetAttribute returns null for a missing attribute, so name or code can become
                // null here.
                name = reader.GetAttribute("name");
                code = reader.GetAttribute("code");
            }
            // Read the children.
            items.Clear();
            // An empty element has no end tag, so reading further would consume the parent's
            // following nodes.
            if (reader.IsEmptyElement)
                return;

			// The loop stops at this element's own end tag, because each child consumes its own
			// end tag through the recursive ReadXml.
			while (reader.Read())
			{
                if (reader.IsStartElement())
                {
                    // Only Archive and Array nest further; any other tag becomes an ArchiveItem.
                    IAOElement element = CreateElement(reader.Name);
                    element.ReadXml(reader);
                    items.Add(element);
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    return;
                }
			}
		}

        /// <summary>
        /// Writes the element to the xml writer.
        /// </summary>
        /// <param name="writer">The XmlWriter to write to.</param>
		public void WriteXml(XmlWriter writer)
		{
            // Write the element.
            writer.WriteStartElement(type);
            // name is always written. code is written only when it is non-empty, so the default
            // "0" is kept on output.
            writer.WriteAttributeString("name", name);
            if(!string.IsNullOrEmpty(code))
                writer.WriteAttributeString("code", code);

            // Write the child elements.
            foreach (IAOElement element in items)
                element.WriteXml(writer);

            // Close the child.
            writer.WriteEndElement();
		}

        /// <summary>
		/// Gets the element with the specified name.
		/// </summary>
		/// <param name="name">The name of the element.</param>
		/// <returns>The element with the specified name.</returns>
		public IAOElement GetElement(string name)
		{
			// The element checks itself first, then its children depth-first, so the first match
			// in document order is returned.
			if (this.name == name)
				return this;

			// Search through the childs.
			foreach (IAOElement child in this.items)
			{
				IAOElement element = child.GetElement(name);
				if (element != null)
					return element;
			}
			// Nothing to return.
			return null;
		}

        /// <summary>
        /// Returns information about this element.
        /// </summary>
        public override string ToString()
        {
            // Examples: "[Archive] dock" when there is no code, and "[Archive] dock (Code=0)" when
            // there is one.
            if (string.IsNullOrEmpty(code))
                return string.Format("[{0}] {1}", type, name);
            else
                return string.Format("[{0}] {1} (Code={2})", type, name, code);
  
        }

        /// <summary>
        /// Creates a new element and returns its reference.
        /// </summary>
        /// <param name="name">The name of the element.</param>
        public static IAOElement CreateElement(string name)
        {
            // The tag name, not an attribute, decides whether the node can hold children.
            switch (name)
            {
                case "Archive":
                case "Array":
                    return new ArchiveElement();
                default:
                    return new ArchiveItem();
            }
        }
    }  // ArchiveElement
}  // Zenvodor.AO.Xml
