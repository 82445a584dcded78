/*
 * Loads an XML file into a tree of IAOElement objects and writes it back. Read skips whitespace
 * and comments, builds an element object for each top-level element through CreateElement, and
 * keeps the first one as Root. Write serialises Root with four-space indents and no XML
 * declaration, either to the given name or to the file last read or assigned. StripQuotes and
 * AddQuotes handle values that are stored inside quotes.
 */
using MD = Zenvodor.AO;
using System;
using System.IO;
using System.Xml;
using Zenvodor.Utilities;

namespace Zenvodor.AO.Xml
{
	/// <summary>
	/// Description of XmlFile.
	/// </summary>
	public class XmlFile
	{
		private IAOElement root;
		private FileInfo fileInfo;
		
		public XmlFile()
		{

		}
		
		public IAOElement Root {
			get { return root; }
		}
		
		public FileInfo FileInfo {
			get { return fileInfo; }
			set { fileInfo = value; }
		}
		
		public bool Read(string fileName)
		{
			if(!File.Exists (fileName))
				return false;

			fileInfo = new FileInfo(fileName);
			// Cleared before parsing, so a failed read leaves Root null rather than keeping the
			// old tree; FileInfo is set even then.
			root = null;
			
			XmlReader reader = null;
			try {
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.IgnoreWhitespace = true;
				settings.IgnoreComments = true;
				reader = XmlReader.Create(fileInfo.FullName, settings);

				while(reader.Read())
				{
					if(reader.IsStartElement()) {
						IAOElement root = CreateElement(reader.Name);
						root.ReadXml(reader);

						// Only the first top-level element becomes Root; any others are parsed but
						// only logged.
						if(this.root == null)
							this.root = root;
						else
							Log.Error("Multiple Root Elements: {0} (Root is {1})", root, this.root);
					}
				}
			} catch (XmlException) {
				// Malformed XML makes Read return false.
				return false;
			} finally {
				if(reader != null)
					reader.Close();
			}

			return true;
		}
		
		public bool Write(string fileName = null)
		{			
			// With no name given, the path from the last Read or from the FileInfo setter is used.
			if(string.IsNullOrEmpty(fileName) && fileInfo != null)
				fileName = fileInfo.FullName;

			if(string.IsNullOrEmpty(fileName)) {
				Log.Error("[XmlFile.Write] No filename specified!");
				return false;
			}

			// Nothing was read, so the file is left as it is.
			if(root == null) {
				Log.Error("[XmlFile.Write] No root to write!");
				return false;
			}
			
			XmlWriter writer = null;
			try {
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				settings.IndentChars = "    ";
				settings.OmitXmlDeclaration = true;
				writer = XmlWriter.Create(fileName, settings);
				
				root.WriteXml(writer);
			} catch (XmlException) {
			} finally {
				if(writer != null)
					writer.Close();
			}

			return true;
		}
		
		public static string StripQuotes(string text) {
			if (string.IsNullOrEmpty(text))
				return string.Empty;
			
			// Trims any run of double or single quotes from both ends, so 'abc" gives abc; null or
			// empty input gives an empty string.
			return text.Trim(new char[] { '"', '\'' });
		}
		
		public static string AddQuotes(string text) {
			// Strips quotes before wrapping the text in double quotes, so "abc" and abc both give
			// "abc" and a value is never quoted twice.
			return new string('"', 1) + StripQuotes(text) + '"';
		}
		
		public static IAOElement CreateElement (string name)
		{
			IAOElement element = null;
			
			// Tag names match exactly, case included; any other tag becomes an UnknownElement.
			switch (name) {
				
				case "Root":
					element = new RootElement();
					break;
					
				case "Archive":
					element = new ArchiveElement();
					break;
					
				case "Value":
					element = new ValueElement();
					break;
						
				case "TextLine":
					element = new TextLineElement();
					break;
						
				case "HTMLColor":
					element = new HtmlColorElement();
					break;
						
				default:
					element = new UnknownElement();
					break;
			}
			
			return element;
		}
	}
}
