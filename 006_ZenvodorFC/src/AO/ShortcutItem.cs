/*
 * Parses one shortcut entry into bar, slot, type and id numbers, and orders entries by bar then
 * slot, so a sorted list runs through the bars slot by slot.
 */
using System;

namespace Zenvodor.FC.AO
{
    public class ShortcutItem : IComparable<ShortcutItem>
    {
        private int bar;
        private int slot;
        private int type;
        private int id;

        public ShortcutItem()
        {
        }

        /// <summary>
        /// Drops the first nine characters and the last one of idStr, and the first seven and the
        /// last one of posStr, then splits each remainder on commas. There are no checks, so short
        /// or non-numeric input throws from Substring or Convert.
        /// </summary>
        public ShortcutItem(string idStr, string posStr)
        {
            // ShortcutItem_id=("57008,87")
            string id = idStr.Substring(9, idStr.Length - 10);
            // ShortcutItem_pos=("0,7") # bar, pos
            string[] ids, poss;
            ids = id.Split(',');
            string pos = posStr.Substring(7, posStr.Length - 8);
            poss = pos.Split(',');

            this.bar = Convert.ToInt32(poss[0]);
            this.slot = Convert.ToInt32(poss[1]);

            // With the id remainder "57008,87", type becomes 57008 (Action) and id becomes 87.
            this.type = Convert.ToInt32(ids[0]);
            this.id = Convert.ToInt32(ids[1]);
        }

        public int Bar
        {
            get { return bar; }
            set { bar = value; }
        }

        public int Slot
        {
            get { return slot; }
            set { slot = value; }
        }

        public ShortcutItemType Type
        {
            // The cast does not check the value, so a number outside the listed members comes back
            // unnamed.
            get { return (ShortcutItemType)type; }
            set { type = (int)value; }
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        // Sorting: By bar then by slot.
        public int CompareTo(ShortcutItem other)
        {
            int result = this.Bar.CompareTo(other.Bar);
            if (result == 0) return this.Slot.CompareTo(other.Slot);
            return result;
        }
    }
}
