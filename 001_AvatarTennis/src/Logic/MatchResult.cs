/*
 * Holds the sets each team won in a match; GetWinner returns Home only on strictly more sets, so
 * an equal count yields Away.
 */
namespace AvatarTennis.Logic
{
    public struct MatchResult
    {
        public int HomeSets, AwaySets;

        public MatchResult(int home, int away)
        {
            HomeSets = home;
            AwaySets = away;
        }

        public Team GetWinner()
        {
            if (HomeSets > AwaySets)
                return Team.Home;
            else
                return Team.Away;
        }
    }
}
