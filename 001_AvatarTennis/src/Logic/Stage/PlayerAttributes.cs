/*
 * Wraps a player instance and works out its maximum speed on each call by reading the Speed skill
 * level value and passing it to GameGlobals.PlayerSpeed.
 */
namespace AvatarTennis.Logic.Stage
{
    class PlayerAttributes
    {
        private PlayerInstance instance;
        private float Speed { get { return instance.Skills.GetLevelValue(SkillCategories.Speed); } }

        public PlayerInstance Instance { get { return instance; } }

        public float MaxSpeed()
        {
            return GameGlobals.PlayerSpeed(Speed);
        }

        public PlayerAttributes(PlayerInstance instance)
        {
            this.instance = instance;
        }
    }
}
