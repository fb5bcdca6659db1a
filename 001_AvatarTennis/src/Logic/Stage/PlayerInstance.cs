/*
 * Bundles a character, its base skills, a racket and an avatar look into one record for a player
 * in a match. Each public constructor takes those four values from a different source and chains
 * to the private constructor. It then wraps the stored skills in a PlayerModifiedSkills object,
 * which callers read through Skills.
 */
using AvatarTennis.Logic.Definition;
using Microsoft.Xna.Framework.GamerServices;

namespace AvatarTennis.Logic.Stage
{
    internal class PlayerInstance
    {
        private ICharacterDefinition character;
        private AvatarDescription description;
        private PlayerSkills skills;
        private RacketDefinition racket;

        /// <summary>
        /// Built from skills after the chained constructor has run. Of the four public
        /// constructors, only the career one also passes the racket in, so in the other three the
        /// racket does not feed this object.
        /// </summary>
        private PlayerModifiedSkills modifiedSkills;

        public ICharacterDefinition Character
        {
            get { return this.character; }
        }

        public AvatarDescription AvatarDescription
        {
            get { return this.description; }
        }

        public RacketDefinition Racket
        {
            get { return this.racket; }
        }

        public PlayerModifiedSkills Skills
        {
            get { return this.modifiedSkills; }
        }

        public PlayerInstance(FixedCharacterDefinition character, RacketDefinition racket)
            : this(character, character.Skills, racket, character.AvatarDescription)
        {
            this.modifiedSkills = new PlayerModifiedSkills(this.skills);
        }

        /// <summary>
        /// Works like the previous constructor, except that the avatar look comes from the caller
        /// instead of the character definition.
        /// </summary>
        public PlayerInstance(FixedCharacterDefinition character, AvatarDescription avatarDescription, RacketDefinition racket)
            : this(character, character.Skills, racket, avatarDescription)
        {
            this.modifiedSkills = new PlayerModifiedSkills(this.skills);
        }

        public PlayerInstance(CareerAIPlayerDefinition character)
            : this(character, character.Skills, character.Racket, character.AvatarDescription)
        {
            this.modifiedSkills = new PlayerModifiedSkills(this.skills);
        }

        public PlayerInstance(Mode.Tennis.CareerData careerData)
            : this(careerData.Player, careerData.Player.CurrentSkills, careerData.SelectedRacket, careerData.Player.AvatarDescription)
        {
            this.modifiedSkills = new PlayerModifiedSkills(this.skills, this.racket);
        }

        /// <summary>
        /// Only stores the four values; modifiedSkills stays null until the body of the calling
        /// public constructor runs.
        /// </summary>
        private PlayerInstance(ICharacterDefinition definition, PlayerSkills skills, RacketDefinition racket, 
            AvatarDescription avatarDescription)
        {
            this.character = definition;
            this.skills = skills;
            this.racket = racket;
            this.description = avatarDescription;
        }
    }
}
