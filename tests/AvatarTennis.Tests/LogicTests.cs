using System;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Stage;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Logic.Mode;
using Xunit;

namespace AvatarTennis.Tests
{
    public class LogicTests
    {
        /// <summary>
        /// Sets up an exhibition of AI players as the menus do (title screen, match type, player
        /// and stadium select), then loads and starts its stage as the loading section does.
        /// </summary>
        internal static Stage StartExhibition(MatchType matchType)
        {
            return StartExhibition(matchType, AIDifficulty.Hard, AIDifficulty.Hard);
        }

        internal static Stage StartExhibition(MatchType matchType, AIDifficulty homeLevel, AIDifficulty awayLevel)
        {
            GameManager.Clear();
            GameManager.SetSetup(new TennisGameSetup(PlayerIndex.One));
            GameManager.StartGame();
            TennisPersistentGameData data = (TennisPersistentGameData)GameManager.PersistentData;
            data.PrepareExhibition();
            data.ExhibitionSetup.MatchType = matchType;

            int players = matchType == MatchType.Singles ? 2 : 4;
            for (short id = 1; id <= players; id++)
            {
                FixedCharacterDefinition character = FixedCharacterDefinitionManager.Instance.GetDefinition(id);
                Team team = id <= players / 2 ? Team.Home : Team.Away;
                DoublesPlayer doublesPlayer = matchType == MatchType.Doubles && id % 2 == 0 ? DoublesPlayer.Second : DoublesPlayer.First;
                AIPlayerSelection selection = new AIPlayerSelection(character, team == Team.Home ? homeLevel : awayLevel, id, team, doublesPlayer);
                selection.SetInstance(new PlayerInstance(character, RacketDefinitionManager.Instance.DefaultRacket));
                data.ExhibitionSetup.AddSelection(selection);
            }

            data.ExhibitionSetup.Stadium = StadiumDefinitionManager.Instance.GetDefinition("TraditionalCourt");
            GameManager.PrepareNextRound();
            Stage stage = (Stage)GameManager.CurrentGame.LoadStage();
            GameManager.CurrentGame.StartGame();
            return stage;
        }

        /// <summary>Steps the stage until its game reports the finish.</summary>
        internal static void PlayToEnd(Stage stage, int maxSteps)
        {
            bool finished = false;
            GameManager.CurrentGame.OnStageFinished += delegate(IGameData g) { finished = true; };
            int steps = 0;
            while (!finished && steps < maxSteps)
            {
                stage.Update();
                steps++;
            }

            Assert.True(finished, "the match did not end in " + maxSteps + " steps");
        }

        /// <summary>
        /// Two AI players of lower levels can rally down the middle for ever, so the levels are
        /// ones that finish points: two hard players in singles, a strong pair against a weak one in
        /// doubles.
        /// </summary>
        [Theory]
        [InlineData(MatchType.Singles, AIDifficulty.Hard, AIDifficulty.Hard)]
        [InlineData(MatchType.Doubles, AIDifficulty.VeryHard, AIDifficulty.Easy)]
        public void ExhibitionBetweenAIPlayersEndsWithAWinnerAndAValidScore(MatchType matchType, AIDifficulty homeLevel, AIDifficulty awayLevel)
        {
            Stage stage = StartExhibition(matchType, homeLevel, awayLevel);
            Assert.Equal(matchType == MatchType.Singles ? 2 : 4, stage.Players.Count);

            PlayToEnd(stage, 150000);

            TennisGameData game = (TennisGameData)GameManager.CurrentGame;
            Assert.True(stage.IsFinished);
            Assert.NotNull(game.MatchResult);
            MatchResult result = game.MatchResult.Value;
            // One set of six games: the winner has the set, the loser none.
            Assert.Equal(game.WinnerTeam, result.GetWinner());
            Assert.Equal(1, Math.Max(result.HomeSets, result.AwaySets));
            Assert.Equal(0, Math.Min(result.HomeSets, result.AwaySets));
            int winnerGames = stage.MatchLogic.GetSetScore(game.WinnerTeam);
            int loserGames = stage.MatchLogic.GetSetScore(Enums.OppositeTeam(game.WinnerTeam));
            Assert.True((winnerGames == 6 && loserGames <= 4) || (winnerGames == 7 && (loserGames == 5 || loserGames == 6)),
                "set score " + winnerGames + "-" + loserGames);
        }

