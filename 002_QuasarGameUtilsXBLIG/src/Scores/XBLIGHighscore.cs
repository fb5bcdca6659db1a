/*
 * Adds binary serialization to highscores: a record is the When ticks as an Int64 followed by 21
 * characters from gamerChars, and subclasses append their own fields after these by overriding
 * Write and Read.
 */
using System;
using Quasar.GameUtils.Scores;
using System.IO;
using Quasar.Global;
using Microsoft.Xna.Framework.GamerServices;

using Exception = System.Exception;
using Microsoft.Xna.Framework.Net;

namespace Quasar.GameUtils.XBLIG.Scores
{
    /// <summary>
    /// A XBLIG highscore.
    /// </summary>
    public abstract class XBLIGHighscore : Highscore
    {
        protected XBLIGHighscore(string gamertag, DateTime when, bool isLocal)
            :base(gamertag, when, isLocal)
        {
        }

        protected XBLIGHighscore()
        {
        }

        public virtual void Write(BinaryWriter wr)
        {
            wr.Write(When.Ticks);
            wr.Write(gamerChars, 0, 21);
        }

        public virtual bool Read(BinaryReader rd)
        {
            IsLocal = false;
            IsFake = false;

            When = new DateTime(rd.ReadInt64());

            // The ticks and the 21 characters are consumed even when UpdateGamerFromChars rejects
            // them, so a subclass can still read its own fields from the right position.
            rd.Read(gamerChars, 0, 21);
            if (UpdateGamerFromChars() == false)
                return false;
            return true;
        }
    }
}
