/*
 * Tests the high-score manager over the in-process network sessions. Exchange fills two managers
 * with overlapping scores and lets them run half an hour of game time together, so the two tables
 * are compared after any find, session and exchange has had time to happen: one game id gives one
 * merged table, two ids give two separate ones. Another test turns a manager off while it creates
 * its session and then searches for sessions itself. The last test round-trips a single score
 * through its text encoding and its binary form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Scores;
using Quasar.GameUtils.XBLIG.Scores;
using Quasar.Global;
using Xunit;

namespace AvatarTennis.Tests
{
    public class HighscoreTests
    {
        /// <summary>
        /// Only four entries fit, so a merge of five different scores drops the lowest.
        /// </summary>
        private class TopFour : ScoreOrganizer<XBLIGSimpleHighscore>
        {
            public override int TableSize
            {
                get { return 4; }
            }
        }

        /// <summary>
        /// The key pairs 0 with the game id; the session search in the third test asks for property
        /// 0 equal to that id.
        /// </summary>
        private class GameScores : XBLIGScoreManager<XBLIGSimpleHighscore>
        {
            public GameScores(int gameId)
                : base(new KeyValuePair<int, int>(0, gameId), new TopFour())
            {
            }

            public void Add(string gamertag, long score, int day)
            {
                // Only the day varies, so the same name, score and day in two managers make equal
                // scores.
                AddScore(new XBLIGSimpleHighscore(gamertag, score, new DateTime(2012, 3, day), true));
            }

            public string Table
            {
                get { return string.Join(" ", AggregateHighscores(ScorePeriod.Total).Select(h => h.Gamertag + ":" + h.Score)); }
            }
        }

        // Half an hour of game time, a second a frame: long enough for a find, a session, its exchange and
        // the managers' backoffs after it (the host keeps its session five minutes, then waits 15).
        private static void RunHalfAnHour(GameScores first, GameScores second)
        {
            // 1800 frames of one second each.
            for (int frame = 0; frame < 30 * 60; frame++)
            {
                // Game time moves only through this clock here, so the managers' waits and
                // backoffs advance one second per frame.
                Timer.DefaultTimer.Clock(1f);
                first.Update();
                second.Update();
            }
        }

        private static void Exchange(int firstGame, int secondGame, out string firstTable, out string secondTable)
        {
            GameScores first = new GameScores(firstGame);
            GameScores second = new GameScores(secondGame);
            try
            {
                first.Add("Ann", 300, 1);
                first.Add("Bob", 100, 2);
                first.Add("Cid", 200, 3);
                second.Add("Dee", 250, 4);
                // Cid's score is the same as in the first manager: six adds make five different
                // scores, and the four-entry table drops Eve's 50.
                second.Add("Cid", 200, 3);
                second.Add("Eve", 50, 5);
                RunHalfAnHour(first, second);
                firstTable = first.Table;
                secondTable = second.Table;
            }
            finally
            {
                first.Dispose();
                second.Dispose();
            }
        }

        [Fact]
        public void TwoManagersOfOneGameEndWithTheMergedOrderedTable()
        {
            Exchange(7, 7, out string firstTable, out string secondTable);

            // Cid's score, which both had, is there once; Eve's falls off the table of four.
            Assert.Equal("Ann:300 Dee:250 Cid:200 Bob:100", firstTable);
            Assert.Equal(firstTable, secondTable);
        }

        [Fact]
        public void ManagersOfDifferentGamesKeepTheirOwnTables()
        {
            Exchange(7, 8, out string firstTable, out string secondTable);

            // Each table holds only its own three adds, highest score first.
            Assert.Equal("Ann:300 Cid:200 Bob:100", firstTable);
            Assert.Equal("Dee:250 Cid:200 Eve:50", secondTable);
        }

        [Fact]
        public void AManagerTurnedOffWhileCreatingItsSessionLeavesNoSessionOpen()
        {
            GameScores scores = new GameScores(9);
            try
            {
                scores.Add("Ann", 300, 1);
                // Runs until the manager reports it is creating its session, failing after 600
                // frames.
                for (int frame = 0; !scores.IsCreate; frame++)
                {
                    Assert.True(frame < 600, "no session was created");
                    Timer.DefaultTimer.Clock(1f);
                    scores.Update();
                }

                // Turned off at that moment; a search for sessions whose property 0 is 9 must then
                // find none.
                scores.Enabled = false;
                NetworkSessionProperties search = new NetworkSessionProperties();
                search[0] = 9;
                Assert.Empty(NetworkSession.EndFind(NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, Gamer.SignedInGamers, search, null, null)));
            }
            finally
            {
                scores.Dispose();
            }
        }

        [Fact]
        public void HighscoreComesBackEqualFromItsEncodingAndItsBinaryFormOnlyWhenUntouched()
        {
            XBLIGSimpleHighscore score = new XBLIGSimpleHighscore("Player1", 12345, new DateTime(2011, 5, 6, 7, 8, 9), true);

            string encoded = score.Encode();
            XBLIGSimpleHighscore decoded = new XBLIGSimpleHighscore();
            Assert.True(decoded.Decode(encoded));
            Assert.True(score.Equals(decoded));
            // Changing the score by one in the text makes Decode return false.
            Assert.False(new XBLIGSimpleHighscore().Decode(encoded.Replace(";12345;", ";12346;")));

            MemoryStream stream = new MemoryStream();
            score.Write(new BinaryWriter(stream));
            stream.Position = 0;
            XBLIGSimpleHighscore read = new XBLIGSimpleHighscore();
            Assert.True(read.Read(new BinaryReader(stream)));
            Assert.True(score.Equals(read));
            // The score read back equals the original but is not local.
            Assert.False(read.IsLocal);
        }
    }
}
