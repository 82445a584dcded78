/*
 * Builds a fixed, in-memory table of color settings grouped into six named categories, which
 * GameMode exposes through IColorCategories. The constructor does all the work: it fills one
 * Category at a time with ColorGroup or FontColorGroup entries, then appends that category to the
 * list. Each entry pairs a label, and once an extra description, with one or more key strings.
 * Nothing here reads files or settings, so every instance holds the same content in the same
 * order.
 */
using System.Collections.Generic;

namespace FCGame.AoC
{
    public class ColorCategories : IColorCategories
    {
        /// <summary>
        /// Holds the categories in the order the constructor appends them: Chat, Chat (cont.),
        /// Combat (Self), Combat (Other), Healing, Misc. Items hands out this same list, so
        /// anything a caller does to it, such as GameMode.Cleanup clearing it, changes this
        /// instance.
        /// </summary>
        private List<Category> mItems = new List<Category>();

        public ColorCategories()
        {
            // One variable is reused for all six categories. Each block creates a new Category,
            // adds its groups, then appends it to mItems, so a group must be added between those
            // two steps to land in that category.
            Category cat;

            #region Chat

            cat = new Category("Chat");
            // Each chat group here passes two keys, a _name and a _text variant, so one entry
            // carries both keys; the pet groups further down pass only one.
            cat.Items.Add(new ColorGroup(
                "Guild chat",
                new string[] { "ctch_clan_name", "ctch_clan_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "Raid chat",
                new string[] { "ctch_raid_name", "ctch_raid_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "Team chat",
                new string[] { "ctch_team_name", "ctch_team_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "Private groups",
                new string[] { "ctch_pgroup_name", "ctch_pgroup_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "Private messages",
                new string[] { "ctch_tell_name", "ctch_tell_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "OOC",
                new string[] { "ctch_newbie_name", "ctch_newbie_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "News",
                new string[] { "ctch_news_name", "ctch_news_text" }
            ));
            // This is the only group in the file built with the extra description argument, placed
            // between the label and the key array.
            cat.Items.Add(new ColorGroup(
                "Misc.", "This is used various places, among others Org Leaders chat, and Social chat on TestLive",
                new string[] { "ctch_misc_name", "ctch_misc_text" }
            ));
            mItems.Add(cat);

            // Chat settings continue in a second category of seven groups, after the eight groups
            // of the first.
            cat = new Category("Chat (cont.)");
            cat.Items.Add(new ColorGroup(
                "Vicinity",
                new string[] { "ctch_vicinity_name", "ctch_vicinity_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "Whispers",
                new string[] { "ctch_whisper_name", "ctch_whisper_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "Shouts",
                new string[] { "ctch_shout_name", "ctch_shout_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "Emotes",
                new string[] { "ctch_emote_name", "ctch_emote_text" }
            ));
            cat.Items.Add(new ColorGroup(
                "Shopping channels",
                new string[] { "ctch_seekingteam_name", "ctch_seekingteam_text" }
            ));
            // The two pet groups are the only chat entries with a single key instead of a
            // name/text pair.
            cat.Items.Add(new ColorGroup(
                "Your pet",
                new string[] { "ctch_mypet" }
            ));
            cat.Items.Add(new ColorGroup(
                "Other pets",
                new string[] { "ctch_otherpet" }
            ));
            mItems.Add(cat);

            #endregion

            #region Combat (Self)

            // The combat categories use FontColorGroup instead of ColorGroup, and each group has
            // exactly one key, here all starting with self_.
            cat = new Category("Combat (Self)");
            cat.Items.Add(new FontColorGroup(
                "Normal hit",
                new string[] { "self_attacked" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Unshielded hit",
                new string[] { "self_attacked_unshielded" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Critical hit",
                new string[] { "self_attacked_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Spell: Normal hit",
                new string[] { "self_attacked_spell" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Spell: Critical hit",
                new string[] { "self_attacked_spell_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Combo: Normal hit",
                new string[] { "self_attacked_combo" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Combo: Critical hit",
                new string[] { "self_attacked_combo_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Combo: Name",
                new string[] { "self_combo_name" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Environment damage",
                new string[] { "self_attacked_environment" }
            ));
            mItems.Add(cat);

            #endregion

            #region Combat (Other)

            // Mirrors Combat (Self) entry for entry: the same nine labels in the same order, with
            // other_ in place of self_ at the start of each key.
            cat = new Category("Combat (Other)");
            cat.Items.Add(new FontColorGroup(
                "Normal hit",
                new string[] {"other_attacked"}
            ));
            cat.Items.Add(new FontColorGroup(
                "Unshielded hit",
                new string[] { "other_attacked_unshielded" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Critical hit",
                new string[] { "other_attacked_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Spell: Normal hit",
                new string[] { "other_attacked_spell" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Spell: Critical hit",
                new string[] { "other_attacked_spell_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Combo: Normal hit",
                new string[] { "other_attacked_combo" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Combo: Critical hit",
                new string[] { "other_attacked_combo_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Combo: Name",
                new string[] { "other_combo_name" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Environment damage",
                new string[] { "other_attacked_environment" }
            ));
            mItems.Add(cat);

            #endregion

            #region Healing

            // Holds four pairs, each normal entry followed directly by its (Critical) variant:
            // self healed, other healed, mana gained and mana lost.
            cat = new Category("Healing");
            cat.Items.Add(new FontColorGroup(
                "Self healed",
                new string[] { "self_healed" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Self healed (Critical)",
                new string[] { "self_healed_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Other healed",
                new string[] { "other_healed" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Other healed (Critical)",
                new string[] { "other_healed_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Mana gained",
                new string[] { "mana_gained" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Mana gained (Critical)",
                new string[] { "mana_gained_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Mana lost",
                new string[] { "mana_lost" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Mana lost (Critical)",
                new string[] { "mana_loss_critical" }
            ));
            mItems.Add(cat);

            #endregion

            #region Misc.

            // Mixes the two group types: the six dodge and stamina entries are FontColorGroup,
            // while the last two, XP and system messages, are ColorGroup.
            cat = new Category("Misc.");
            cat.Items.Add(new FontColorGroup(
                "Self dodged",
                new string[] { "self_dodged" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Other dodged",
                new string[] { "other_dodged" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Stamina gained",
                new string[] { "stamina_gained" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Stamina gained (Critical)",
                new string[] { "stamina_gained_critical" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Stamina lost",
                new string[] { "stamina_lost" }
            ));
            cat.Items.Add(new FontColorGroup(
                "Stamina lost (Critical)",
                new string[] { "stamina_loss_critical" }
            ));
            // From here to the end of the category the entries are ColorGroup again, like the chat
            // categories rather than the combat ones.
            cat.Items.Add(new ColorGroup(
                "XP gained",
                new string[] { "xp_gained" }
            ));
            cat.Items.Add(new ColorGroup(
                "System messages",
                new string[] { "ct_system" }
            ));
            mItems.Add(cat);

            #endregion
        }

        /// <summary>
        /// Returns the live list rather than a copy, so every caller shares every change made to
        /// it.
        /// </summary>
        public List<Category> Items
        {
            get { return mItems; }
        }
    }
}