        [Fact]
        public void PredictedHeightWhereTheBallIsNowIsItsHeightInFlight()
        {
            Stage stage = StartExhibition(MatchType.Singles);
            bool hit = false;
            stage.Ball.OnBallHit += delegate { hit = true; };
            for (int step = 0; !hit; step++)
            {
                Assert.True(step < 2000, "nobody served");
                stage.Update();
            }

            // Half a metre down the serve's flight, before its first bounce.
            float hitHeight = stage.Ball.Position.Y;
            while (stage.Ball.Position.Y > hitHeight - 0.5f)
                stage.Update();

            // Time is taken as linear in distance, so the prediction is near the ball, not exact.
            Assert.Equal(0, stage.Ball.Bounces);
            float predicted = stage.Ball.GetPredictedHeight(0).Value;
            Assert.True(Math.Abs(predicted - stage.Ball.Position.Y) < Math.Abs(predicted - hitHeight),
                "predicted " + predicted + ", ball at " + stage.Ball.Position.Y + ", hit at " + hitHeight);
        }

        [Fact]
        public void ServeFaultsLetsAndDoubleFaultFollowTheRules()
        {
            PointLogic point = new PointLogic(MatchType.Singles);
            MatchLogic match = new MatchLogic(MatchType.Singles, 1, 6);
            point.OnPoint += match.OnPoint;
            string calls = "";
            point.OnFoul += delegate(bool second) { calls += second ? "double " : "fault "; };
            point.OnLet += delegate { calls += "let "; };
            point.OnPoint += delegate(ServiceSide side) { calls += side + " "; };

            // Home serves from the bottom right: the ball must land in the top court's left box.
            point.StartService(CourtSide.Bottom, LateralSide.Right);
            point.PlayerServeHit(CourtSide.Bottom, null);
            point.BallBounce(CourtArea.ServiceRight, CourtSide.Top);
            Assert.Equal("fault ", calls);

            // Second serve clips the net and lands in the box: a let, and still the second serve.
            point.StartService(CourtSide.Bottom, LateralSide.Right);
            point.PlayerServeHit(CourtSide.Bottom, null);
            point.BallHitNet();
            point.BallBounce(CourtArea.ServiceLeft, CourtSide.Top);
            Assert.Equal("fault let ", calls);

            // Over the net but long: the double fault gives the point to the receiver.
            point.StartService(CourtSide.Bottom, LateralSide.Right);
            point.PlayerServeHit(CourtSide.Bottom, null);
            point.BallHitNet();
            point.BallBounce(CourtArea.StandardArea, CourtSide.Top);
            Assert.Equal("fault let double Returner ", calls);
            Assert.Equal(1, match.GetGameScore(Team.Away));

            // The next point starts with a first serve again; a good serve that is not returned
            // wins it for the server.
            point.StartService(CourtSide.Bottom, LateralSide.Left);
            point.PlayerServeHit(CourtSide.Bottom, null);
            point.BallBounce(CourtArea.ServiceRight, CourtSide.Top);
            point.BallBounce(CourtArea.StandardArea, CourtSide.Top);
            Assert.Equal("fault let double Returner Service ", calls);
            Assert.Equal(1, match.GetGameScore(Team.Home));
        }

        [Fact]
        public void RallyPointGoesAgainstTheHitterWhoseBallLandsOutOrIsHitTwice()
        {
            PointLogic point = new PointLogic(MatchType.Singles);
            ServiceSide? last = null;
            point.OnPoint += delegate(ServiceSide side) { last = side; };

            // Return of serve, then the server's reply lands in the doubles alley: out in singles.
            point.StartService(CourtSide.Bottom, LateralSide.Right);
            point.PlayerServeHit(CourtSide.Bottom, null);
            point.BallBounce(CourtArea.ServiceLeft, CourtSide.Top);
            point.PlayerHitBall(CourtSide.Top, null);
            point.BallBounce(CourtArea.StandardArea, CourtSide.Bottom);
            point.PlayerHitBall(CourtSide.Bottom, null);
            Assert.Null(last);
            point.BallBounce(CourtArea.DoublesArea, CourtSide.Top);
            Assert.Equal(ServiceSide.Returner, last);

            // The server volleys the return, then touches it again from the same side.
            last = null;
            point.StartService(CourtSide.Bottom, LateralSide.Left);
            point.PlayerServeHit(CourtSide.Bottom, null);
            point.BallBounce(CourtArea.ServiceRight, CourtSide.Top);
            point.PlayerHitBall(CourtSide.Top, null);
            point.PlayerHitBall(CourtSide.Bottom, null);
            point.PlayerHitBall(CourtSide.Bottom, null);
            Assert.Equal(ServiceSide.Returner, last);
        }

