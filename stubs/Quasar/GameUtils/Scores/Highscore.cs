// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Text;

namespace Quasar.GameUtils.Scores
{
    public abstract class Highscore
    {
        protected Highscore() { throw new NotImplementedException(); }
        protected Highscore(string gamertag, DateTime when, bool isLocal) { throw new NotImplementedException(); }
        protected char[] gamerChars;
        public virtual long CheckSum { get; }
        public bool IsFake { get; set; }
        public bool IsLocal { get; set; }
        public bool ReverseOrder { get; }
        public DateTime When { get; set; }
        public int CompareTo(Highscore other) { throw new NotImplementedException(); }
        protected virtual bool DoDecode(string[] data) { throw new NotImplementedException(); }
        protected virtual void DoEncode(StringBuilder sb) { throw new NotImplementedException(); }
        protected bool UpdateGamerFromChars() { throw new NotImplementedException(); }
    }
}
