// Stand-in for the engine's highscore: one entry of a highscore table (gamertag, date, whether it is this
// machine's and whether it is a placeholder), its order, and its text encoding "gamertag;ticks[;more];checksum"
// whose components a subclass extends through DoEncode/DoDecode and CheckSum.
using System;
using System.Text;
using Quasar.Global;

namespace Quasar.GameUtils.Scores
{
    public abstract class Highscore
    {
        private const int GamertagLength = 21;

        protected char[] gamerChars = new char[GamertagLength];
        private string gamertag = string.Empty;

        protected Highscore()
        {
        }

        protected Highscore(string gamertag, DateTime when, bool isLocal)
        {
            Gamertag = gamertag;
            When = when;
            IsLocal = isLocal;
        }

        /// <summary>The gamer's tag; gamerChars holds it too, padded with zeros.</summary>
        public string Gamertag
        {
            get { return gamertag; }
            private set
            {
                gamertag = value.Length > GamertagLength ? value.Substring(0, GamertagLength) : value;
                Array.Clear(gamerChars, 0, GamertagLength);
                gamertag.CopyTo(0, gamerChars, 0, gamertag.Length);
            }
        }

        public DateTime When { get; set; }

        public bool IsLocal { get; set; }

        public bool IsFake { get; set; }

        /// <summary>True when a lower score ranks higher.</summary>
        public bool ReverseOrder { get; }

        public virtual long CheckSum
        {
            get
            {
                long sum = When.Ticks % 1000003;
                for (int i = 0; i < gamertag.Length; i++)
                    sum += gamertag[i] * (i + 1);
                return sum;
            }
        }

        public string Encode()
        {
            StringBuilder sb = new StringBuilder();
            DoEncode(sb);
            sb.Append(';');
            sb.AppendNumber(CheckSum);
            return sb.ToString();
        }

        /// <summary>Reads an encoded highscore; false when it is malformed or its checksum does not match.</summary>
        public bool Decode(string text)
        {
            string[] data = text.Split(';');
            try
            {
                if (data.Length < 3 || DoDecode(data) == false)
                    return false;
                return GameMath.ParseLong(data[data.Length - 1]) == CheckSum;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        protected virtual void DoEncode(StringBuilder sb)
        {
            sb.Append(gamertag);
            sb.Append(';');
            sb.AppendNumber(When.Ticks);
        }

        protected virtual bool DoDecode(string[] data)
        {
            Gamertag = data[0];
            When = new DateTime(GameMath.ParseLong(data[1]));
            IsFake = false;
            return gamertag.Length > 0;
        }

        /// <summary>Takes the gamertag from gamerChars (up to the first zero); false when it is empty.</summary>
        protected bool UpdateGamerFromChars()
        {
            int length = Array.IndexOf(gamerChars, '\0');
            gamertag = new string(gamerChars, 0, length < 0 ? GamertagLength : length);
            return gamertag.Length > 0;
        }

        /// <summary>Same gamer, same date.</summary>
        public bool Equals(Highscore other)
        {
            return other != null && other.gamertag == gamertag && other.When == When;
        }

        /// <summary>For equal scores: the older first, then by gamertag.</summary>
        public int CompareTo(Highscore other)
        {
            int order = When.CompareTo(other.When);
            if (order != 0)
                return order;
            return string.CompareOrdinal(gamertag, other.gamertag);
        }
    }
}
