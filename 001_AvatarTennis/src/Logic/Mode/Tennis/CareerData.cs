/*
 * Keeps one controller's tennis career: the human player's rank points, skills and match count,
 * the computer rivals, the weekly tournaments, the next training rival and the chosen racket. The
 * constructor asks StorageManager to read the save. If that fails it tries the backup file, and
 * then starts a fresh career. Each finished tournament or training match updates the player. A
 * tournament also advances the week, which gives the computer players simulated points, re-sorts
 * the rankings and rolls new tournaments and a new rival before a deferred save. Saves first copy
 * the old file to a backup, and they store a value derived from player and racket data that a
 * later load must match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Quasar.Global;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.XBLIG.Avatar;
using AvatarTennis.Logic.Definition;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.GameUtils.Game;

namespace AvatarTennis.Logic.Mode.Tennis
{
    /// <summary>
    /// One instance per PlayerIndex. RankingData and RacketUnlockManager receive this instance in
    /// the constructor, so they work on the same career.
    /// </summary>
    class CareerData
    {
        /// <summary>
        /// Both files live in the same storage container, and ResetData deletes both.
        /// </summary>
        private const String SAVE_FILE = "career_data.xml";
        private const String BACKUP_FILE = "career_backup.xml";

        private RacketDefinition selectedRacket;
        public RacketDefinition SelectedRacket
        {
            get { return selectedRacket; }
            // A null assignment is ignored. So a saved racket id that resolves to no definition on
            // load leaves the previous racket selected.
            set { if (value != null) selectedRacket = value; }
        }

        private RacketUnlockManager racketUnlockManager;

        public RacketUnlockManager RacketUnlockManager
        {
            get { return racketUnlockManager; }
        }

        private PlayerData playerData;

        public CareerData.PlayerData Player
        {
            get { return playerData; }
        }


        private int currentWeek;

        public int CurrentWeek
        {
            get { return currentWeek; }
        }

        private AICareerPlayer nextTrainingRival;

        public AICareerPlayer NextTrainingRival
        {
            get { return nextTrainingRival; }
        }

        /// <summary>
        /// After GenerateTournaments this holds one event per TournamentLevel, in Low to VeryHigh
        /// order. A load instead fills it with whichever saved events parse.
        /// </summary>
        private List<TournamentEvent> availableTournaments = new List<TournamentEvent>();

        public List<TournamentEvent> AvailableTournaments
        {
            get { return availableTournaments; }
        }

        /// <summary>
        /// totalMatches is the number of matches actually played. Rank points come from matchesWon
        /// measured against the event's full match count and prize.
        /// </summary>
        public void AddTournamentResult(TournamentEvent currentEvent,
            int matchesWon, int totalMatches)
        {
            this.playerData.IncMatchesDone(totalMatches); 

            int points = GameGlobals.TournamentRankPoints(
                matchesWon, currentEvent.Matches,
                currentEvent.PrizeRankPoints);

            this.playerData.IncPoints(points);

            // The player gets one skill point per match won, subject to the cap in AddSkillPoints.
            this.playerData.AddSkillPoints(matchesWon);


            // The week advances before the unlock check, so the rank passed to CheckRank is read
            // after NextWeek has re-sorted the rankings.
            this.NextWeek();

            this.racketUnlockManager.CheckRank(this.playerData.CurrentRank);

            // Deferred save. If a posted save is already pending, this call returns early.
            Save(false);
        }

        /// <summary>
        /// Training counts as one match and grants one skill point per home set won. It gives no
        /// rank points and does not advance the week.
        /// </summary>
        public void TrainingFinished(MatchResult result)
        {
            this.playerData.IncMatchesDone();
            this.playerData.AddSkillPoints(result.HomeSets);
            this.UpdateTrainingRival();
            Save(false);
        }

        /// <summary>
        /// Replaces last week's events with four new ones, one per level.
        /// </summary>
        private void GenerateTournaments()
        {
            availableTournaments.Clear();
            availableTournaments.Add(GenerateTournament(TournamentLevel.Low));
            availableTournaments.Add(GenerateTournament(TournamentLevel.Medium));
            availableTournaments.Add(GenerateTournament(TournamentLevel.High));
            availableTournaments.Add(GenerateTournament(TournamentLevel.VeryHigh));
        }

        /// <summary>
        /// Drives the match count, rank window, prize, difficulty and name suffix of a generated
        /// event.
        /// </summary>
        enum TournamentLevel
        {
            Low,
            Medium,
            High,
            VeryHigh
        }

        private TournamentEvent GenerateTournament(TournamentLevel level)
        {
            int matches;
            // Medium falls to the default case. Random.Next excludes its upper bound, so Low gets
            // 2 matches, Medium 2 or 3, High 2 to 4 and VeryHigh 3 or 4.
            switch (level)
            {
                case TournamentLevel.Low:
                    matches = 2; break;

                default:
                    matches = GameMath.Random.Next(2, 4); break;

                case TournamentLevel.High:
                    matches = GameMath.Random.Next(2, 5); break;

                case TournamentLevel.VeryHigh:
                    matches = GameMath.Random.Next(3, 5); break;
            }
            // Every generated match is a single set.
            int setsPerMatch = 1;

            StadiumDefinition stadium = StadiumDefinitionManager.Instance.RandomStadium;

            int minRank, maxRank, points;
            AIDifficulty difficulty;

            // minRank is the largest rank number admitted and maxRank the smallest, with -1
            // meaning no limit on that side. minRank is also passed to the TournamentEvent
            // constructor.
            switch (level)
            {
                case TournamentLevel.Low:
                    minRank = -1;
                    maxRank = 30;
                    points = GameGlobals.LowLevelTournamentPrize;
                    difficulty = AIDifficulty.Easy;
                    break;

                case TournamentLevel.Medium:
                    minRank = 50;
                    maxRank = 20;
                    points = GameGlobals.MidLevelTournamentPrize;
                    difficulty = AIDifficulty.Medium;
                    break;

                case TournamentLevel.High:
                    minRank = 35;
                    maxRank = 10;
                    points = GameGlobals.HighLevelTournamentPrize;
                    difficulty = AIDifficulty.Hard;
                    break;

                default: /* VeryHigh */
                    minRank = 20;
                    maxRank = -1;
                    points = GameGlobals.VeryHighLevelTournamentPrize;
                    difficulty = AIDifficulty.VeryHard;
                    break;
            }
            
            List<CareerAIPlayerDefinition> rivals = new List<CareerAIPlayerDefinition>(matches);
            foreach (AICareerPlayer aiPlayer in this.aiPlayers)
            {
                // For Medium, an AI at rank 27 passes both tests (27 <= 50 and 27 >= 20) and
                // becomes a candidate, while one at rank 12 fails the second test. Low admits
                // ranks 30 and above, and VeryHigh admits ranks 20 and below.
                if (minRank < 0 || aiPlayer.CurrentRank <= minRank)
                {
                    if (maxRank < 0 || aiPlayer.CurrentRank >= maxRank)
                    {
                        rivals.Add(aiPlayer.Definition);
                    }
                }
            }

            // The event's rivals are drawn at random from the candidates, one per match.
            rivals = GameMath.Pick(rivals, matches);

            // The title is the stadium's name plus a suffix that marks the level.
            String name = stadium.Name + " ";
            switch (level)
            {
                case TournamentLevel.Low: name += "Open"; break;
                case TournamentLevel.Medium: name += "Invitational"; break;
                case TournamentLevel.High: name += "Tournament"; break;
                case TournamentLevel.VeryHigh: name += "Masters"; break;
            }

            return new TournamentEvent(name, matches, setsPerMatch,
                stadium, minRank, points, difficulty, rivals);
        }

        /// <summary>
        /// Order matters: the new tournaments filter rivals by CurrentRank, which is read after
        /// IncreaseAIRankings has added points and SortRankings has run.
        /// </summary>
        private void NextWeek()
        {
            
            this.currentWeek++;
            this.IncreaseAIRankings();
            this.rankingData.SortRankings();

            this.GenerateTournaments();
            this.UpdateTrainingRival();
        }

        /// <summary>
        /// Simulates a week of AI events. AIs are split by current rank into bands (below 15, 15 to
        /// 34, and 35 or more), and each band plays groups of four drawn at random.
        /// </summary>
        private void IncreaseAIRankings()
        {
            List<AICareerPlayer> lower = new List<AICareerPlayer>();
            List<AICareerPlayer> medium = new List<AICareerPlayer>();
            List<AICareerPlayer> high = new List<AICareerPlayer>();

            foreach (AICareerPlayer aiPlayer in this.aiPlayers)
            {
                if (aiPlayer.CurrentRank < 15)
                    high.Add(aiPlayer);

                else if (aiPlayer.CurrentRank < 35)
                    medium.Add(aiPlayer);

                else
                    lower.Add(aiPlayer);
            }


            // Each group is removed from its band, so no AI plays twice in a week. A band with
            // fewer than four left gets nothing; with 10 lower-band AIs, two groups play and 2 AIs
            // score no points.
            List<AICareerPlayer> selected = new List<AICareerPlayer>();
            while (lower.Count >= 4)
            {
                selected.Clear();
                GameMath.Pick(lower, 4, selected);
                foreach (var s in selected)
                {
                    lower.Remove(s);
                }

                for (int s = 0; s < selected.Count; s++)
                {
                    // The index s is passed as the wins argument. The four picked AIs therefore
                    // score TournamentRankPoints for 0, 1, 2 and 3 wins out of 4 at the low prize.
                    selected[s].IncPoints(GameGlobals.TournamentRankPoints(s, selected.Count, GameGlobals.LowLevelTournamentPrize));
                }
            }

            while (medium.Count >= 4)
            {
                selected.Clear();
                GameMath.Pick(medium, 4, selected);
                foreach (var s in selected)
                {
                    medium.Remove(s);
                }

                for (int s = 0; s < selected.Count; s++)
                {
                    // Same scoring as the low band, with the mid-level prize.
                    selected[s].IncPoints(GameGlobals.TournamentRankPoints(s, selected.Count, GameGlobals.MidLevelTournamentPrize));
                }
            }

            while (high.Count >= 4)
            {
                selected.Clear();
                GameMath.Pick(high, 4, selected);
                foreach (var s in selected)
                {
                    high.Remove(s);
                }

                for (int s = 0; s < selected.Count; s++)
                {
                    // The top band uses the high prize. No simulated group is scored with the very
                    // high prize.
                    selected[s].IncPoints(GameGlobals.TournamentRankPoints(s, selected.Count, GameGlobals.HighLevelTournamentPrize));
                }

            }
        }

        /// <summary>
        /// Picks a rankings entry within ten places of the player's rank, never the player's own
        /// index. Example: rank 3 in a 60-entry table gives bounds 0 and 13, and draws repeat until
        /// the result is not 3.
        /// </summary>
        private void UpdateTrainingRival()
        {
            int currentRank = this.Player.CurrentRank;

            int minBound = Math.Max(0, currentRank - 10);
            int maxBound = Math.Min(this.rankingData.Rankings.Count - 1, currentRank + 10);

            int rival;

            do
            {
                rival = GameMath.Random.Next(minBound, maxBound + 1);
            } while (rival == currentRank);
            
            // The cast uses as, so nextTrainingRival becomes null if the chosen entry is not an
            // AICareerPlayer.
            nextTrainingRival = this.rankingData.Rankings[rival] as AICareerPlayer;
            
        }

        /// <summary>
        /// -1 means the event is open to everyone; otherwise a smaller rank number is better. A
        /// player ranked 42 may enter an event with MinRanking 50 but not one with 35.
        /// </summary>
        public Boolean CanPlayInTournament(TournamentEvent tournamentEvent)
        {
            return tournamentEvent.MinRanking == -1 ||
                this.playerData.CurrentRank <= tournamentEvent.MinRanking;
        }


        private PlayerIndex playerIndex;

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        private RankingData rankingData;

        public RankingData RankingData
        {
            get { return rankingData; }
        }

        /// <summary>
        /// Rebuilt from definitions for a fresh career, or replaced by the saved list on load.
        /// Tournament generation and the weekly simulation read ranks from it.
        /// </summary>
        private List<AICareerPlayer> aiPlayers = new List<AICareerPlayer>();

        public int PlayerRank
        {
            // Returns the human player's position in the ranking list, or -1 if the player is not
            // in it.
            get { return this.rankingData.Rankings.IndexOf(this.playerData); }
        }

        /// <summary>
        /// The helpers are created before the storage read because the read callback fills them.
        /// selectedRacket starts as definition 0 until a load or Init replaces it.
        /// </summary>
        public CareerData(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;

            this.playerData = new PlayerData(playerIndex);
            this.rankingData = new RankingData(this);
            this.racketUnlockManager = new RacketUnlockManager(this);

            this.selectedRacket = RacketDefinitionManager.Instance.GetDefinition(0);

            StorageManager.Instance.Exec(playerIndex, Init, null, StorageManager.IOType.Read);          
        }

        public List<AICareerPlayer> AIPlayers
        {
            get { return aiPlayers; }
        }

        /// <summary>
        /// Creates one AICareerPlayer per character definition, in the manager's order.
        /// </summary>
        private void InitAIPlayers()
        {
            this.aiPlayers.Clear();
            foreach (CareerAIPlayerDefinition definition
                in CareerAIPlayerDefinitionManager.Instance.Characters)
            {
                this.aiPlayers.Add(new AICareerPlayer(definition));
            }
        }

        /// <summary>
        /// Linear search by Id. Returns null when no AI matches, for example a saved training_rival
        /// id that is not in the loaded list.
        /// </summary>
        private AICareerPlayer GetAIPlayer(int id)
        {
            foreach (AICareerPlayer careerPlayer in aiPlayers)
            {
                if (careerPlayer.Id == id) return careerPlayer;
            }

            return null;
        }

        /// <summary>
        /// Set while a deferred write is posted and cleared at the end of the write callback, so
        /// repeated Save(false) calls collapse into one write.
        /// </summary>
        private Boolean savePending = false;

        /// <summary>
        /// now=true runs the write through Exec without touching savePending; now=false posts it.
        /// Nothing is written while a posted save is pending or while the game runs as a trial.
        /// </summary>
        public void Save(Boolean now)
        {
            if (this.savePending) return;

            if (PlatformInterface.Instance.IsTrial) return;

            if (now)
            {
                StorageManager.Instance.Exec(this.playerIndex, this.Save, null, StorageManager.IOType.Write);
            }
            else
            {
                this.savePending = true;
                StorageManager.Instance.Post(this.playerIndex, this.Save, null, StorageManager.IOType.Write);
            }            
        }


        /// <summary>
        /// Tries the main file, then the backup, then a fresh career. A null container also starts
        /// a fresh career.
        /// </summary>
        private void Init(StorageContainer container, object parameters)
        {
            if (container != null)
            {
                Boolean valid = TryLoad(container, SAVE_FILE);

                if (!valid)
                {
                    valid = TryLoad(container, BACKUP_FILE);
                }

                if (!valid)
                    this.Init();
            }
            else
            {
                this.Init();
            }

        }

        /// <summary>
        /// Write callback shared by both Save paths.
        /// </summary>
        private void Save(StorageContainer container, object parameters)
        {
            if (container != null)
            {
                try
                {
                    // Before saving the game, let's first backup the previous save:
                    try
                    {
                        // Copies the current save into the backup in 1024-byte chunks. A write
                        // that throws, or a file that later fails to load, still leaves the
                        // previous save to fall back on.
                        if (container.FileExists(SAVE_FILE))
                        {
                            using (Stream f = container.OpenFile(SAVE_FILE,
                                FileMode.Open))
                            using (Stream fb = container.OpenFile(BACKUP_FILE,
                                FileMode.Create))
                            {
                                byte[] b = new byte[1024];
                                int read;
                                do
                                {
                                    read = f.Read(b, 0, 1024);
                                    if (read > 0)
                                        fb.Write(b, 0, read);
                                }
                                while (read > 0);

                                fb.Close();

                                f.Close();
                            }
                        }
                    }
                    catch
                    {
                        // Ignore the error
                    }

                    XDocument doc = new XDocument();
                    XElement root = new XElement("Career");
                    // Stores the current time as ticks. TryLoad does not read it.
                    root.SetLongAttribute("save_date", DateTime.Now.Ticks);

                    XElement playerDataXml = new XElement("Player");
                    this.playerData.ToXml(playerDataXml);
                    root.Add(playerDataXml);

                    // Stores the racket id that TryLoad later passes to GetDefinition.
                    root.SetAttribute("racket", this.selectedRacket.Id);

                    // Omitted when there is no rival. TryLoad still passes whatever
                    // ParseIntAttribute returns for the missing attribute to GetAIPlayer.
                    if (this.nextTrainingRival != null)
                    {
                        root.SetIntAttribute("training_rival", this.nextTrainingRival.Id);
                    }

                    XElement racketUnlockXml = new XElement("RacketUnlock");
                    this.racketUnlockManager.ToXml(racketUnlockXml);
                    root.Add(racketUnlockXml);

                    XElement aiPlayersXml = new XElement("AIPlayers");
                    foreach (AICareerPlayer aiPlayer in this.aiPlayers)
                    {
                        XElement aiPlayerXml = new XElement("AIPlayer");
                        aiPlayer.ToXml(aiPlayerXml);
                        aiPlayersXml.Add(aiPlayerXml);
                    }
                    root.Add(aiPlayersXml);

                    XElement tournamentsXml = new XElement("Tournaments");
                    foreach (TournamentEvent tournament in this.availableTournaments)
                    {
                        XElement tournamentXml = new XElement("Tournament");
                        tournament.ToXml(tournamentXml);
                        tournamentsXml.Add(tournamentXml);
                    }
                    root.Add(tournamentsXml);

                    // Derived from the same player and racket data that TryLoad recomputes after
                    // reading the file.
                    root.SetIntAttribute("hack_check", this.HackCheck);

                    doc.Add(root);

                    // FileMode.Create truncates the old save, which is why the backup copy is made
                    // first.
                    using (Stream f = container.OpenFile(SAVE_FILE,
                        FileMode.Create))
                    {
                        doc.Save(f);
                        f.Close();
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            // Cleared on every path, including a null container or a write that threw, so later
            // saves are not blocked.
            this.savePending = false;
        }

        /// <summary>
        /// Sum of the player's and the racket manager's values. TryLoad accepts a save only when
        /// this equals the stored hack_check.
        /// </summary>
        public int HackCheck
        {
            get
            {
                int check = this.playerData.HackCheck + this.racketUnlockManager.HackCheck;
                return check;
            }
        }
        
        /// <summary>
        /// Returns true only when the file exists, parses and the recomputed HackCheck matches. Any
        /// exception, such as from a missing AIPlayers or Tournaments element, gives false. Fields
        /// are overwritten while reading, so a rejected file leaves its data in place until the
        /// next TryLoad or Init overwrites it.
        /// </summary>
        private Boolean TryLoad(StorageContainer container, String fileName)
        {
            try
            {
                if (container.FileExists(fileName))
                {
                    using (Stream f = container.OpenFile(fileName,
                    FileMode.Open))
                    {
                        XDocument doc = XDocument.Load(f);

                        XElement playerDataXml = doc.Root.Element("Player");
                        this.playerData.FromXml(playerDataXml);

                        this.SelectedRacket =
                            RacketDefinitionManager.Instance.GetDefinition(
                            doc.Root.GetAttribute("racket"));
                        
                        XElement racketUnlockXml = doc.Root.Element("RacketUnlock");
                        // The RacketUnlock element is optional. Without it, the unlock state stays
                        // as it was before the load.
                        if (racketUnlockXml != null)
                        {
                            this.racketUnlockManager.ParseXml(racketUnlockXml);
                        }

                        XElement aiPlayersXml = doc.Root.Element("AIPlayers");
                        this.aiPlayers.Clear();
                        foreach (XElement aiPlayerXml in aiPlayersXml.Elements("AIPlayer"))
                        {
                            this.aiPlayers.Add(AICareerPlayer.FromXml(aiPlayerXml));
                        }

                        this.nextTrainingRival = GetAIPlayer(doc.Root.ParseIntAttribute("training_rival"));

                        XElement tournamentsXml = doc.Root.Element("Tournaments");
                        this.availableTournaments.Clear();
                        // Every child element is passed to ParseXml, and children that yield null
                        // are skipped.
                        foreach (XElement tournamentXml in tournamentsXml.Elements())
                        {
                            TournamentEvent tournament = TournamentEvent.ParseXml(tournamentXml);
                            if (tournament != null)
                            {
                                this.availableTournaments.Add(tournament);
                            }
                        }

                        // Rebuilds the rankings from the newly loaded player and AI players.
                        this.rankingData.PrepareRankings();


                        int hackCheck = doc.Root.ParseIntAttribute("hack_check");
                        if (this.HackCheck == hackCheck)
                        {
                            // Partner games bought since the save grant their rackets once the
                            // checksum has passed.
                            this.racketUnlockManager.AddCrossPromotionRackets();
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Starts a new career. The AI players, player and rackets are set up before
        /// rankingData.Init. UpdateTrainingRival runs after it because it indexes
        /// rankingData.Rankings.
        /// </summary>
        private void Init()
        {
            this.InitAIPlayers();
            // A new player, so nothing read from a rejected save is kept.
            this.playerData = new PlayerData(this.playerIndex);
            this.playerData.Init();
            this.racketUnlockManager.Init();
            // Replaces the definition 0 set in the constructor.
            this.selectedRacket = RacketDefinitionManager.Instance.DefaultRacket;
            this.rankingData.Init();

            this.UpdateTrainingRival();
            this.GenerateTournaments();
        }

        /// <summary>
        /// Deletes the save and its backup through a write access. CareerData objects already in
        /// memory are not changed.
        /// </summary>
        public static void ResetData(PlayerIndex playerIndex)
        {
            StorageManager.Instance.Exec(playerIndex, ResetData, null, StorageManager.IOType.Write);
        }

        /// <summary>
        /// Exceptions are swallowed, so a file can remain if deleting it throws.
        /// </summary>
        private static void ResetData(StorageContainer container, object parameters)
        {
            if (container != null)
            {
                try
                {
                    if (container.FileExists(SAVE_FILE))
                    {
                        container.DeleteFile(SAVE_FILE);
                    }

                    if (container.FileExists(BACKUP_FILE))
                    {
                        container.DeleteFile(BACKUP_FILE);
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// The human player's career record, ranked alongside the AI players through IRankedPlayer.
        /// Name and avatar are read from the profile at playerIndex.
        /// </summary>
        public class PlayerData : IRankedPlayer, ICharacterDefinition
        {
            private int rankPoints;
            public int RankPoints
            {
                get { return rankPoints; }
            }            

            /// <summary>
            /// Holds only the most recent increment, not a running total.
            /// </summary>
            private int rankPointsVariation;
            public int RankPointsVariation
            {
                get { return rankPointsVariation; }
            }

            /// <summary>
            /// Null until Init or FromXml runs, and every skill method dereferences it.
            /// </summary>
            private PlayerSkills currentSkills;
            public PlayerSkills CurrentSkills
            {
                get { return currentSkills; }
            }

            private int skillPoints;
            public int SkillPoints
            {
                get { return skillPoints; }
            }

            /// <summary>
            /// PlayerData never changes either rank itself. Both are assigned through the public
            /// setters and saved with the rest.
            /// </summary>
            private int previousRank;
            public int PreviousRank
            {
                get { return previousRank; }
                set { previousRank = value; }
            }

            private int currentRank;
            public int CurrentRank
            {
                get { return currentRank; }
                set { currentRank = value; }
            }

            public bool IsAI
            {
                get { return false; }
            }

            private int matchesDone;
            public int MatchesDone
            {
                get { return matchesDone; }
            }

            public String Name
            {
                get { return Quasar.GameUtils.Player.Player.GetPlayerName(playerIndex); }
            }

            private PlayerIndex playerIndex;

            /// <summary>
            /// Example: 100 rank points, 3 skill points, rank 12 and 8 matches give 100*3*5 +
            /// 12*2*8 = 1500 + 192 = 1692. Editing any of these values in the file without matching
            /// hack_check makes TryLoad reject it.
            /// </summary>
            public int HackCheck
            {
	            get 
	        { 
		        int hackCheck =  this.rankPoints * this.skillPoints * 5 + this.currentRank * 2 * this.matchesDone;
                return hackCheck;
	        }
            }

            public PlayerData(PlayerIndex playerIndex)
            {
                this.playerIndex = playerIndex;             
            }

            /// <summary>
            /// Adds to the total and records this call's amount as the latest variation.
            /// </summary>
            public void IncPoints(int points)
            {
                this.rankPoints += points;
                this.rankPointsVariation = points;
            }

            public void IncMatchesDone()
            {
                this.matchesDone ++; 
            }

            /// <summary>
            /// Adds every match of a tournament at once.
            /// </summary>
            public void IncMatchesDone(int matches)
            {
            	this.matchesDone += matches;
            }

            /// <summary>
            /// The unspent total is clamped with bounds 0 and CareerMaxSkillPoints minus the levels
            /// already assigned. If the cap were 20 with 15 levels assigned, adding 8 to 0 unspent
            /// points would leave 5.
            /// </summary>
            public void AddSkillPoints(int amount)
            {
                this.skillPoints += amount;
                this.skillPoints = GameMath.Clamp(
                    0, GameGlobals.CareerMaxSkillPoints - this.currentSkills.TotalSkillPoints, this.skillPoints);
            }

            /// <summary>
            /// Spends one point to raise a category by one level. Returns false and changes nothing
            /// when no points remain or the level is already CareerMaxSkillValue.
            /// </summary>
            public Boolean UseSkillPoint(SkillCategories category)
            {
                int level = this.currentSkills.GetLevel(category);

                if (skillPoints > 0)
                {
                    if (level < GameGlobals.CareerMaxSkillValue)
                    {
                        skillPoints--;
                        this.currentSkills.SetLevel(category, level + 1);
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Moves every assigned level back into the unspent pool and sets each category, up to
            /// SkillCategories.Count, to 0.
            /// </summary>
            public void RecoverAllSkillPoints()
            {
                for (int i = 0; i < (int)SkillCategories.Count; i++)
                {
                    this.skillPoints += this.currentSkills.GetLevel((SkillCategories)i);
                    this.currentSkills.SetLevel((SkillCategories)i, 0);
                }
            }

            /// <summary>
            /// Returns one level of a category to the pool. Returns false when that level is
            /// already 0.
            /// </summary>
            public Boolean RecoverSkillPoint(SkillCategories category)
            {
                int level = this.currentSkills.GetLevel(category);

                if (level > 0)
                {
                    this.currentSkills.SetLevel(category, level - 1);
                    this.skillPoints++;

                    return true;
                }

                return false;
            }

            /// <summary>
            /// Gives a fresh career a new PlayerSkills. Other counters keep their default of 0
            /// because CareerData.Init builds a new PlayerData first.
            /// </summary>
            public void Init()
            {
                this.currentSkills = new PlayerSkills();
            }

            /// <summary>
            /// Attribute names must match those written by ToXml. A missing attribute gets whatever
            /// ParseIntAttribute returns for it.
            /// </summary>
            public void FromXml(XElement xe)
            {                
                this.skillPoints = xe.ParseIntAttribute("skillPoints");
                this.rankPoints = xe.ParseIntAttribute("rankPoints");
                this.matchesDone = xe.ParseIntAttribute("matches_done");
                this.rankPointsVariation = xe.ParseIntAttribute("rankPointsVariation");
                this.currentRank = xe.ParseIntAttribute("rank");
                this.previousRank = xe.ParseIntAttribute("previousRank");

                // Replaces the skills object, so the skill methods work after a load without Init.
                this.currentSkills = PlayerSkills.ParseXml(xe.Element("Skills"));                
            }

            public void ToXml(XElement xe)
            {
                xe.SetIntAttribute("skillPoints", this.skillPoints);
                xe.SetIntAttribute("matches_done", this.matchesDone);
                xe.SetIntAttribute("rankPoints", this.rankPoints);
                xe.SetIntAttribute("rankPointsVariation", this.rankPointsVariation);               
                xe.SetIntAttribute("rank", this.currentRank);
                xe.SetIntAttribute("previousRank", this.previousRank);

                XElement skillsXml = new XElement("Skills");
                this.currentSkills.ToXml(skillsXml);
                xe.Add(skillsXml);
            }


            /// <summary>
            /// Read from the profile on each access and never written to the career file.
            /// </summary>
            public AvatarDescription AvatarDescription
            {
                get { return AvatarUtils.GetAvatarDescription(this.playerIndex); }
            }
        }
    }
}
