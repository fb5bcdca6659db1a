using System;
using System.Collections;
using AvatarTennis.Logic;
using Microsoft.Xna.Framework.Audio;
using Quasar;
using Quasar.Audios;
using Quasar.Coroutine;

namespace AvatarTennis.Items.Game.HUD
{
    /// <summary>
    /// Plays referee voices
    /// </summary>
    class RefereeVoice : IDisposable
    {
        /// <summary>
        /// Latch so the tiebreak call is spoken only once for the life of this instance, since
        /// nothing resets it.
        /// </summary>
        bool wasTieBreak;
        /// <summary>
        /// Runs the two-part score call, server then receiver, spread over frames.
        /// </summary>
        CoroutineDispatcher dispatcher = new CoroutineDispatcher();

        /// <summary>
        /// Servers score audio texts
        /// </summary>
        SimpleAudio[] serverScore;
        /// <summary>
        /// Receivers score audio texts
        /// </summary>
        SimpleAudio[] receiverScore;
        /// <summary>
        /// Length of the server score text
        /// </summary>
        int[] serverScoreLength;
        /// <summary>
        /// All Audio Text
        /// </summary>
        SimpleAudio all;
        /// <summary>
        /// Fault Audio Text
        /// </summary>
        SimpleAudio fault;
        /// <summary>
        /// Double Fault Audio Text
        /// </summary>
        SimpleAudio doubleFault;
        /// <summary>
        /// Let Audio Text
        /// </summary>
        SimpleAudio let;
        /// <summary>
        /// Game Audio Text
        /// </summary>
        SimpleAudio game;
        /// <summary>
        /// Set Audio Text
        /// </summary>
        SimpleAudio set;
        /// <summary>
        /// "Game, Set and Match Away/Home" Audio Text
        /// </summary>
        SimpleAudio gameSetMatch;
        /// <summary>
        /// TieBreak Audio Text
        /// </summary>
        SimpleAudio tieBreak;

        /// <summary>
        /// Initializes a new instance of the RefereeVoice class.
        /// </summary>
        public RefereeVoice()
        {
            // Both arrays are indexed by casting ScoreState, so the values _0, _15, _30, _40 and
            // Advantage must all fall within 0 to 4.
            serverScore = new SimpleAudio[5];
            serverScoreLength = new int[serverScore.Length];
            receiverScore = new SimpleAudio[5];
            SoundEffect effect;

            effect = SoundEffectManager.SoundEffects["Referee/LoveIn"];
            serverScore[(int)ScoreState._0] = new SimpleAudio(effect);
            // The clip length in milliseconds becomes the pause before the receiver's call. A clip
            // of 800 ms makes the receiver's part start 800 ms later.
            serverScoreLength[(int)ScoreState._0] = (int)effect.Duration.TotalMilliseconds;
            receiverScore[(int)ScoreState._0] = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/LoveOut"]);

            effect = SoundEffectManager.SoundEffects["Referee/15In"];
            serverScore[(int)ScoreState._15] = new SimpleAudio(effect);
            serverScoreLength[(int)ScoreState._15] = (int)effect.Duration.TotalMilliseconds;
            receiverScore[(int)ScoreState._15] = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/15Out"]);

            effect = SoundEffectManager.SoundEffects["Referee/30In"];
            serverScore[(int)ScoreState._30] = new SimpleAudio(effect);
            serverScoreLength[(int)ScoreState._30] = (int)effect.Duration.TotalMilliseconds;
            receiverScore[(int)ScoreState._30] = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/30Out"]);

            effect = SoundEffectManager.SoundEffects["Referee/40In"];
            serverScore[(int)ScoreState._40] = new SimpleAudio(effect);
            serverScoreLength[(int)ScoreState._40] = (int)effect.Duration.TotalMilliseconds;
            receiverScore[(int)ScoreState._40] = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/40Out"]);

            effect = SoundEffectManager.SoundEffects["Referee/AdvantageServer"];
            serverScore[(int)ScoreState.Advantage] = new SimpleAudio(effect);
            serverScoreLength[(int)ScoreState.Advantage] = (int)effect.Duration.TotalMilliseconds;
            receiverScore[(int)ScoreState.Advantage] = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/AdvantageReceiver"]);

            all = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/All"]);
            fault = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/Fault"]);
            doubleFault = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/DoubleFault"]);
            let = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/Let"]);
            game = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/Game"]);
            set = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/Set"]);
            gameSetMatch = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/GameSetMatch"]);
            tieBreak = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/TieBreak"]);
        }

