/*
 * Helper functions convert between the game's enums and text, give the opposite value of the
 * two-sided enums, and turn point counts into tennis scores. The enums themselves follow. Every
 * switch has a default branch, so unexpected input maps to a fixed fallback value instead of
 * throwing.
 */
namespace AvatarTennis.Logic
{
    public static class Enums
    {
        /// <summary>
        /// Any value other than First, including Second, returns First.
        /// </summary>
        public static DoublesPlayer OppositeDoublesPlayer(DoublesPlayer player)
        {
            switch (player)
            {
                case DoublesPlayer.First:
                    return DoublesPlayer.Second;

                default:
                    return DoublesPlayer.First;
            }
        }

        /// <summary>
        /// Returns the corresponding string for the specified difficulty level
        /// </summary>
        public static string GetAIDifficultyText(AIDifficulty dif)
        {
            // Any value other than Easy, Medium or Hard returns "Very Hard".
            switch (dif)
            {
                case AIDifficulty.Easy:
                    return "Easy";
                case AIDifficulty.Medium:
                    return "Medium";
                case AIDifficulty.Hard:
                    return "Hard";

                default:
                    return "Very Hard";
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Speed" or any unknown string falls back to
        /// Speed. For the five categories, this is the inverse of GetSkillCategoryText.
        /// </summary>
        public static SkillCategories ParseSkillCategory(string text)
        {
            switch (text)
            {
                case "speed":
                    return SkillCategories.Speed;
                case "power":
                    return SkillCategories.Power;
                case "serve":
                    return SkillCategories.Serve;
                case "backhand":
                    return SkillCategories.Backhand;
                case "accuracy":
                    return SkillCategories.Accuracy;

                default:
                    return SkillCategories.Speed;
            }
        }

        public static string GetSkillCategoryText(SkillCategories category)
        {

            switch (category)
            {

                case SkillCategories.Speed:
                    return "speed";
                case SkillCategories.Power:
                    return "power";
                case SkillCategories.Serve:
                    return "serve";
                case SkillCategories.Backhand:
                    return "backhand";
                case SkillCategories.Accuracy:
                    return "accuracy";

                // Count and any other out-of-range value give an empty string.
                default:
                    return "";

            }
        }

        public static CourtSide OppositeSide(CourtSide side)
        {
            switch (side)
            {
                case CourtSide.Top:
                    return CourtSide.Bottom;

                default:
                    return CourtSide.Top;
            }
        }

        public static LateralSide OppositeLateral(LateralSide lateral)
        {
            switch (lateral)
            {
                case LateralSide.Right:
                    return LateralSide.Left;

                default:
                    return LateralSide.Right;
            }
        }

        public static Team OppositeTeam(Team team)
        {
            switch (team)
            {
                case Team.Away:
                    return Team.Home;

                default:
                    return Team.Away;
            }
        }

        /// <summary>
        /// The inputs are the points each side has won in the current game. Counts of 0 to 3 are
        /// cast straight onto ScoreState, which relies on _0.._40 being 0..3. Past 3, the side
        /// ahead shows Advantage and the other shows 40. Examples: 4-3 gives Advantage and 40, 4-4
        /// gives 40 and 40 (deuce), and 3-5 gives 40 and Advantage.
        /// </summary>
        public static void GetScoreState(int homeScore, int visitorScore, out ScoreState homeState, out ScoreState visitorState)
        {
            if (homeScore <= 3)
                homeState = (ScoreState)homeScore;
            else if (homeScore > visitorScore)
                homeState = ScoreState.Advantage;
            else
                homeState = ScoreState._40;

            if (visitorScore <= 3)
                visitorState = (ScoreState)visitorScore;
            else if (visitorScore > homeScore)
                visitorState = ScoreState.Advantage;
            else
                visitorState = ScoreState._40;
        }

        /// <summary>
        /// Zero shows as "00", and Count or any unknown value also falls back to "00".
        /// </summary>
        public static string GetScoreText(ScoreState state)
        {
            switch (state)
            {
                case ScoreState._0:
                    return "00";
                case ScoreState._15:
                    return "15";
                case ScoreState._30:
                    return "30";
                case ScoreState._40:
                    return "40";
                case ScoreState.Advantage:
                    return "AD";

                default:
                    return "00";
            }
        }

    }
}

namespace AvatarTennis.Logic
{
    /// <summary>
    /// Member order matters because GetScoreState casts point counts 0-3 onto the first four
    /// members. Count equals the number of real states.
    /// </summary>
    public enum ScoreState
    {
        _0,
        _15,
        _30,
        _40,
        Advantage,
        Count
    }

    public enum CourtArea
    {
        OutOfBounds,
        ServiceLeft,
        ServiceRight,
        StandardArea,
        DoublesArea
    }

    public enum ServiceSide
    {
        Service,
        Returner
    }

    public enum ShotType
    {
        Almost,    
        TopSpin,
        Slice,
        Smash,
        Serve,
        Lob
    }

    /// <summary>
    /// Home must stay 0 and Away 1, because MatchLogic picks the serving team with casts such as
    /// (Team)(index % 2).
    /// </summary>
    public enum Team
    {
        Home,
        Away
    }

    public enum CourtSide
    {
        Top,
        Bottom
    }

    public enum LateralSide
    {
        Left,
        Right
    }

    /// <summary>
    /// As in the other enums here, the trailing Count equals the number of members before it.
    /// </summary>
    public enum MatchType
    {
        Singles,
        Doubles,
        Count
    }

    public enum CourtSurface
    {
        Grass,
        Clay,
        Hard,
        Count
    }

    public enum SkillCategories
    {
        Speed,
        Power,
        Accuracy,
        Serve,
        Backhand,
        Count
    }
}

namespace AvatarTennis.Logic.Mode
{
    enum GameMode
    {
        Exhibition,
        CareerTournament,
        CareerTraining
    }
}

namespace AvatarTennis.Logic.Mode.Tennis
{
    enum DummyMode
    {
        Tennis,
    }
}
