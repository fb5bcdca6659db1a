/*
 * Checks that Enums.GetScoreState turns raw point counts into shown tennis scores: 2-1 shows
 * 30-15, 4-4 shows 40-40, and 5-4 gives the leader Advantage while the other side stays at 40.
 */
using AvatarTennis.Logic;
using Xunit;

namespace AvatarTennis.Tests
{
    public class ScoreRulesTests
    {
        [Theory]
        [InlineData(2, 1, ScoreState._30, ScoreState._15)]
        [InlineData(4, 4, ScoreState._40, ScoreState._40)]
        [InlineData(5, 4, ScoreState.Advantage, ScoreState._40)]
        [InlineData(4, 5, ScoreState._40, ScoreState.Advantage)]
        public void GameScoreShowsDeuceAndAdvantage(int home, int away, ScoreState homeState, ScoreState awayState)
        {
            Enums.GetScoreState(home, away, out ScoreState h, out ScoreState a);
            Assert.Equal(homeState, h);
            Assert.Equal(awayState, a);
        }
    }
}