        /// <summary>
        /// Update the system, to be called once per frame.
        /// </summary>
        public void Update()
        {
            // The score coroutine only advances when this is called every frame. Without it the
            // receiver's half is never spoken.
            if (dispatcher.Busy)
            {
                dispatcher.Update();
            }
        }

        /// <summary>
        /// Play the sound effect
        /// </summary>
        /// <param name="audio">Audio clip to play.</param>
        private void Play(Audio audio)
        {
            // Every call through here shares the same volume, pan slightly to the left and start
            // argument.
            audio.Volume = 0.65f;
            audio.Pan = -0.3f;
            audio.Start(.15f);
        }

        /// <summary>
        /// Plays fault audio text
        /// </summary>
        /// <param name="isDoubleFault">Indicates whether it is a double fault.</param>
        public void Fault(bool isDoubleFault)
        {
            if (isDoubleFault)
            {
                Play(doubleFault);
            }
            else
            {
                Play(fault);
            }
        }

        /// <summary>
        /// Plays tiebreak audio text
        /// </summary>
        public void TieBreak()
        {
            if (!wasTieBreak)
            {
                Play(tieBreak);
            }
            wasTieBreak = true;
        }

        /// <summary>
        /// Plays a let
        /// </summary>
        public void Let()
        {
            // Let calls Start directly, so it skips the shared volume, pan and start argument used
            // by Play.
            let.Start();
        }

        /// <summary>
        /// Enumerates to play the score audio text.
        /// </summary>
        /// <param name="server">Server's score state.</param>
        /// <param name="receiver">Receiver's score state.</param>
        /// <returns>A coroutine.</returns>
        private IEnumerable ScoreDispatch(ScoreState server, ScoreState receiver)
        {
            Play(serverScore[(int)server]);
            // Waits out the server's clip so the two halves of the call do not overlap.
            yield return Coroutines.WaitTime(serverScoreLength[(int)server]);
            Play(receiverScore[(int)receiver]);
        }

        /// <summary>
        /// Plays points audio text
        /// </summary>
        /// <param name="server">Server's score state.</param>
        /// <param name="receiver">Receiver's score state.</param>
        public void Score(ScoreState server, ScoreState receiver)
        {
            // An advantage is spoken as one clip for the side that holds it, so there is no pair
            // to sequence.
            if (server == ScoreState.Advantage)
            {
                Play(serverScore[(int)ScoreState.Advantage]);
                return;
            }
            else if (receiver == ScoreState.Advantage)
            {
                Play(receiverScore[(int)ScoreState.Advantage]);
                return;
            }

            dispatcher.Start(ScoreDispatch(server, receiver));
        }

        /// <summary>
        /// Plays game audio text
        /// </summary>
        public void Game()
        {
            Play(game);
        }

        /// <summary>
        /// Plays a the set audio text.
        /// </summary>
        public void Set()
        {
            // A later set's tie-break is announced again.
            wasTieBreak = false;
            Play(set);
        }

        /// <summary>
        /// Plays the "Game, Set and Match Away/Home" audio text.
        /// </summary>
        public void GameSetAndMatch()
        {
            Play(gameSetMatch);
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the RefereeVoice class.
        /// </summary>
        public void Dispose()
        {
            // dispose all audio instances
            foreach (SimpleAudio audio in serverScore)
            {
                // The constructor fills every slot, so no entry here is null.
                audio.Dispose();
            }

            serverScore = null;

            foreach (SimpleAudio audio in receiverScore)
            {
                audio.Dispose();
            }

            receiverScore = null;

            if (all != null)
            {
                all.Dispose();
                all = null;
            }

            if (fault != null)
            {
                fault.Dispose();
                fault = null;
            }

            if (doubleFault != null)
            {
                doubleFault.Dispose();
                doubleFault = null;
            }

            if (let != null)
            {
                let.Dispose();
                let = null;
            }

            if (game != null)
            {
                game.Dispose();
                game = null;
            }

            if (set != null)
            {
                set.Dispose();
                set = null;
            }

            if (gameSetMatch != null)
            {
                gameSetMatch.Dispose();
                gameSetMatch = null;
            }

            if (tieBreak != null)
            {
                tieBreak.Dispose();
                tieBreak = null;
            }

        }

        #endregion
    }
}
