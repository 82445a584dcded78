using System.Xml;
using System.Xml.Schema;

namespace Zenvodor.AO.Xml
{
    /// <summary>
    /// Interface for all elements regardless of there type.
    /// </summary>
    public interface IAOElement
    {
        /// <summary>
        /// Gets or sets the name of the element.
        /// </summary>
        /// <value>The name of the element.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the value element.
        /// </summary>
        /// <value>The value of the element.</value>
        string Value { get; set; }

        /// <summary>
        /// Gets a value indicating whether this element has any children.
        /// </summary>
        /// <value>
        /// true if this instance has children; otherwise, false.
        /// </value>
        bool HasChildren { get; }

        /// <summary>
        /// Reads the element from the xml reader.
        /// </summary>
        /// <param name="reader">The XmlReader to read from.</param>
        void ReadXml(XmlReader reader);

        /// <summary>
        /// Writes the element to the xml writer.
        /// </summary>
        /// <param name="writer">The XmlWriter to write to.</param>
        void WriteXml(XmlWriter writer);

        /// <summary>
		/// Gets the element with the specified name.
		/// </summary>
		/// <param name="name">The name of the element.</param>
		/// <returns>The element with the specified name.</returns>
		IAOElement GetElement(string name);
    }  // IAOElement
}  // Zenvodor.AO.Xml
