/*
 * Integer identifiers for more game screen states, kept as plain int constants. The values skip 18
 * and 20, so code must not assume one continuous range.
 */
namespace AvatarTennis
{
    static class ExtendedGameState
    {
        public const int Playing = 12;
        public const int Loading = 13;
        public const int Settings = 14;
        public const int Extras = 15;
        public const int HowToPlay = 16;
        public const int OtherGames = 17;
        public const int Credits = 19;
        public const int Graphics = 21;
        public const int GraphicsSettings = 22;
        public const int StadiumSelect = 23;  
        
        /// <summary>
        /// Career-mode screens take the consecutive values 24 to 34.
        /// </summary>
        public const int Career = 24;
        public const int PlayerSelect = 25;
        public const int MatchTypeSelect = 26;
        public const int DebugAvatar = 27;
        public const int CareerGym = 28;
        public const int CareerTournamentSelect = 29;
        public const int CareerTournamentDetails = 30;
        public const int MatchResults = 31;
        public const int CareerTournamentResults = 32;
        public const int CareerTrainingMatchResults = 33;
        public const int CareerRankings = 34;

        /// <summary>
        /// Numbering continues at 35 and 36, so the next free value here is 37.
        /// </summary>
        public const int CrossPromotion = 35;
        public const int CareerRacketSelection = 36;
    }
}