        /// <summary>Plays points for one team until the game ends; returns how many it took.</summary>
        private static int WinGame(MatchLogic match, Team team)
        {
            int games = match.GetSetScore(team);
            int points = 0;
            while (match.GetSetScore(team) == games && match.PointResult != MatchLogic.PointResults.Match)
            {
                WinPoint(match, team);
                points++;
            }

            return points;
        }

        private static void WinPoint(MatchLogic match, Team team)
        {
            match.OnPoint(match.ServingTeam == team ? ServiceSide.Service : ServiceSide.Returner);
        }

        [Fact]
        public void GameNeedsTwoClearPointsPastDeuce()
        {
            MatchLogic match = new MatchLogic(MatchType.Singles, 1, 6);
            for (int i = 0; i < 3; i++)
            {
                WinPoint(match, Team.Home);
                WinPoint(match, Team.Away);
            }

            // Deuce, advantage home, deuce again, advantage home, game.
            WinPoint(match, Team.Home);
            WinPoint(match, Team.Away);
            WinPoint(match, Team.Home);
            Assert.Equal(0, match.GetSetScore(Team.Home));
            Assert.Equal(5, match.GetGameScore(Team.Home));
            WinPoint(match, Team.Home);
            Assert.Equal(1, match.GetSetScore(Team.Home));
            Assert.Equal(0, match.GetGameScore(Team.Home));
            Assert.Equal(Team.Away, match.ServingTeam);
            Assert.Equal(LateralSide.Right, match.ServeLateral);
        }

        [Fact]
        public void PlayersChangeEndsAfterEveryOddGame()
        {
            MatchLogic match = new MatchLogic(MatchType.Singles, 1, 6);
            string homeEnds = match.GetSide(Team.Home).ToString();
            for (int game = 0; game < 4; game++)
            {
                WinGame(match, game % 2 == 0 ? Team.Home : Team.Away);
                homeEnds += " " + match.GetSide(Team.Home);
                Assert.NotEqual(match.GetSide(Team.Home), match.GetSide(Team.Away));
            }

            Assert.Equal("Bottom Top Top Bottom Bottom", homeEnds);
        }

        [Fact]
        public void ANewSetStartsFromNoGames()
        {
            // Three sets of two games: two sets win the match.
            MatchLogic match = new MatchLogic(MatchType.Singles, 3, 2);
            WinGame(match, Team.Home);
            WinGame(match, Team.Home);
            Assert.Equal(MatchLogic.PointResults.Set, match.PointResult);
            Assert.Equal(1, match.GetMatchScore(Team.Home));
            Assert.Equal(0, match.GetSetScore(Team.Home));

            WinGame(match, Team.Home);
            Assert.Equal(1, match.GetSetScore(Team.Home));
            Assert.Equal(1, match.GetMatchScore(Team.Home));
            Assert.Equal(MatchLogic.PointResults.Game, match.PointResult);
        }

        [Fact]
        public void TieBreakRotatesServeChangesEndsAndIsWonByTwoPoints()
        {
            // Career matches: one set of two games, so the tie-break comes at 2-2.
            MatchLogic match = new MatchLogic(MatchType.Singles, 1, 2);
            Team winner = Team.Home;
            match.OnMatchEnded += delegate(Team t) { winner = t; };
            WinGame(match, Team.Home);
            WinGame(match, Team.Away);
            WinGame(match, Team.Away);
            WinGame(match, Team.Home);
            Assert.True(match.IsTieBreak);

            // The server of the fifth game serves first, then the serve changes after every odd
            // point; ends change after six points.
            string servers = match.ServingTeam.ToString();
            CourtSide homeSide = match.GetSide(Team.Home);
            for (int i = 0; i < 12; i++)
            {
                WinPoint(match, i % 2 == 0 ? Team.Home : Team.Away);
                if (i < 6)
                {
                    servers += " " + match.ServingTeam;
                }

                if (i == 5)
                {
                    Assert.Equal(Enums.OppositeSide(homeSide), match.GetSide(Team.Home));
                }
            }

            Assert.Equal("Home Away Away Home Home Away Away", servers);

            // From 6-6, seven points alone do not win it; 8-6 does.
            WinPoint(match, Team.Away);
            Assert.True(match.IsTieBreak);
            WinPoint(match, Team.Away);
            Assert.Equal(MatchLogic.PointResults.Match, match.PointResult);
            Assert.Equal(Team.Away, winner);
            Assert.Equal(3, match.GetSetScore(Team.Away));
            Assert.Equal(1, match.GetMatchScore(Team.Away));
        }
    }
}
