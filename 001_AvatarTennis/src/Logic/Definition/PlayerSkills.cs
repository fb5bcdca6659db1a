/*
 * Holds one level per skill category in an array indexed by the category's enum value. Every write
 * clamps the level to between 0 and the career maximum. Levels are read from and written to XML
 * attributes named by each category's text.
 */
using System.Xml.Linq;
using Quasar.Global;

namespace AvatarTennis.Logic.Definition
{
    class PlayerSkills
    {
        #region Fields

        int[] skillLevels;

        #endregion

        #region Properties

        public int TotalSkillPoints
        {
            get
            {
                // Every level is clamped, so the sum is at most Count times the career maximum.
                int sum = 0;
                for ( int i = 0; i < this.skillLevels.Length; i += 1 )
                {
                    sum += skillLevels[i];
                }

                return sum;
            }
        }

        #endregion

        #region Methods

        public int GetLevel( SkillCategories category )
        {
            // The cast indexes the array directly, so passing SkillCategories.Count itself is out
            // of range.
            return skillLevels[( int )category];
        }

        public void SetLevel( SkillCategories category, int level )
        {
            // Out-of-range input is corrected silently rather than rejected; for example, -3
            // becomes 0.
            level = GameMath.Clamp( 0, GameGlobals.CareerMaxSkillValue, level );

            skillLevels[( int )category] = level;
        }

        #endregion

        #region Constructors

        public PlayerSkills()
        {
            // The length equals Count, so categories must run from 0 to Count-1.
            this.skillLevels = new int[( int )SkillCategories.Count];
            for ( int i = 0; i < ( int )SkillCategories.Count; i += 1 )
            {
                this.skillLevels[i] = 0;
            }
        }

        #endregion

        #region Static methods

        public static PlayerSkills ParseXml( XElement xe )
        {
            PlayerSkills playerSkills = new PlayerSkills();

            for ( int i = 0; i < ( int )SkillCategories.Count; i++ )
            {
                // ToXml writes the same attribute names, so the two methods must stay in step.
                int level = XDocHelper.ParseIntAttribute( xe, Enums.GetSkillCategoryText( ( SkillCategories )i ) );

                // Saved values get the same clamp as SetLevel.
                level = GameMath.Clamp( 0, GameGlobals.CareerMaxSkillValue, level );

                playerSkills.skillLevels[i] = level;
            }

            return playerSkills;
        }

        public void ToXml( XElement xe )
        {
            for ( int i = 0; i < ( int )SkillCategories.Count; i++ )
            {
                XDocHelper.SetIntAttribute( xe, Enums.GetSkillCategoryText( ( SkillCategories )i ), skillLevels[i] );
            }
        }

        #endregion
    }
}
