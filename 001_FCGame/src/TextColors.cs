using System.ComponentModel;
using System.IO;
using System.Xml;
using Zenvodor.FC;

namespace FCGame
{
    /// <summary>
    /// The editable list of colours in one colours file, one <see cref="TextColor"/> per HTMLColor
    /// element.
    /// </summary>
    public class TextColors : BindingList<TextColor>
    {
        private XmlDocument mDocument;

        /// <summary>
        /// The file whose content is loaded where the colours file does not exist yet.
        /// </summary>
        public string DefaultFileName { get; set; }

        public TextColor this[string name]
        {
            get
            {
                foreach (TextColor color in this)
                {
                    if (color.Name == name)
                    {
                        return color;
                    }
                }
                return null;
            }
        }

        public void Load(XmlFile file)
        {
            // The file is read again, as it is now on disk. Where it does not exist yet only the
            // content comes from the default; the file name stays, so a save writes the file itself.
            string fileName = file.FileName;
            file.Load(file.Exists ? fileName : DefaultFileName);
            file.FileName = fileName;
            mDocument = file;

            RaiseListChangedEvents = false;
            Clear();
            foreach (XmlElement element in file.GetElementsByTagName("HTMLColor"))
            {
                Add(new TextColor(element));
            }
            RaiseListChangedEvents = true;
            ResetBindings();
        }

        public void Save(string fileName)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName)));
            mDocument.Save(fileName);
        }
    }
}
