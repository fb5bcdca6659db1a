/*
 * These tests run the tennis career mode end to end. StartCareer builds a fresh career, PlayRound
 * drives each round through GameManager and hands every point to one side, and the tests then
 * check the career state, the XML saves on disk and what reloading them gives. Snapshot turns a
 * career into text, so one string comparison can match a saved career against a reloaded one. The
 * tests share static state: Guide's bought flag, GameManager's current game, the platform and
 * cross-promotion singletons, and the save files in pad One's folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Stage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Quasar;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.XBLIG.CrossPromotion;
using Quasar.GameUtils.XBLIG.Game;
using Xunit;

namespace AvatarTennis.Tests
{
    /// <summary>
    /// xUnit makes a new instance for every test and calls Dispose after each one, so this is where
    /// global state a test changed gets put back.
    /// </summary>
    public class CareerTests : IDisposable
    {
        public void Dispose()
        {
            // The bought flag is global, and it decides whether saves reach disk. If a test left
            // it set, the next test would start as a bought game, and the first test's "not saved"
            // check would fail.
            Guide.SetBought(false);
        }

        internal static string SaveFile(string name)
        {
            // Saves are kept per player. The path is the storage folder, then pad One's player
            // name, then the file name, so the tests read and edit the same files that CareerData
            // writes.
            return Path.Combine(StorageManager.Folder, Quasar.GameUtils.Player.Player.GetPlayerName(PlayerIndex.One), name);
        }

        /// <summary>
        /// Starts the game on pad One as the program and the title screen do, with no career saved,
        /// and opens the career as the main menu does.
        /// </summary>
        private static TennisPersistentGameData StartCareer(bool bought)
        {
            // Resetting pad One's saved career first means LoadCareer below finds nothing and
            // builds a new career, instead of loading one a previous test left behind.
            CareerData.ResetData(PlayerIndex.One);
            StorageManager.Instance.SaveEnabled = true;
            // The platform and cross-promotion singletons last for the whole test run. The null
            // checks initialise them only the first time.
            if (PlatformInterface.Instance == null)
            {
                XBLIGPlatformInterface.Init(new XNAGame());
            }

            if (CrossPromotionManager.Instance == null)
            {
                CrossPromotionManager.Init();
            }

            // Whether the game counts as bought decides whether Save writes anything, as the first
            // test checks.
            Guide.SetBought(bought);
            // The order matters. Clearing drops any game from an earlier test, the setup must be
            // set before StartGame, and StartGame creates the persistent data that the next line
            // casts.
            GameManager.Clear();
            GameManager.SetSetup(new TennisGameSetup(PlayerIndex.One));
            GameManager.StartGame();
            TennisPersistentGameData data = (TennisPersistentGameData)GameManager.PersistentData;
            // With the save reset above, this produces a brand-new career.
            data.LoadCareer();
            return data;
        }

        /// <summary>
        /// Loads and starts the prepared round as the loading section does, lets the home player win
        /// or lose every point, and steps the stage until the match has finished.
        /// </summary>
        private static Stage PlayRound(bool homeWins)
        {
            // The next round must be prepared before its stage is loaded. LoadStage and StartGame
            // then do what the loading section would.
            GameManager.PrepareNextRound();
            Stage stage = (Stage)GameManager.CurrentGame.LoadStage();
            GameManager.CurrentGame.StartGame();
            Team winner = homeWins ? Team.Home : Team.Away;
            while (stage.MatchLogic.PointResult != MatchLogic.PointResults.Match)
            {
                // Serving and returning are decided per point. The call names the server's side
                // when the server is the chosen winner and the returner's side otherwise, so the
                // same team takes every point until the result becomes Match.
                stage.MatchLogic.OnPoint(stage.MatchLogic.ServingTeam == winner ? ServiceSide.Service : ServiceSide.Returner);
            }

            // Deciding the last point does not finish the match. Stepping the stage afterwards,
            // bounded by 1000, lets the end-of-match handling run before the callers check the
            // career and the save files.
            LogicTests.PlayToEnd(stage, 1000);
            return stage;
        }

        /// <summary>Everything a save holds, as text.</summary>
        private static string Snapshot(CareerData career)
        {
            // The first line holds the player's counters, ranks, selected racket and next training
            // rival, so a reload that drops any of them changes the text.
            CareerData.PlayerData player = career.Player;
            StringBuilder text = new StringBuilder();
            text.AppendFormat("{0} {1} {2} {3} {4} {5} {6} {7}\n", player.RankPoints, player.RankPointsVariation, player.SkillPoints,
                player.MatchesDone, player.CurrentRank, player.PreviousRank, career.SelectedRacket.Id, career.NextTrainingRival.Id);
            // Skill levels are written in category order, from 0 up to Count.
            for (int i = 0; i < (int)SkillCategories.Count; i++)
            {
                text.Append(player.CurrentSkills.GetLevel((SkillCategories)i)).Append(' ');
            }

            foreach (RacketDefinition racket in RacketDefinitionManager.Instance.Rackets)
            {
                // Only unlocked rackets add their id, so the text shows exactly the unlocked set.
                text.Append(career.RacketUnlockManager.IsUnlocked(racket) ? racket.Id + " " : "");
            }

            foreach (AICareerPlayer ai in career.AIPlayers)
            {
                text.AppendFormat("\n{0} {1} {2} {3} {4}", ai.Id, ai.RankPoints, ai.RankPointsVariation, ai.CurrentRank, ai.PreviousRank);
            }

            foreach (TournamentEvent t in career.AvailableTournaments)
            {
                text.AppendFormat("\n{0} {1} {2} {3} {4} {5} {6}:", t.Name, t.Matches, t.Stadium.ID, t.MinRanking, t.PrizeRankPoints, t.AIDifficulty, t.ThumbnailSeed);
                // Rivals are listed by id in the event's own order, so a reload that shuffled them
                // would also differ.
                text.Append(string.Join(",", t.AIPlayers.Select(a => a.Id)));
            }

            return text.ToString();
        }

        [Fact]
        public void NewCareerStartsLastWithFourTournamentsAndIsSavedOnlyWhenBought()
        {
            CareerData career = StartCareer(false).CareerData;

            // There is one career AI per character definition. The new player starts behind all of
            // them, so with 20 rivals the rank is 20 and the points are 0.
            int ais = CareerAIPlayerDefinitionManager.Instance.Characters.Count;
            Assert.Equal(ais, career.AIPlayers.Count);
            Assert.Equal(ais, career.PlayerRank);
            Assert.Equal(0, career.Player.RankPoints);
            Assert.Same(RacketDefinitionManager.Instance.DefaultRacket, career.SelectedRacket);
            Assert.NotNull(career.NextTrainingRival);
            Assert.Equal(4, career.AvailableTournaments.Count);
            foreach (TournamentEvent t in career.AvailableTournaments)
            {
                // One different rival for each match, all inside the event's ranking window.
                Assert.Equal(t.Matches, t.AIPlayers.Distinct().Count());
                // A negative MinRanking means the event has no ranking limit. Otherwise every
                // rival must currently rank at or above that position, for example rank 5 or
                // better when MinRanking is 5.
                Assert.All(t.AIPlayers, a => Assert.True(t.MinRanking < 0 || career.AIPlayers.First(p => p.Definition == a).CurrentRank <= t.MinRanking));
            }

            // Only the open event takes the last-ranked player.
            Assert.True(career.CanPlayInTournament(career.AvailableTournaments[0]));
            Assert.False(career.CanPlayInTournament(career.AvailableTournaments[3]));

            // The same Save(true) call writes nothing while the game is not bought, and writes
            // career_data.xml once it is.
            career.Save(true);
            Assert.False(File.Exists(SaveFile("career_data.xml")));
            Guide.SetBought(true);
            career.Save(true);
            Assert.True(File.Exists(SaveFile("career_data.xml")));
        }

        [Fact]
        public void WonTournamentAddsPointsReSortsTheRankingsAndSurvivesAReload()
        {
            TennisPersistentGameData data = StartCareer(true);
            CareerData career = data.CareerData;
            // Tournament 0 is the open event, the one a last-ranked player may enter.
            TournamentEvent open = career.AvailableTournaments[0];
            // The rank before the event is kept so the update can be checked against the player's
            // previous rank.
            int rank = career.PlayerRank;

            // As the tournament screens do: the first round is prepared, and after a won match
            // that does not end the event the next one is prepared and the round cleared.
            data.PrepareTournament(open);
            data.PrepareNextRound();
            for (int match = 0; match < open.Matches; match++)
            {
                Stage stage = PlayRound(true);
                // The away player of round n is rival n of the event, so the rounds follow the
                // event's rival list in order.
                Assert.Equal(open.AIPlayers[match].Name, stage.GetPlayer(Team.Away, DoublesPlayer.First).Selection.PlayerName);
                if (!data.TournamentProgress.TournamentFinished)
                {
                    data.PrepareNextRound();
                    GameManager.PersistentData.ClearRound();
                }
            }

            Assert.True(data.TournamentProgress.TournamentFinished);
            // Starting from 0 points, winning the event leaves exactly its prize. Skill points and
            // matches done go up by one for each won match.
            Assert.Equal(open.PrizeRankPoints, career.Player.RankPoints);
            Assert.Equal(open.Matches, career.Player.SkillPoints);
            Assert.Equal(open.Matches, career.Player.MatchesDone);
            Assert.Equal(rank, career.Player.PreviousRank);
            // The rank equals the number of rivals with strictly more points, so tying a rival
            // does not push the player down. With 5 rivals ahead, the rank is 5.
            Assert.Equal(career.AIPlayers.Count(a => a.RankPoints > career.Player.RankPoints), career.PlayerRank);
            Assert.Equal(career.PlayerRank, career.Player.CurrentRank);
            // A won tournament leaves the list of available events.
            Assert.DoesNotContain(open, career.AvailableTournaments);

            // The result was saved; a reload gives the same career.
            Assert.Equal(Snapshot(career), Snapshot(new CareerData(PlayerIndex.One)));

            // A partner game bought since the save unlocks its racket and keeps the career.
            PlayerCrossPromotion promotion = CrossPromotionManager.Instance.GetPlayerProgress(PlayerIndex.One);
            // The unlock goes into the shared cross-promotion progress after the save was written.
            // The finally block relocks it so later tests do not see the racket unlocked.
            promotion.UnlockGame("NinjaShowdown");
            try
            {
                CareerData reloaded = new CareerData(PlayerIndex.One);
                Assert.Equal(career.Player.RankPoints, reloaded.Player.RankPoints);
                Assert.True(reloaded.RacketUnlockManager.IsUnlocked(RacketDefinitionManager.Instance.GetDefinition("Katana")));
            }
            finally
            {
                promotion.GetGame("NinjaShowdown").Relock();
            }

            // A save naming a racket the game does not have keeps the first one.
            XDocument save = XDocument.Load(SaveFile("career_data.xml"));
            // The selected racket is stored as an attribute on the save's root. If its id matches
            // no definition, the loader falls back to definition 0.
            save.Root.SetAttributeValue("racket", "Gone");
            save.Save(SaveFile("career_data.xml"));
            Assert.Same(RacketDefinitionManager.Instance.GetDefinition(0), new CareerData(PlayerIndex.One).SelectedRacket);
        }

        [Fact]
        public void TamperedSaveFallsBackToTheBackupAndWithBothTamperedStartsAfresh()
        {
            TennisPersistentGameData data = StartCareer(true);
            CareerData career = data.CareerData;
            // This first written save is the state the fallback is expected to restore.
            career.Save(true);
            string first = Snapshot(career);

            // A lost training match is the next save; the first one becomes the backup.
            data.PrepareTrainingMatch(career.NextTrainingRival);
            data.PrepareNextRound();
            PlayRound(false);
            Assert.Equal(1, career.Player.MatchesDone);

            // The order matters. The main file is tampered with first, and the load returns the
            // first save's state from the backup. Then the backup is tampered with too, while the
            // main file is still damaged, and the load starts a new career with 0 matches and last
            // place.
            foreach (string file in new string[] { "career_data.xml", "career_backup.xml" })
            {
                XDocument save = XDocument.Load(SaveFile(file));
                // Changing a counter by hand is enough for the loader to reject that file.
                save.Root.Element("Player").SetAttributeValue("matches_done", 50);
                save.Save(SaveFile(file));
                CareerData loaded = new CareerData(PlayerIndex.One);
                if (file == "career_data.xml")
                {
                    Assert.Equal(first, Snapshot(loaded));
                }
                else
                {
                    Assert.Equal(0, loaded.Player.MatchesDone);
                    Assert.Equal(CareerAIPlayerDefinitionManager.Instance.Characters.Count, loaded.PlayerRank);
                }
            }
        }
    }
}
