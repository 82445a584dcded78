using System.Collections.Generic;

namespace FCGame
{
    /// <summary>
    /// The categories of colour groups a game mode shows, one tab each.
    /// </summary>
    public interface IColorCategories
    {
        List<Category> Items { get; }
    }

    public class Category
    {
        private string mName;
        private List<ColorGroup> mItems = new List<ColorGroup>();

        public Category(string name)
        {
            mName = name;
        }

        public string Name
        {
            get { return mName; }
        }

        public List<ColorGroup> Items
        {
            get { return mItems; }
        }
    }

    /// <summary>
    /// A labelled group of colour names that are set together.
    /// </summary>
    public class ColorGroup
    {
        private string mLabel;
        private string mDescription;
        private string[] mNames;

        public ColorGroup(string label, string[] names)
            : this(label, null, names)
        {
        }

        public ColorGroup(string label, string description, string[] names)
        {
            mLabel = label;
            mDescription = description;
            mNames = names;
        }

        public string Label
        {
            get { return mLabel; }
        }

        public string Description
        {
            get { return mDescription; }
        }

        public string[] Names
        {
            get { return mNames; }
        }
    }

    /// <summary>
    /// A colour group of combat (font) colours.
    /// </summary>
    public class FontColorGroup : ColorGroup
    {
        public FontColorGroup(string label, string[] names)
            : base(label, names)
        {
        }
    }
}
