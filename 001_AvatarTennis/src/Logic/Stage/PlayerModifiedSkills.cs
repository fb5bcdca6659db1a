/*
 * Holds a player's skill levels, one integer per SkillCategories entry, optionally shifted by a
 * racket's stat modifiers. The levels are exposed as values from 0 to 1.
 */
using Microsoft.Xna.Framework;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Items.Game;
using Quasar.Global;

namespace AvatarTennis.Logic.Stage
{
    class PlayerModifiedSkills
    {
        int[] skillLevels;

        public float GetLevelValue(SkillCategories category)
        {
            // The level is treated as a percentage and clamped. For example, 75 gives 0.75, 120
            // gives 1 and −5 gives 0.
            return GameMath.Saturate(skillLevels[(int)category] * 0.01f);
        }

        /// <summary>
        /// Builds the skill value set
        /// </summary>
        /// <param name="skills">Input skill points</param>
        /// <param name="racket">Racket to use</param>
        public PlayerModifiedSkills(PlayerSkills skills, RacketDefinition racket)
        {
            skillLevels = new int[(int)SkillCategories.Count];

            for (int i = 0; i < (int)SkillCategories.Count; i++)
            {
                skillLevels[i] = skills.GetLevel((SkillCategories)i);
            }
            foreach (var kvp in racket.StatModifiers)
            {
                // Modifiers are added to the base levels without bounds. A result above 100 or
                // below 0 is only clamped when GetLevelValue reads it.
                skillLevels[(int)kvp.Key] += kvp.Value;
            }
        }
        /// <summary>
        /// Builds the skill value set
        /// </summary>
        /// <param name="skills">Input skill points</param>
        public PlayerModifiedSkills(PlayerSkills skills)
        {
            // This overload has no racket, so the levels are exactly the base skill levels.
            skillLevels = new int[(int)SkillCategories.Count];

            for (int i = 0; i < (int)SkillCategories.Count; i++)
            {
                skillLevels[i] = skills.GetLevel((SkillCategories)i);
            }
        }
    }
}
