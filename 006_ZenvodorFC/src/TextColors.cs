/*
 * Loads named colors from the HTMLColor elements of an XML file into one static map, which is
 * rebuilt from empty on every Load. ColorFromXml parses each color attribute. When that yields
 * nothing, the value is looked up as the name of a color loaded earlier in the same pass. This
 * lets an entry reuse a color defined above it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Zenvodor.FC
{
    public static class TextColors
    {
        private static Dictionary<string, Color> map = new Dictionary<string, Color>();
        public static Dictionary<string, Color> Map
        {
            get { return map; }
        }

        public static bool Load(XmlFile colorsFile)
        {
            // Clearing first means a failed load leaves the map empty rather than holding the
            // previous colors.
            map.Clear();

            if (colorsFile == null || !colorsFile.Exists) return false;
            XmlNodeList nodes = colorsFile.GetElementsByTagName("HTMLColor");

            if (nodes == null || nodes.Count <= 0) return false;

            foreach (XmlNode node in nodes)
            {
                // Both attributes are dereferenced without checks, so each HTMLColor element must
                // carry name and color.
                XmlNode name = node.Attributes.GetNamedItem("name");
                XmlNode color = node.Attributes.GetNamedItem("color");

                Color col = ColorFromXml(color.Value);

                // Assign color from overwritten colors if we haven't got anything.
                if (col.IsEmpty && map.ContainsKey(color.Value))
                {
                    col = map[color.Value];
                }

                // The first definition of a name wins, and values that neither parse nor match an
                // earlier name are dropped.
                if (col != Color.Empty && !map.ContainsKey(name.Value))
                {
                    map.Add(name.Value, col);
                }
            }

            return true;
        }

        // FC uses standard web markup syntax: 
        // - 0xRRGGBB
        // - 0xAARRGGBB (alpha is ignored)
        // - #RRGGBB
        private static Color ColorFromXml(string color)
        {
            if (color.StartsWith("0x"))
            {
                int r, g, b;
                string colString = color.Substring(2);

                // With alpha, "FF112233" gives extra = 2, so r, g and b read "11", "22" and "33"
                // and the leading pair is skipped.
                if (colString.Length > 6)
                {
                    int extra = colString.Length - 6;
                    r = Convert.ToByte(colString.Substring(extra, 2), 16);
                    g = Convert.ToByte(colString.Substring(2 + extra, 2), 16);
                    b = Convert.ToByte(colString.Substring(4 + extra, 2), 16);
                }
                else
                {
                    r = Convert.ToByte(colString.Substring(0, 2), 16);
                    g = Convert.ToByte(colString.Substring(2, 2), 16);
                    b = Convert.ToByte(colString.Substring(4, 2), 16);
                }
                // FromArgb with three values makes the color fully opaque.
                return Color.FromArgb(r, g, b);
            }
            else if (color.StartsWith("#"))
            {
                int r, g, b;
                string colString = color.Substring(1);
                r = Convert.ToByte(colString.Substring(0, 2), 16);
                g = Convert.ToByte(colString.Substring(2, 2), 16);
                b = Convert.ToByte(colString.Substring(4, 2), 16);

                return Color.FromArgb(r, g, b);
            }
            return Color.Empty;
        }
    }
}
