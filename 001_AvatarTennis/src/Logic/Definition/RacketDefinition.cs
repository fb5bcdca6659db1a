/*
 * Holds one racket read from an XML element: its display name, icon, hit sound, the rank needed to
 * use it, the games whose ownership unlocks it and a list of per-skill stat modifiers. IsAvailable
 * asks CrossPromotionManager whether the listed games are unlocked, but only when a game attribute
 * was present. Rackets sort by ascending required rank.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Quasar.Language;
using Quasar.Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.XBLIG.CrossPromotion;

namespace AvatarTennis.Logic.Definition
{
    class RacketDefinition : IComparable<RacketDefinition>
    {
        string id;

        int iconIndex;

        string name;
        bool isDefault;

        /// <summary>
        /// True when the XML had a game attribute; gamesNeeded comes from that same attribute.
        /// </summary>
        bool needsGame;

        string hitSound;

        List<string> gamesNeeded;

        int requiredRank;

        List<KeyValuePair<SkillCategories, int>> statModifiers = new List<KeyValuePair<SkillCategories, int>>();

        public string Id
        {
            get { return id; }
        }

        public int IconIndex
        {
            get { return iconIndex; }
        }

        public string Name
        {
            get { return name; }
        }

        public bool IsDefault
        {
            get { return isDefault; }
        }

        public bool NeedsGame
        {
            get { return needsGame; }
        }

        public string HitSound
        {
            get { return hitSound; }
        }

        public List<string> GamesNeeded
        {
            get { return gamesNeeded; }
        }

        /// <summary>
        /// Rackets without a game attribute are always available; the others depend on
        /// CrossPromotionManager for the listed games.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                return
            
                !needsGame || CrossPromotionManager.Instance.IsUnlocked(gamesNeeded);
            }
        }

        public int RequiredRank
        {
            get { return requiredRank; }
        }

        public List<KeyValuePair<SkillCategories, int>> StatModifiers
        {
            get { return statModifiers; }
        }

        public static RacketDefinition ParseXml(XElement xe)
        {
            RacketDefinition def = new RacketDefinition();

            // The element name itself is the id. For an element named Pro, the name key becomes
            // RACKET_Pro_NAME before translation.
            def.id = xe.Name.LocalName;
            def.name = ("RACKET_" + def.id + "_NAME").Translate();
            def.isDefault = XDocHelper.ParseBoolAttribute(xe, "default");

            def.needsGame = XDocHelper.HasAttribute(xe, "game");
            def.gamesNeeded = XDocHelper.ParseStringListAttribute(xe, "game");

            // Icon index 39 is used when the attribute is absent.
            def.iconIndex = XDocHelper.ParseIntAttribute(xe, "iconIndex", 39);

            def.requiredRank = XDocHelper.ParseIntAttribute(xe, "required_rank");

            // The sound path is always prefixed with Rackets/, giving Rackets/Standard when no
            // sound attribute is given.
            def.hitSound = "Rackets/" + XDocHelper.GetAttribute(xe, "sound", "Standard");

            // Each Stat child adds one skill/value pair, and repeated stats are kept as separate
            // entries.
            foreach (var child in xe.Elements("Stat"))
            {
                SkillCategories statType = Enums.ParseSkillCategory(XDocHelper.GetAttribute(child, "stat"));
                int statValue = XDocHelper.ParseIntAttribute(child, "value");
                def.statModifiers.Add(new KeyValuePair<SkillCategories, int>(statType, statValue));
            }

            return def;
        }

        /// <summary>
        /// Ascending by rank: ranks 5 and 12 give -7, so the rank-5 racket sorts first.
        /// </summary>
        public int CompareTo(RacketDefinition other)
        {
            return RequiredRank - other.RequiredRank;
        }
    }
}
