/*
 * Reads font definitions from an XML file into two static collections that are shared by all
 * callers and grow across Load calls: resource file names, and a map of Font settings keyed by
 * name. Load(string) wraps the path in an XmlFile and hands it to Load(XmlFile). That overload
 * walks the root element's direct children and keeps the first entry for any repeated name. It
 * turns each Font element's attributes into a Font object whose unset fields keep the defaults
 * from its constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Zenvodor.FC
{
    public class Fonts
    {
        /// <summary>
        /// Nothing here clears these collections, so entries from earlier loads stay.
        /// </summary>
        private static List<string> files = new List<string>();
        private static Dictionary<string, Font> map = new Dictionary<string, Font>();

        public static List<string> Files
        {
            get { return files; }
        }

        public static Dictionary<string, Font> Map
        {
            get { return map; }
        }

        public static bool Load(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            return Load(new XmlFile(fileName));
        }

        public static bool Load(XmlFile fontsFile)
        {
            if (fontsFile == null)
            {
                throw new ArgumentNullException("fontsFile");
            }

            // A file with no root element yields false and leaves both collections as they were.
            if (fontsFile.DocumentElement == null || fontsFile.DocumentElement.ChildNodes == null)
            {
                return false;
            }

            foreach (XmlNode node in fontsFile.DocumentElement.ChildNodes)
            {
                // Element names are matched case-sensitively; any other element is skipped.
                switch (node.Name)
                {
                    case "FontMemResource":
                        {
                            XmlAttribute att = node.Attributes["name"];
                            // Repeated names are ignored, so the list holds each resource once, in
                            // first-seen order.
                            if (att != null && !files.Contains(att.Value)) files.Add(att.Value);
                            break;
                        }
                    case "Font":
                        {
                            XmlAttribute att = node.Attributes["name"];
                            // A Font without a name attribute is skipped, and a name already in
                            // the map keeps its first definition.
                            if (att != null && !map.ContainsKey(att.Value))
                            {
                                Font font = new Font();
                                font.Name = att.Value;
                                foreach (XmlAttribute attribute in node.Attributes)
                                {
                                    // Attribute names are lowercased, so "Size" and "size" both
                                    // match; the name attribute matches no case because it was
                                    // read above.
                                    switch (attribute.Name.ToLower())
                                    {
                                        case "face":
                                            font.Face = attribute.Value;
                                            break;
                                        // The Scaled prefix test is case-sensitive, so
                                        // "scaled(12)" goes to the plain branch, where
                                        // Convert.ToInt32 throws on it.
                                        case "size":
                                            // A value like "Scaled( 12 )" marks the font scaled; start
                                            // and end bracket the text between the parentheses, and
                                            // Trim drops the spaces.
                                            if (attribute.Value.StartsWith("Scaled", false, CultureInfo.InvariantCulture))
                                            {
                                                font.Scaled = true;
                                                // For "Scaled(12)": start = 7, end = 9, so Substring(7, 2)
                                                // takes "12".
                                                int start = attribute.Value.IndexOf('(') + 1;
                                                int end = attribute.Value.IndexOf(')');
                                                string s = attribute.Value.Substring(start, end - start).Trim();
                                                // Unlike weight and antialiasing, a size that does
                                                // not parse as a number throws out of Load, and
                                                // fonts already added from this file stay in the
                                                // map.
                                                font.Size = Convert.ToInt32(s);
                                            }
                                            else font.Size = Convert.ToInt32(attribute.Value);
                                            break;
                                        case "weight":
                                            // Enum.Parse ignores case here; an unknown name is
                                            // swallowed and the weight stays Normal.
                                            try { font.Weight = (FontWeight)Enum.Parse(typeof(FontWeight), attribute.Value, true); }
                                            catch { }
                                            break;
                                        case "italic":
                                            // Only "yes", in any case, turns italic on; any other
                                            // value, such as "true", turns it off.
                                            if (attribute.Value.ToLower() == "yes") font.Italic = true;
                                            else font.Italic = false;
                                            break;
                                        case "antialiasing":
                                            // As with weight, a bad value leaves the default Auto.
                                            try { font.AntiAliasing = (FontAntiAliasing)Enum.Parse(typeof(FontAntiAliasing), attribute.Value, true); }
                                            catch { }
                                            break;
                                    }
                                }
                                // The font is added only after all its attributes have been read.
                                map.Add(font.Name, font);
                            }
                            break;
                        }
                }
            }
            // True means the root was present, even if no element was recognised.
            return true;
        }
    }

    /// <summary>
    /// Parsed by member name, ignoring case, from a font's antialiasing attribute.
    /// </summary>
    public enum FontAntiAliasing
    {
        None,
        Medium,
        High,
        Full,
        Auto
    }

    /// <summary>
    /// Declared from Thin to Heavy, so comparing the enum values follows that order.
    /// </summary>
    public enum FontWeight
    {
        Thin,
        ExtraLight,
        Light,
        Normal,
        Medium,
        SemiBold,
        Bold,
        ExtraBold,
        Heavy
    }

    public class Font
    {
        private string name;
        private string face;
        private int size;
        private bool scaled;
        private FontWeight weight;
        private bool italic;
        private FontAntiAliasing antiAliasing;

        /// <summary>
        /// These are the values Load leaves in place when an attribute is absent or fails to parse.
        /// </summary>
        public Font()
        {
            name = string.Empty;
            face = string.Empty;
            size = 0;
            scaled = false;
            weight = FontWeight.Normal;
            italic = false;
            antiAliasing = FontAntiAliasing.Auto;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Face
        {
            get { return face; }
            set { face = value; }
        }

        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        public bool Scaled
        {
            get { return scaled; }
            set { scaled = value; }
        }

        public FontWeight Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public bool Italic
        {
            get { return italic; }
            set { italic = value; }
        }

        public FontAntiAliasing AntiAliasing
        {
            get { return antiAliasing; }
            set { antiAliasing = value; }
        }
    }
}
