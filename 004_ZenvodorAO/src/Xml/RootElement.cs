/*
 * Holds the children of a Root element as IAOElement objects made by XmlFile.CreateElement. It
 * reads them in document order and writes them back inside a new Root tag. Name is fixed as
 * "Root", setting it throws, and Value can be neither read nor set.
 */
using System;
using System.Collections.Generic;
using System.Xml;
	
namespace Zenvodor.AO.Xml
{
	/// <summary>
	/// Root element of dock areas.
	/// </summary>
	public class RootElement : IAOElement
	{
		private List<IAOElement> items = new List<IAOElement>();
		
		public RootElement()
		{
		}
		
		public List<IAOElement> Items
		{
			get { return items; }
		}
		
		#region IAOElement implementation
		
		public string Name
		{
			get { return "Root"; }
			set { throw new NotSupportedException(); }
		}
		
		public string Value
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}
		
		public bool HasChildren
		{
			get { return items.Count > 0; }
		}

		#endregion

		#region IAOElement methods
		
		public void ReadXml(XmlReader reader)
		{
			// An empty <Root/> has no end tag, so returning here stops the loop from reading past
			// it.
			if(reader.IsEmptyElement)
				return;
			
			// Each start tag becomes a child that reads its own content. The method returns at the
			// first end tag the loop meets, which for self-closing children is Root's own.
			while(reader.Read()) {
				if(reader.IsStartElement()) {
					IAOElement child = XmlFile.CreateElement(reader.Name);
					child.ReadXml(reader);
					items.Add(child);
					
				} else if(reader.NodeType == XmlNodeType.EndElement) {
					
					return;
					
				}
			}
		}
		
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("Root");
			
			foreach (IAOElement child in items) {
				child.WriteXml(writer);
			}
			
            writer.WriteEndElement();
		}
		
		/// <summary>
		/// Searches depth-first in child order and returns the first match, so with duplicate names
		/// the earliest one wins.
		/// </summary>
		public IAOElement GetElement(string name)
		{
			foreach (IAOElement child in items) {
				IAOElement element = child.GetElement(name);
				if(element != null)
					return element;
			}
			
			return null;
		}
		
		#endregion

        #region System.Object overrides
        
        public override string ToString()
        {
            return "[Root]";
        }
        
        #endregion
	}
}
