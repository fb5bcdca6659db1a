/*
 * Drives the full game through the career screens by simulated pad presses, and checks both the
 * text output (lines such as "Screen:", "Focus:", "Dialog:", "HUD:") and the sections and controls
 * that RunUntil hands back. Each test starts from a reset career for pad One with the game bought,
 * enters the career from the main menu through ToCareer, and moves between hub entries with Open.
 * PlayMatch forces each point's result by calling the referee's serve, hit and bounce methods
 * whenever a point waits at its serve start, so a match ends with the chosen team winning. Saves
 * are checked by reading the XML career file back.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Sections;
using AvatarTennis.Template.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Sections;
using Xunit;

namespace AvatarTennis.Tests
{
    /// <summary>The career through its screens, bought and with no save; save and load paths are in CareerTests.</summary>
    public class CareerSectionTests : GameDriver
    {
        /// <summary>
        /// Each output line ends with this, so the EndsWith checks on the last line or two include
        /// it.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        public CareerSectionTests()
        {
            CareerData.ResetData(PlayerIndex.One);
            // Without this Guide.IsTrialMode stays true, since it is !bought || SimulateTrialMode.
            Guide.SetBought(true);
        }

        private static string SaveFile => CareerTests.SaveFile("career_data.xml");
        /// <summary>
        /// XDocument.Load reads the file on every use, so each check sees the latest save; it
        /// throws if no save has been written yet.
        /// </summary>
        private static XElement Saved => XDocument.Load(SaveFile).Root;
        /// <summary>
        /// The whole output so far; checks look at its end, or at the part after a length
        /// remembered earlier.
        /// </summary>
        private string Text => output.ToString();

        /// <summary>The first attribute of that name in the save: the player's come first.</summary>
        private static int SavedPlayer(string name) => (int)Saved.Descendants().Select(e => e.Attribute(name)).First(a => a != null);

        /// <summary>The main menu of the full game has Career first.</summary>
        private CareerData ToCareer()
        {
            ToMainMenu();
            Press(Buttons.A);
            RunUntil<CareerSection>();
            return Data.CareerData;
        }

        /// <summary>Moves the hub's focus to the entry and picks it.</summary>
        private T Open<T>(string entry) where T : GameSection
        {
            // Presses right until the last line is the wanted focus, at most four times, so an
            // entry that never gets focus fails with its name instead of looping; after Back from
            // Gym the hub is on Gym, so Rackets takes one press.
            for (int i = 0; !Text.EndsWith("Focus: " + entry + NL); i++)
            {
                Assert.True(i < 4, entry);
                Press(Buttons.DPadRight);
            }

            Press(Buttons.A);
            return RunUntil<T>();
        }

        /// <summary>The open event, first on the calendar, as its details show it.</summary>
        private string OpenTournament()
        {
            Open<CareerTournamentSelectSection>("Calendar");
            // The calendar focuses Training match first, so one right lands on the first
            // tournament.
            Press(Buttons.DPadRight, Buttons.A);
            return Details(RunUntil<CareerTournamentDetailsSection>());
        }

        private static string Details(GUISection section)
        {
            // Single fails unless the screen has exactly one DetailsControl; each line is title
            // and value joined by a space and trimmed, so a title "Matches" with value "2" gives
            // "Matches 2", and lines are joined by "; ".
            DetailsControl d = section.Layout.Controls.OfType<DetailsControl>().Single();
            return string.Join("; ", Enumerable.Range(0, d.LineCount).Select(i => (d.GetLineTitle(i) + " " + d.GetLineValue(i)).Trim()));
        }

        /// <summary>
        /// A fingerprint of the career's week: the training rival's id, then each available
        /// tournament's name with its AI players' ids, compared between the career in memory and
        /// the one loaded back.
        /// </summary>
        private static string Week(CareerData c) =>
            c.NextTrainingRival.Id + string.Join(",", c.AvailableTournaments.Select(t => t.Name + string.Join(" ", t.AIPlayers.Select(a => a.Id))));

        /// <summary>
        /// Runs the loaded match frame by frame to its end. Each point, as it starts, is refereed
        /// from the ball's events: the serve lands in its box, then bounces again (an ace) or is
        /// returned and bounces twice on the server's side.
        /// </summary>
        private Stage PlayMatch(Team winner)
        {
            RunUntil<StageSection>();
            Stage stage = CurrentStage;
            PointLogic referee = stage.PointLogic;
            // The frame bound makes a match that never finishes fail the test instead of hanging
            // it.
            for (int frame = 0; frame < 20000; frame++)
            {
                game.Tick(Frame);
                if (stage.IsFinished)
                    return stage;
                // Only frames where a playing match waits at a point's serve start are refereed;
                // all others just tick.
                if (stage.MatchState != Stage.MatchStates.Playing || referee.CurrentPlayState != PointLogic.PlayState.ServeStart)
                    continue;

                Team serving = stage.MatchLogic.ServingTeam;
                CourtSide server = referee.ServingSide;
                CourtSide receiver = Enums.OppositeSide(server);
                referee.PlayerServeHit(server, stage.GetPlayer(serving, DoublesPlayer.First));
                // A serve from the left lateral side lands in ServiceRight on the receiver's side,
                // one from the right in ServiceLeft.
                referee.BallBounce(stage.MatchLogic.ServeLateral == LateralSide.Left ? CourtArea.ServiceRight : CourtArea.ServiceLeft, receiver);
                if (serving != winner)
                {
                    referee.PlayerHitBall(receiver, stage.GetPlayer(winner, DoublesPlayer.First));
                    referee.BallBounce(CourtArea.StandardArea, server);
                }

                // With Home to win: if Home serves, this is the serve's second bounce on Away's
                // side; if Away serves, Home's return bounces twice on Away's side.
                referee.BallBounce(CourtArea.StandardArea, serving == winner ? receiver : server);
            }

            throw new Xunit.Sdk.XunitException("The match did not end.");
        }

        [Fact]
        public void HubMakesTheStartersCareerOpensItsFourScreensAndLoadsTheSavedOne()
        {
            CareerData career = ToCareer();
            Assert.Equal(PlayerIndex.One, career.PlayerIndex);
            // PlayerRank counts from zero (screens show it plus one), so equal to the number of AI
            // players means the new player is last.
            Assert.Equal(career.AIPlayers.Count, career.PlayerRank);
            Assert.False(File.Exists(SaveFile));

            // Each entry opens its screen, whose Back returns to the hub on that entry.
            string[] entries = { "Calendar", "Calendar", "Gym", "Gym", "Rackets", "Rackets", "Ranking", "Rankings" };
            // Entries come in pairs of hub entry and the name its screen reports; Ranking opens a
            // screen called Rankings.
            for (int i = 0; i < entries.Length; i += 2)
            {
                // Remembering the length lets the next check look only at what opening this screen
                // printed.
                int shown = Text.Length;
                // Open takes any section, so this checks that the hub was left.
                Assert.IsNotType<CareerSection>(Open<GameSection>(entries[i]));
                Assert.Contains("Screen: " + entries[i + 1] + NL, Text.Substring(shown));
                Press(Buttons.B);
                RunUntil<CareerSection>();
                Assert.EndsWith("Screen: Career" + NL + "Focus: " + entries[i] + NL, Text);
            }

            Press(Buttons.B);
            RunUntil<MainMenuSection>();

            // Leaving the gym saved the career; Career loads it again.
            Assert.True(File.Exists(SaveFile));
            Press(Buttons.A);
            RunUntil<CareerSection>();
            // A new object with an equal week fingerprint shows the career was read back from the
            // save.
            Assert.NotSame(career, Data.CareerData);
            Assert.Equal(Week(career), Week(Data.CareerData));
            Assert.EndsWith("Focus: Calendar" + NL, Text);
        }

        [Fact]
        public void CalendarOffersTrainingThenTheTournamentsAndRefusesOnesAboveThePlayersRank()
        {
            CareerData career = ToCareer();
            Open<CareerTournamentSelectSection>("Calendar");
            Assert.EndsWith("Screen: Calendar" + NL + "Focus: Training match" + NL, Text);
            // Each right press moves to the next tournament in the order of AvailableTournaments.
            foreach (TournamentEvent t in career.AvailableTournaments)
            {
                Press(Buttons.DPadRight);
                Assert.EndsWith("Focus: " + t.Name + NL, Text);
            }

            // A on the last tournament focused opens the refusal dialog for a player at the bottom
            // of the ranking.
            Press(Buttons.A);
            Assert.EndsWith("Dialog: Tournament not available | Your ranking is too low for this tournament. Win more matches to climb the ranking. | OK" + NL, Text);
            // A closes the dialog and B leaves the calendar.
            Press(Buttons.A, Buttons.B);
            RunUntil<CareerSection>();

            // At the lowest place the Invitational admits, it opens and asks for that place.
            TournamentEvent invitational = career.AvailableTournaments[1];
            // Adding one point more than the entry at index MinRanking holds and sorting again
            // moves the player up to that index, as the next assertion checks.
            career.Player.IncPoints(career.RankingData.Rankings[invitational.MinRanking].RankPoints + 1);
            career.RankingData.SortRankings();
            Assert.Equal(invitational.MinRanking, career.PlayerRank);
            Open<CareerTournamentSelectSection>("Calendar");
            // Two rights from Training match reach the second tournament, the Invitational.
            Press(Buttons.DPadRight, Buttons.DPadRight, Buttons.A);
            // The required ranking is shown as MinRanking plus one, the same way the player's rank
            // is shown.
            Assert.Contains("; Ranking required " + (career.PlayerRank + 1) + ";", Details(RunUntil<CareerTournamentDetailsSection>()));
        }

        [Fact]
        public void TournamentPlaysItsMatchesInTurnThenShowsTheResultsMovesTheWeekOnAndSaves()
        {
            CareerData career = ToCareer();
            TournamentEvent open = career.AvailableTournaments[0];
            int rank = career.PlayerRank;
            Assert.Equal(open.Name + "; Matches 2; Games per set 2; Difficulty Easy; Reward 16 rank points", OpenTournament());
            Press(Buttons.A);
            // The player is Home; each match's Away player is the next AI player of the event, in
            // order.
            for (int match = 0; match < open.Matches; match++)
            {
                RunUntil<LoadingSection>();
                Assert.Equal(open.AIPlayers[match].Name, PlayMatch(Team.Home).GetPlayer(Team.Away, DoublesPlayer.First).Selection.PlayerName);
                Assert.StartsWith("Winner Player1; Loser " + open.AIPlayers[match].Name, Details(RunUntil<MatchResultsSection>()));
                Press(Buttons.A);
            }

            // The rank shown is taken after the reward, as PlayerRank plus one.
            Assert.Equal(open.Name + "; 1st place; 2 Matches played; 2 Victories; Reward 16 rank points; Current rank #" + (career.PlayerRank + 1),
                Details(RunUntil<CareerTournamentResultsSection>()));
            Press(Buttons.A);
            RunUntil<CareerSection>();
            // Closing the results moves to week 1, drops the played event and keeps the rank held
            // before as PreviousRank; 16 saved points equal the reward, so the player started with
            // none.
            Assert.Equal(1, career.CurrentWeek);
            Assert.DoesNotContain(open, career.AvailableTournaments);
            Assert.Equal(rank, career.Player.PreviousRank);
            Assert.Equal(16, SavedPlayer("rankPoints"));
            Assert.Equal(career.PlayerRank, SavedPlayer("rank"));
        }

        [Fact]
        public void TournamentEndsAtTheFirstLossWithThePrizeHalvedForEachMatchNotWon()
        {
            CareerData career = ToCareer();
            CareerAIPlayerDefinition first = career.AvailableTournaments[0].AIPlayers[0];
            OpenTournament();
            Press(Buttons.A);
            RunUntil<LoadingSection>();
            // Away wins the first match, so the tournament stops after it.
            PlayMatch(Team.Away);
            Assert.Contains("Winner " + first.Name, Details(RunUntil<MatchResultsSection>()));
            Press(Buttons.A);
            Assert.Contains("; 3rd place; 1 Matches played; 0 Victories;", Details(RunUntil<CareerTournamentResultsSection>()));
            // The prize halves for each of the two matches not won: 16 / 2 / 2 = 4.
            Assert.Equal(4, career.Player.RankPoints);
            // A tournament match gives no skill points, unlike the training win below, which gives
            // one.
            Assert.Equal(0, career.Player.SkillPoints);
            Assert.Equal(1, career.CurrentWeek);
        }

        [Fact]
        public void TrainingMatchGivesSkillPointsAndANewRivalAndItsSaveWaitsForTheMatchToEnd()
        {
            CareerData career = ToCareer();
            AICareerPlayer rival = career.NextTrainingRival;
            Open<CareerTournamentSelectSection>("Calendar");
            Press(Buttons.A);
            // The rival's place reads as in the rankings list.
            Assert.Equal("Name " + rival.Name + "; Ranking #" + (career.RankingData.Rankings.IndexOf(rival) + 1), Details(RunUntil<CareerTrainingMatchDetailsSection>()));
            Press(Buttons.A);
            RunUntil<LoadingSection>();
            Assert.Equal(rival.Name, PlayMatch(Team.Home).GetPlayer(Team.Away, DoublesPlayer.First).Selection.PlayerName);
            Assert.Equal(1, career.Player.SkillPoints);
            Assert.Equal(1, career.Player.MatchesDone);

            // The save posted at the match's end waits while the match's screen is up.
            Assert.IsType<StageSection>(game.CurrentGameSection);
            Assert.False(File.Exists(SaveFile));
            // Reaching the results screen lets the posted save run, so the file now holds the
            // skill point and the next rival's id.
            Assert.EndsWith("New skill points! Visit the gym.", Details(RunUntil<MatchResultsSection>()));
            Assert.Equal(1, SavedPlayer("skillPoints"));
            Assert.Equal(career.NextTrainingRival.Id, (int)Saved.Attribute("training_rival"));
            Press(Buttons.A);
            RunUntil<CareerSection>();

            // It does not hold up the saves that follow.
            Open<CareerGymSection>("Gym");
            // One right spends the point on the first skill, speed, and B leaves and saves; speed
            // 1 in the file shows this save was written as well.
            Press(Buttons.DPadRight, Buttons.B);
            RunUntil<CareerSection>();
            Assert.Equal(1, SavedPlayer("speed"));
        }

        [Fact]
        public void GymSpendsSkillPointsTakesThemBackAndResetsThemAndLeavingSaves()
        {
            ToCareer().Player.AddSkillPoints(3);
            PlayerSkillsControl skills = Open<CareerGymSection>("Gym").Layout.Controls.OfType<PlayerSkillsControl>().Single();
            // The five skill levels in SkillCategories order, then the points left, such as "2 1 0
            // 0 0 / 0".
            Func<string> levels = () => string.Join(" ", Enumerable.Range(0, 5).Select(i => skills.GetSkillValue((SkillCategories)i))) + " / " + skills.RemainingPoints;
            // Two rights raise speed to 2, down moves to power, the first A adds its last point
            // and the second A finds none left.
            Press(Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadDown, Buttons.A, Buttons.A);
            Assert.Equal("2 1 0 0 0 / 0", levels());
            Assert.EndsWith("HUD: Points left: | 0" + NL + "HUD: power | 1" + NL, Text);
            // The first left takes power's point back; the second, with power at zero, changes
            // nothing.
            Press(Buttons.DPadLeft, Buttons.DPadLeft);
            Assert.Equal("2 0 0 0 0 / 1", levels());
            Press(Buttons.B);
            RunUntil<CareerSection>();
            Assert.Equal(2, SavedPlayer("speed"));

            // Start gives back every point, the saved levels too.
            skills = Open<CareerGymSection>("Gym").Layout.Controls.OfType<PlayerSkillsControl>().Single();
            // All three points come back, including the speed 2 already in the save.
            Press(Buttons.Start);
            Assert.Equal("0 0 0 0 0 / 3", levels());
            // Two downs reach the third skill and right spends a point there; Back leaves and
            // saves like B, so accuracy is the third skill.
            Press(Buttons.DPadDown, Buttons.DPadDown, Buttons.DPadRight, Buttons.Back);
            RunUntil<CareerSection>();
            Assert.Equal(2, SavedPlayer("skillPoints"));
            Assert.Equal(0, SavedPlayer("speed"));
            Assert.Equal(1, SavedPlayer("accuracy"));
        }

        [Fact]
        public void RacketsSayWhyLockedOnesAreLockedAndTheChosenOneIsSaved()
        {
            CareerData career = ToCareer();
            career.RacketUnlockManager.CheckRank(49); // as a tournament ending at rank #50 does
            Open<CareerRacketSection>("Rackets");
            Press(Buttons.DPadRight);
            Assert.EndsWith("HUD: Featherlight | speed | +8 | power | -3" + NL, Text);
            // The racket after Featherlight needs rank #40, which a player at index 49 (#50) has
            // not reached.
            Press(Buttons.DPadRight, Buttons.A);
            Assert.EndsWith("Dialog: Racket locked | Reach rank #40 in the career to unlock this racket. | OK" + NL, Text);
            // A closes the dialog; three downs reach a racket that only a code unlocks.
            Press(Buttons.A, Buttons.DPadDown, Buttons.DPadDown, Buttons.DPadDown, Buttons.A);
            Assert.EndsWith("Dialog: Racket locked | Enter a code from Avatar Farm Online in Extras > Bonus content to unlock this racket. | OK" + NL, Text);
            Press(Buttons.A);
            // Picking a locked racket leaves the selection at Standard.
            Assert.Equal("Standard", career.SelectedRacket.Id);

            // Three ups and a right return to Featherlight; A picks it and goes back to the hub,
            // which saves the choice.
            Press(Buttons.DPadUp, Buttons.DPadUp, Buttons.DPadUp, Buttons.DPadRight, Buttons.A);
            RunUntil<CareerSection>();
            Assert.Equal("Featherlight", career.SelectedRacket.Id);
            Assert.Equal("Featherlight", (string)Saved.Attribute("racket"));
        }

        [Fact]
        public void RankingsOpenOnThePlayersRowScrollPageAndJumpBackToIt()
        {
            CareerData career = ToCareer();
            RankingsList list = Open<CareerRankingsSection>("Ranking").Layout.Controls.OfType<RankingsList>().Single();
            int page = RankingsList.ScoresPerPage;
            // The list opens on its last page, where the player stands last: with N rankings and a
            // page of P rows, BaseIndex is N − P.
            int last = career.RankingData.Rankings.Count - page;
            Assert.Equal(last, list.BaseIndex);
            Assert.Same(career.Player, list.GetEntries().Last());

            // Down on the last page cannot scroll further, while Up scrolls one row.
            Press(Buttons.DPadDown);
            Assert.Equal(last, list.BaseIndex);
            Press(Buttons.DPadUp);
            Assert.Equal(last - 1, list.BaseIndex);
            // A shoulder press scrolls a whole page.
            Press(Buttons.LeftShoulder);
            Assert.Equal(last - 1 - page, list.BaseIndex);
            // Five more pages reach the top; the following RightShoulder landing exactly one page
            // down shows the list stopped at index zero.
            Press(Buttons.LeftShoulder, Buttons.LeftShoulder, Buttons.LeftShoulder, Buttons.LeftShoulder, Buttons.LeftShoulder);
            Assert.Same(career.RankingData.Rankings[0], list.GetEntries()[0]);
            Press(Buttons.RightShoulder);
            Assert.Equal(page, list.BaseIndex);
            // A jumps back to the page that ends on the player.
            Press(Buttons.A);
            Assert.Equal(last, list.BaseIndex);
            Press(Buttons.B);
            RunUntil<CareerSection>();
        }
    }
}
