/*
 * Builds a fixed catalogue of color settings in seven named categories, exposed through
 * IColorCategories. The constructor fills one list of Category objects in display order. Each
 * Category's Items list gets its ColorGroup entries before the category is appended. A ColorGroup
 * pairs a readable label, once also with a longer description, with an array of one to three
 * string keys. Nothing is read from disk, so every instance holds the same content, and callers
 * get the live list through Items.
 */
using System.Collections.Generic;
using Zenvodor.FC;


namespace FCGame.AO
{
	public class ColorCategories : IColorCategories
	{
		/// <summary>
		/// Holds the categories in the order they are added, which is the order callers see.
		/// </summary>
		List<Category> mItems = new List<Category>();

		/// <summary>
		/// Each block assigns a new Category to cat, adds its groups, then appends it. A new
		/// Category has to be assigned before the next block starts, or later groups would be added
		/// to the category already in the list.
		/// </summary>
		public ColorCategories()
		{
			Category cat;

			cat = new Category("Chat");
			// A group with two keys, as here, bundles both strings under one label, so one entry
			// covers both names.
			cat.Items.Add(new ColorGroup("Org. chat", new string[] { "ctch_clan", "CCClanColor" }));
			cat.Items.Add(new ColorGroup("Raid chat", new string[] { "ctch_raid" }));
			cat.Items.Add(new ColorGroup("Team chat", new string[] { "ctch_team", "CCTeamColor" }));
			cat.Items.Add(new ColorGroup("Private groups", new string[] { "ctch_pgroup" }));
			cat.Items.Add(new ColorGroup("Private messages", new string[] { "ct_itell", "ctch_tell", "CCTellColor" }));
			cat.Items.Add(new ColorGroup("OOC", new string[] { "ctch_newbie", "CCNewbieColor" }));
			// Uses the three-argument ColorGroup constructor, which takes a description between
			// the label and the keys. It is the only group here with a description.
			cat.Items.Add(new ColorGroup("Misc.", "This is used various places, among others Org Leaders chat, and Social chat on TestLive", new string[] { "ctch_misc", "CCMiscColor" }));
			mItems.Add(cat);

			// Chat groups are split over two categories of seven groups each.
			cat = new Category("Chat (cont.)");
			cat.Items.Add(new ColorGroup("Vicinity", new string[] { "ctch_vicinity", "CCVicinityColor" }));
			cat.Items.Add(new ColorGroup("Whispers", new string[] { "ctch_whisper", "CCWhisperColor" }));
			cat.Items.Add(new ColorGroup("Shouts", new string[] { "ctch_shout", "CCShoutColor" }));
			cat.Items.Add(new ColorGroup("Emotes", new string[] { "ctch_emote", "CCEmoteColor" }));
			cat.Items.Add(new ColorGroup("Shopping channels", new string[] { "ctch_seekingteam", "CCSeekingTeamColor" }));
			cat.Items.Add(new ColorGroup("Your pet", new string[] { "ctch_mypet" }));
			cat.Items.Add(new ColorGroup("Other pets", new string[] { "ctch_otherpet" }));
			mItems.Add(cat);

			cat = new Category("Info box");
			cat.Items.Add(new ColorGroup("Headline", new string[] { "CCInfoHeadline" }));
			cat.Items.Add(new ColorGroup("Header", new string[] { "CCInfoHeader" }));
			cat.Items.Add(new ColorGroup("Normal text", new string[] { "CCInfoText" }));
			cat.Items.Add(new ColorGroup("Bold text", new string[] { "CCInfoTextBold" }));
			mItems.Add(cat);

			cat = new Category("NPC Chat");
			cat.Items.Add(new ColorGroup("NPC chat text", new string[] { "CCNPCChatText" }));
			cat.Items.Add(new ColorGroup("NPC OOC text", new string[] { "CCNPCOOCText" }));
			cat.Items.Add(new ColorGroup("NPC emotes", new string[] { "CCNPCChatEmote" }));
			cat.Items.Add(new ColorGroup("NPC system text", new string[] { "CCNPCChatSystem" }));
			cat.Items.Add(new ColorGroup("Your chat text", new string[] { "CCNPCChatQuestion" }));
			cat.Items.Add(new ColorGroup("Descriptions", new string[] { "CCNPCChatDescription" }));
			cat.Items.Add(new ColorGroup("Trade text", new string[] { "CCNPCChatTrade" }));
			mItems.Add(cat);

			cat = new Category("Rarity");
			cat.Items.Add(new ColorGroup("Unknown", new string[] { "CCItemUnknown" }));
			cat.Items.Add(new ColorGroup("Trash", new string[] { "CCItemTrash" }));
			cat.Items.Add(new ColorGroup("Normal", new string[] { "CCItemNormal" }));
			cat.Items.Add(new ColorGroup("Exotic", new string[] { "CCItemExotic" }));
			cat.Items.Add(new ColorGroup("Quest", new string[] { "CCItemQuest" }));
			cat.Items.Add(new ColorGroup("Social", new string[] { "CCItemSocial" }));
			mItems.Add(cat);

			cat = new Category("Combat");
			cat.Items.Add(new ColorGroup("You got hit by a monster", new string[] { "CCMonsterHitMeColor" }));
			cat.Items.Add(new ColorGroup("You got hit by a player", new string[] { "CCPlayerHitMeColor" }));
			cat.Items.Add(new ColorGroup("You got hit by nano damage", new string[] { "CCMeHitByNanoColor" }));
			cat.Items.Add(new ColorGroup("You got hit by unknown source", new string[] { "CCMeHitOtherColor" }));
			cat.Items.Add(new ColorGroup("Your pet hit someone", new string[] { "CCOtherHitOtherMyPetColor" }));
			cat.Items.Add(new ColorGroup("Others got hit by nano damage", new string[] { "CCOtherHitByNanoColor" }));
			cat.Items.Add(new ColorGroup("Others got hit by others", new string[] { "CCOtherHitOtherColor" }));
			mItems.Add(cat);

			cat = new Category("Misc.");
			cat.Items.Add(new ColorGroup("Org. & Tower messages ", new string[] { "ctch_tower", "CCTowerColor" }));
			cat.Items.Add(new ColorGroup("XP/SK feedback", new string[] { "CCMeGotXpColor" }));
			cat.Items.Add(new ColorGroup("Research feedback", new string[] { "ctch_research" }));
			cat.Items.Add(new ColorGroup("Healing feedback", new string[] { "CCMeHealedColor" }));
			cat.Items.Add(new ColorGroup("Skill available", new string[] { "CCSkillColor" }));
			cat.Items.Add(new ColorGroup("Nano casting feedback", new string[] { "CCMeCastNano" }));
			cat.Items.Add(new ColorGroup("System messages", new string[] { "ct_system" }));
			mItems.Add(cat);
		}

		/// <summary>
		/// Returns the internal list itself, not a copy, so changes made by callers affect this
		/// instance. GameMode.Cleanup, for example, clears it.
		/// </summary>
		public List<Category> Items
		{
			get { return mItems; }
		}
	}
}
