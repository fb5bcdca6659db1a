/*
 * A highscore holding a gamertag, a time and a long Score, with the score appended after the base
 * fields in both the text form (after a ';') and the binary form. Ordering puts higher scores
 * first unless ReverseOrder is set, and ties fall back to the base comparison.
 */
using System;
using System.Text;
using Quasar.GameUtils.Scores;
using Quasar.Global;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Quasar.GameUtils.XBLIG.Scores
{
    /// <summary>
    /// A fixed number or components highscore class. The components are gamertag, When
    /// and Score.
    /// </summary>
    public class XBLIGSimpleHighscore : XBLIGHighscore, IEquatable<XBLIGSimpleHighscore>, IComparable<XBLIGSimpleHighscore>, ISimpleHighscore
    {
        /// <summary>
        /// The number of components in the highscore.
        /// </summary>
        public const int ComponentNumber = 3;

        /// <summary>
        /// The player's score.
        /// </summary>
        public long Score;

        long ISimpleHighscore.Score
        {
            get { return Score; }
        }

        public XBLIGSimpleHighscore(string gamertag, long score, DateTime when, bool isLocal)
            :base(gamertag, when, isLocal)
        {
            Score = score;
        }

        public XBLIGSimpleHighscore()
        {
        }

        protected override void DoEncode(StringBuilder sb)
        {
            base.DoEncode(sb);
            sb.Append(';');
            sb.AppendNumber(Score);
        }

        protected override bool DoDecode(string[] data)
        {
            // With fewer than three fields the record is rejected and Score is left untouched; the
            // score is the third field, index 2.
            if (data.Length < ComponentNumber)
                return false;

            Score = GameMath.ParseLong(data[2]);
            return base.DoDecode(data);
        }

        public override long CheckSum
        {
            // Example: a base checksum B and a Score of 10 give B + 3140, so any change to the
            // score changes the checksum.
            get { return (base.CheckSum + Score * 314); }
        }

        public override void Write(BinaryWriter wr)
        {
            base.Write(wr);
            wr.Write(Score);
        }

        public override bool Read(BinaryReader rd)
        {
            bool valid = base.Read(rd);
            // Score is read even when the base part is invalid, so the reader stays aligned on the
            // next record; only the base part's validity is returned.
            Score = rd.ReadInt64(); 
            return valid;
        }

        public int CompareTo(XBLIGSimpleHighscore sh)
        {
            // A null argument sorts after this one. Example: this.Score 100 against 200 returns 1,
            // placing this later, or -1 with ReverseOrder.
            if (sh == null)
                return -1;
            if (sh.Score > Score)
                return (ReverseOrder == false) ? 1 : -1;
            else
                if (sh.Score < Score)
                return (ReverseOrder == false) ? -1 : 1;

            return base.CompareTo(sh);
        }

        public bool Equals(XBLIGSimpleHighscore sh)
        {
            // Equal only when the scores match and the base fields are equal; a null argument is
            // never equal.
            return sh != null && sh.Score == Score && base.Equals(sh);
        }
    }
}
