/*
 * Holds the court geometry, ball physics, timing, shot and AI tuning shared across the game,
 * together with the formulas that turn player stats and input into speeds, spins, aim targets and
 * ranking points. Court positions are 2D, with X across the court and Y along it. The net is at Y
 * = 0, and positive Y is the Bottom side; ToWorldTranslation maps Y to world Z. Speeds are in
 * metres per second; for example, 27.777779 is 100 km/h times KMH_TO_MPS.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace AvatarTennis.Logic
{
    static class GameGlobals
    {
        /// <summary>
        /// X is the full width including both doubles lanes and Y the full length; CourtLength is
        /// half of Y, the net-to-baseline distance.
        /// </summary>
        public static readonly Vector2 CourtSize =
            new Vector2(10.97f, 23.78f);

        public const float NetHeight = 0.8f;
        public const float NetSoftHeight = 0.05f;

        public const float CenterMark = 8.23f;
        public const float DoublesLaneWidth = 1.37f;

        /// <summary>
        /// Distance from the net to each service line, used by GetCourtArea to split service boxes
        /// from the back court.
        /// </summary>
        public const float ServiceLineDistance = 6.4f;

        public const float CourtLength = 11.89f;
        public const float PlayerZReach = 0.5f;


        public const float SpinSpeedEffect = -0.1f;
        public const float SpinGravityEffect = -0.1f;
        public const float Gravity = -9.82f;
        public const float Deg2Rad = MathHelper.Pi / 180f;

        public const int WaitingCelebrationTime = 1000;
        public const int ScoreCelebrationTime = 2500;
        public const int MatchEndTime = 3500;
        public const int MatchIntroTime = 4000;

        public const int GamesPerSetTournament = 2;

        /// <summary>
        /// Almost shots take 0.75 s; every other shot type takes 0.4 s.
        /// </summary>
        public static float HitTime(ShotType shotType)
        {
            switch (shotType)
            {
                case ShotType.Almost: return 0.75f;
                default: return 0.4f;
            }
        }

        /// <summary>
        /// 23.78 × 0.3 gives 7.134 m, and the lob distance below gives 5.945 m.
        /// </summary>
        public static readonly float SmashMaxNetDistance = CourtSize.Y * 0.3f;
        public static readonly float AILobDistance = CourtSize.Y * 0.25f;

        /// <summary>
        /// The centre sits at Y = 8.323; the size works out to 13.164 by 13.5546.
        /// </summary>
        public static readonly Vector2 MovableAreaCenter =
            new Vector2(0, CourtSize.Y * 0.35f);

        public static readonly Vector2 MovableAreaSize =
            new Vector2(CourtSize.X * 1.2f, CourtSize.Y * 0.57f);

        public const float PlayerMaxHitHeight = 2.25f;
        public const float SmashHitHeight = 1.8000001f;

        public const float NetRestitution = 0.2f;
        public const float NetYRebound = 2f;

        public const float NetHitBounceBackChance = 0.25f;

        public const float NetBounceSpeed = 3f;
        public const float NetBounceXDeviation = 1f;

        public const float MinNetBounceDistance = 0.75f;
        public const float MaxNetBounceDistance = 4f;

        /// <summary>
        /// Half of CenterMark (8.23 / 2 = 4.115); adding DoublesLaneWidth gives 5.485, half of
        /// CourtSize.X.
        /// </summary>
        public const float ServicePlayerBounds = 4.115f;

        public const float LiftServiceBallSpeed = 5.892f;
        public const float PlayerLiftBallXOffset = 0.2f;

        /// <summary>
        /// Works out to (2.0575, 12.39), half a metre behind the baseline; the doubles position
        /// below is (2.469, 7.634).
        /// </summary>
        public static readonly Vector2 ServicePlayerPosition =
            new Vector2(
                CenterMark * 0.25f,
                CourtSize.Y * 0.5f + PlayerZReach);

        public static readonly Vector2 ServicePlayerDoublesPosition =
            new Vector2(
                CenterMark * 0.3f,
                CourtSize.Y * 0.3f + PlayerZReach);

        public static readonly Vector2 ServiceTargetCenter = 
            new Vector2(CenterMark * 0.25f, 6.08f);

        public static readonly Vector2 HitTargetCenter = 
            new Vector2(0, CourtLength * 0.65f);

        public const float ServiceBallHeight = 1.5f;
        public const float ServiceHitHeight = 2.25f;

        public const float ServiceHitTime = 0.58f;
        public const float ServiceChargeTime = 1f;

        public const float ServiceBallLiftDelay = 0.45f;
        public const float ServiceBallLiftTime = 1.2f;
        public const float KMH_TO_MPS = 0.2777778f;

        public const float ServiceAimSpeed = 1.5f;

        public const float StandardHitHeight = 1.45f;

        public const float PlayerHeight = 1.85f;
        public const float PlayerRadius = 0.325f;
        public const float BallRadius = 0.035f;

        public const float PlayerHitReach = 1.25f;
        public const float PlayerHitAlmostReach = 1.75f;

        /// <summary>
        /// Side comes only from the sign of Y, and Y = 0 counts as Top. The checks run in order:
        /// beyond 5.485 in X or 11.89 in Y is out, beyond 4.115 in X is the doubles lane, beyond
        /// 6.4 in Y is the back court, and anything else is a service box. Boxes mirror between
        /// sides: (2, 3) is Bottom ServiceLeft, while (2, -3) is Top ServiceRight.
        /// </summary>
        public static CourtArea GetCourtArea(Vector2 point, out CourtSide? side)
        {
            if (point.Y > 0)
                side = CourtSide.Bottom;
            else
                side = CourtSide.Top;

            if (Math.Abs(point.X) > ServicePlayerBounds + DoublesLaneWidth)
                return CourtArea.OutOfBounds;

            if (Math.Abs(point.Y) > CourtLength)
                return CourtArea.OutOfBounds;

            if (Math.Abs(point.X) > ServicePlayerBounds)
                return CourtArea.DoublesArea;

            if (Math.Abs(point.Y) > ServiceLineDistance)
                return CourtArea.StandardArea;


            if (side == CourtSide.Bottom)
            {
                if (point.X > 0)
                    return CourtArea.ServiceLeft;
                else
                    return CourtArea.ServiceRight;
            }
            else
            {
                if (point.X > 0)
                    return CourtArea.ServiceRight;
                else
                    return CourtArea.ServiceLeft;
            }
        }

        /// <summary>
        /// Returns Y = 5.945 - 1 = 4.945 for Top and 5.945 + 1 = 6.945 for Bottom; X is always 0.
        /// </summary>
        public static Vector2 GetCourtCenter(CourtSide side)
        {
            return new Vector2(0, CourtLength * 0.5f + (side == CourtSide.Top ? -1 : 1));
        }

        /// <summary>
        /// Any surface not listed gets the grass values, here and in GroundFriction.
        /// </summary>
        public static float GroundRestitution(CourtSurface surface)
        {
            switch (surface)
            {
                default:
                case CourtSurface.Grass: return 0.5f;
                case CourtSurface.Clay: return 0.7f;
                case CourtSurface.Hard: return 0.7f;
            }
        }

        public static float GroundFriction(CourtSurface surface)
        {
            switch (surface)
            {
                default:
                case CourtSurface.Grass: return 0.8f;
                case CourtSurface.Clay: return 0.45f;
                case CourtSurface.Hard: return 0.9f;
            }
        }

        /// <summary>
        /// Maps the speed stat to 2.6–5.0 m/s; a stat of 0.5 gives 3.8.
        /// </summary>
        public static float PlayerSpeed(float speedStat)
        {
            return GameMath.InterpolateClamp(2.6f, 5.0f, speedStat);
        }

        /// <summary>
        /// Higher power lowers the deviation. At accuracy 0 it goes from 0.2 at power 0 to 0.1 at
        /// power 1. At accuracy 1 it goes from 0.05 to 0.
        /// </summary>
        public static float GetMaxDeviation(float accuracyStat, float power)
        {
            // Example: accuracy 0.5 and power 0.5 give a minimum of 0.05 and a maximum of 0.125,
            // which blend to 0.0875.
            float minSnapDeviation = GameMath.Interpolate(0.1f, 0f, accuracyStat);
            float maxSnapDeviation = GameMath.Interpolate(0.2f, 0.05f, accuracyStat);
            return GameMath.Interpolate(maxSnapDeviation, minSnapDeviation, power);
        }

        /// <summary>
        /// Returns the ball speed and sets spin through the out parameter. Power, the stat levels
        /// and the backhand level all act as interpolation weights. On a forehand the backhand
        /// weight is 1, so the backhand multipliers become 1 and leave speed and spin unchanged.
        /// </summary>
        public static float HitSpeed(float power,
            Stage.PlayerModifiedSkills skills,
            ShotType shotType,
            Vector2 aimedTarget,
            bool isBackHand,
            out float spin)
        {
            float minPower, maxPower;
            float minSpin, maxSpin;
            float speed;
            float playerPower = skills.GetLevelValue(SkillCategories.Power);
            float playerBackhand = isBackHand ? skills.GetLevelValue(SkillCategories.Backhand) : 1f;

            switch (shotType)
            {
                case ShotType.Serve:
                    spin = 0f;
                    maxPower = GameMath.Interpolate(27.777779f, 50f, skills.GetLevelValue(SkillCategories.Serve));
                    speed = GameMath.Interpolate(16.666666f, maxPower, power);
                    // A serve aimed at Y = -1 keeps 0.65 of its speed, but never drops below 16.67
                    // m/s, which is 60 km/h.
                    speed = Math.Max(16.666666f, speed * GameMath.Clamp(0.5f, 1f, 1f + aimedTarget.Y * 0.35f));
                    break;
                // Shot types not listed use the TopSpin tuning.
                default:
                // Listed next to default, so any shot type without its own case gets topspin speed
                // and spin.
                case ShotType.TopSpin:
                    minPower = 13.888889f;
                    maxPower = GameMath.Interpolate(25f, 38.88889f, playerPower);
                    minSpin = 0;
                    maxSpin = GameMath.Interpolate(35, 60, playerPower);
                    minPower *= GameMath.Interpolate(0.8f, 1f, playerBackhand);
                    maxPower *= GameMath.Interpolate(0.6f, 1f, playerBackhand);
                    minSpin *= GameMath.Interpolate(0.5f, 1f, playerBackhand);
                    maxSpin *= GameMath.Interpolate(0.4f, 1f, playerBackhand);
                    spin = GameMath.Interpolate(minSpin, maxSpin, power);
                    speed = GameMath.Interpolate(minPower, maxPower, power);
                    break;
                // Slice spin is negative, from -50 up to between -40 and -30 depending on power
                // stat; the backhand weight scales speed only, not spin.
                case ShotType.Slice:
                    minPower = 6.9444447f;
                    maxPower = GameMath.Interpolate(15.277778f, 20.833334f, playerPower);
                    minSpin = -50;
                    maxSpin = GameMath.Interpolate(-40, -30, playerPower);
                    minPower *= GameMath.Interpolate(0.8f, 1f, playerBackhand);
                    maxPower *= GameMath.Interpolate(0.6f, 1f, playerBackhand);
                    spin = GameMath.Interpolate(minSpin, maxSpin, power);
                    speed = GameMath.Interpolate(minPower, maxPower, power);
                    break;
                case ShotType.Lob:
                    spin = GameMath.Interpolate(5f, 25f, power);
                    minPower = 12.5f;
                    maxPower = 16.666666f;
                    minPower *= GameMath.Interpolate(0.8f, 1f, playerBackhand);
                    maxPower *= GameMath.Interpolate(0.6f, 1f, playerBackhand);
                    spin *= GameMath.Interpolate(0.6f, 1f, playerBackhand);
                    speed = GameMath.Interpolate(minPower, maxPower, power);
                    break;
                // Almost shots ignore both the power and the backhand stats.
                case ShotType.Almost:
                    spin = GameMath.Interpolate(5f, 15f, power);
                    minPower = 12.5f;
                    maxPower = 16.666666f;
                    speed = GameMath.Interpolate(minPower, maxPower, power);
                    break;
                case ShotType.Smash:
                    minPower = 16.666666f;
                    maxPower = GameMath.Interpolate(27.777779f, 47.22222f, playerPower);
                    spin = 0f;
                    speed = GameMath.Interpolate(minPower, maxPower, power);
                    break;
            }

            // This final factor applies to every shot, serves included. At aimedTarget.Y = -1 it
            // clamps to 0.75, so that serve ends at 0.65 × 0.75 of its interpolated speed, unless
            // the 16.67 floor raised it earlier.
            speed *= GameMath.Clamp(0.75f, 1f, 1f + aimedTarget.Y * 0.25f);

            return speed;
        }

        /// <summary>
        /// Accuracy gives 0.5–1.5, multiplied by 1.5 at the net down to 1 at 11.89 m or more.
        /// Accuracy 1 at 5.945 m gives 1.5 × 1.25 = 1.875.
        /// </summary>
        public static float HitAimSpeed(float accuracyStat, float netDistance)
        {
            return GameMath.Interpolate(0.5f, 1.5f, accuracyStat) *
                GameMath.InterpolateClamp(1.5f, 1f, netDistance / CourtLength);
        }

        /// <summary>
        /// A triangle that peaks at 0.5 s: 0.25 s gives 0.5, 0.5 s gives 1, and 0 s or 1 s gives 0.
        /// Past 1 s the result goes negative, for example -0.5 at 1.25 s.
        /// </summary>
        public static float ServeHitPower(float timeOnAir)
        {
            const float half = 0.5f;

            timeOnAir -= half;
            return 1.0f - Math.Abs(timeOnAir / half);
        }

        /// <summary>
        /// 1.25 s or more of preparation gives full power.
        /// </summary>
        public static float HitPower(float timePreparing)
        {
            return GameMath.Saturate(timePreparing / 1.25f);
        }

        /// <summary>
        /// Bottom servers have both target and deviation mirrored in Y and the lateral choice
        /// flipped. Deviation is scaled by (2.0575, 2.88): a Top server on the right with deviation
        /// (1, 1) aims at (4.115, 8.96).
        /// </summary>
        public static Vector2 ServiceTargetPosition(Vector2 deviation,
            CourtSide serveSide, LateralSide lateralSide)
        {
            Vector2 target = ServiceTargetCenter;
            if (serveSide == CourtSide.Bottom)
            {
                target.Y = -target.Y;
                deviation.Y = -deviation.Y;
                if (lateralSide == LateralSide.Right)
                    target.X = -target.X;
            }
            else
            {
                if (lateralSide == LateralSide.Left)
                    target.X = -target.X;
            }

            target += deviation *
                new Vector2(CenterMark * 0.25f, ServiceLineDistance * 0.45f);

            return target;
        }

        /// <summary>
        /// The centre is (0, 7.7285). Deviation X is scaled by 4.0327 (plus 1.37 in doubles) and Y
        /// by 3.567; Bottom hitters are mirrored in Y.
        /// </summary>
        public static Vector2 StandardTargetPosition(Vector2 deviation, CourtSide hitSide,
            MatchType matchType)
        {
            Vector2 target = HitTargetCenter;
            if (hitSide == CourtSide.Bottom)
            {
                target.Y = -target.Y;
                deviation.Y = -deviation.Y;
            }

            target += deviation *
                new Vector2(CenterMark * 0.49f + (matchType == MatchType.Doubles ? DoublesLaneWidth : 0), CourtLength * 0.3f);

            return target;
        }

        public static Vector3 ToWorldTranslation(Vector2 v)
        {
            return new Vector3(v.X, 0f, v.Y);
        }

        /// <summary>
        /// Difficulties not listed fall to Hard here and in the resilience and aim tables; the
        /// serve power and serve aim tables fall to Easy.
        /// </summary>
        public static float AIReachFactor(AIDifficulty difficulty)
        {
            switch (difficulty)
            {
                case AIDifficulty.Easy: return 0.8f;
                case AIDifficulty.Medium: return 0.85f;
                default:
                case AIDifficulty.Hard: return 0.9f;
                case AIDifficulty.VeryHard: return 0.95f;
            }
        }

        /// <summary>
        /// VeryHard loses no resilience; AIMinResilience below is 0.25.
        /// </summary>
        public static float AIResilienceLoss(AIDifficulty difficulty)
        {
            switch (difficulty)
            {
                case AIDifficulty.Easy: return 0.1f;
                case AIDifficulty.Medium: return 0.05f;
                default:
                case AIDifficulty.Hard: return 0.02f;
                case AIDifficulty.VeryHard: return 0f;
            }
        }

        public const float AIMinResilience = 0.25f;

        public static float AIAimFactor(AIDifficulty difficulty)
        {
            switch (difficulty)
            {
                case AIDifficulty.Easy: return 0.4f;
                case AIDifficulty.Medium: return 0.5f;
                default:
                case AIDifficulty.Hard: return 0.8f;
                case AIDifficulty.VeryHard: return 1f;
            }
        }

        /// <summary>
        /// Each call draws a new random power within the difficulty's range.
        /// </summary>
        public static float AIServePower(AIDifficulty difficulty)
        {
            switch (difficulty)
            {
                default:
                case AIDifficulty.Easy: return GameMath.Random.NextFloat(0.1f, 0.5f);
                case AIDifficulty.Medium: return GameMath.Random.NextFloat(0.2f, 0.6f);
                case AIDifficulty.Hard: return GameMath.Random.NextFloat(0.3f, 0.75f);
                case AIDifficulty.VeryHard: return GameMath.Random.NextFloat(0.6f, 1f);
            }
        }

        public static float AIServeAimFactor(AIDifficulty difficulty)
        {
            switch (difficulty)
            {
                default:
                case AIDifficulty.Easy: return 0.35f;
                case AIDifficulty.Medium: return 0.5f;
                case AIDifficulty.Hard: return 0.75f;
                case AIDifficulty.VeryHard: return 1f;
            }
        }

        public const int AIServeWaitTime = 750;
        public const int StartingMoney = 0;

        public const int CareerSeasonWeeks = 2;

        public const int CareerMaxSkillPoints = 400;
        public const int CareerMaxSkillValue = 80;

        public const int LowLevelTournamentPrize = 16;
        public const int MidLevelTournamentPrize = 24;
        public const int HighLevelTournamentPrize = 32;
        public const int VeryHighLevelTournamentPrize = 40;

        /// <summary>
        /// Halves the prize once per match not won, rounding up. A prize of 40 with 3 matches not
        /// won gives 40 → 20 → 10 → 5, and 24 with 4 gives 24 → 12 → 6 → 3 → 2.
        /// </summary>
        public static int TournamentRankPoints(int matchesWon, int totalMatches, int prizePoints)
        {
            int currentRankPoints = prizePoints;

            for (int i = 0; i < totalMatches - matchesWon; i++)
                currentRankPoints = (currentRankPoints + 1) / 2;

            return currentRankPoints;
        }
    }
}
