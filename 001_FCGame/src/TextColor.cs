/*
 * Presents an XML element's "name" and "color" attributes as a color value that raises change
 * events. Attribute nodes are looked up only when first needed and then kept. The Color getter
 * parses the attribute text through ColorFromXml and remembers which text form was used. The
 * setter writes back through ColorToXml in that remembered form, then raises PropertyChanged.
 * Equality, the operators and hashing compare Name alone, so instances with the same name but
 * different colors are equal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using Zenvodor.Utilities;

namespace FCGame
{
    public class TextColor : INotifyPropertyChanged, IEquatable<TextColor>
    {
        /// <summary>
        /// Records how the color text was written so write-back can reproduce it: Hex3 is six hex
        /// digits after "0x" or "#", Hex4 is longer text after "0x", and String is any other text.
        /// </summary>
        private enum ColorType { String = 0, Hex3, Hex4 }

        protected XmlElement mElement;
        private XmlNode mNameNode;
        private XmlNode mColorNode;
        private ColorType mType;
        /// <summary>
        /// Color.Empty means not yet parsed.
        /// </summary>
        private Color mColor = Color.Empty;

        public TextColor(XmlElement element)
        {
            mElement = element;
        }

        public string Name
        {
            get
            {
                if (mNameNode == null)
                {
                    mNameNode = GetXmlAttribute("name");
                }
                return mNameNode.Value;
            }
        }

        public Color Color
        {
            get
            {
                // A plain-text color leaves mColor as Empty, so such a color is parsed again on
                // every read.
                if (mColor == Color.Empty)
                {
                    ColorFromXml(ColorName);
                }
                return mColor;
            }

            set
            {
                // Skipping equal values avoids rewriting the attribute and raising an event that
                // reports no change.
                if (mColor != value)
                {
                    mColor = value;

                    // store in xml
                    if (mColorNode == null)
                    {
                        // The node must be fetched here because ColorToXml writes through
                        // mColorNode.
                        mColorNode = GetXmlAttribute("color");
                    }
                    ColorToXml();

                    OnPropertyChanged(new PropertyChangedEventArgs("Color"));
                }
            }
        }

        public string ColorName
        {
            get
            {
                if (mColorNode == null)
                {
                    mColorNode = GetXmlAttribute("color");
                }
                return mColorNode.Value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        public void ColorFromXml(string color)
        {
            if (color.StartsWith("0x"))
            {
                string digits = color.Substring(2);
                int r, g, b;
                // Only the last six digits are read. For example, "0x00FF8040" gives digits
                // "00FF8040", offset 2, r = FF = 255, g = 80 = 128 and b = 40 = 64.
                if (digits.Length > 6)
                {
                    // name has prefix 00
                    mType = ColorType.Hex4;
                    int offset = digits.Length - 6;
                    r = Convert.ToByte(digits.Substring(offset, 2), 16);
                    g = Convert.ToByte(digits.Substring(2 + offset, 2), 16);
                    b = Convert.ToByte(digits.Substring(4 + offset, 2), 16);
                }
                else
                {
                    mType = ColorType.Hex3;
                    r = Convert.ToByte(digits.Substring(0, 2), 16);
                    g = Convert.ToByte(digits.Substring(2, 2), 16);
                    b = Convert.ToByte(digits.Substring(4, 2), 16);
                }
                mColor = Color.FromArgb(r, g, b);
            }
            else if (color.StartsWith("#"))
            {
                // A "#" value is typed Hex3, so a later set writes it back in "0x" form.
                mType = ColorType.Hex3;
                string digits = color.Substring(1);
                int r = Convert.ToByte(digits.Substring(0, 2), 16);
                int g = Convert.ToByte(digits.Substring(2, 2), 16);
                int b = Convert.ToByte(digits.Substring(4, 2), 16);
                mColor = Color.FromArgb(r, g, b);
            }
            else
            {
                // Text that is not hex gives no color, so Color returns Color.Empty.
                mType = ColorType.String;
                mColor = Color.Empty;
            }
        }

        public void ColorToXml()
        {
            // A plain-text color is switched to Hex4 here, so from then on the value that is
            // stored is "0x00" plus six digits.
            if (mType == ColorType.String)
            {
                if (mColor.IsNamedColor)
                {
                    mColorNode.Value = mColor.Name.ToLowerInvariant();
                }
                mType = ColorType.Hex4;
            }

            // convert back to hex
            string hex = BitConverter.ToString(new byte[] { mColor.R, mColor.G, mColor.B }).Replace("-", "");
            // For example, R = 255, G = 128 and B = 64 make hex "FF8040". Hex3 stores "0xFF8040"
            // and other types store "0x00FF8040".
            if (mType == ColorType.Hex3)
            {
                mColorNode.Value = "0x" + hex;
            }
            else
            {
                mColorNode.Value = "0x00" + hex;
            }
        }

        protected XmlNode GetXmlAttribute(string name)
        {
            return mElement.Attributes.GetNamedItem(name);
        }

        #region IEquatable<TextColor> Members

        public override int GetHashCode()
        {
            // The hash uses Name because Equals compares only Name, so equal instances hash alike.
            return HashCode.Start.Hash(Name);
        }

        public bool Equals(TextColor other)
        {
            if (other == null)
                return false;
            if (!object.Equals(Name, other.Name))
                return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TextColor);
        }

        /// <summary>
        /// The reference checks handle null operands before Equals is called on the left operand.
        /// </summary>
        public static bool operator ==(TextColor color1, TextColor color2)
        {
            if (ReferenceEquals(color1, color2))
                return true;
            if (ReferenceEquals(color1, null))
                return false;
            if (ReferenceEquals(color2, null))
                return false;
            return color1.Equals(color2);
        }

        /// <summary>
        /// This mirrors operator == case by case, so the result is always its negation.
        /// </summary>
        public static bool operator !=(TextColor color1, TextColor color2)
        {
            if (ReferenceEquals(color1, color2))
                return false;
            if (ReferenceEquals(color1, null))
                return true;
            if (ReferenceEquals(color2, null))
                return true;
            return !color1.Equals(color2);
        }

        #endregion
    }
}
