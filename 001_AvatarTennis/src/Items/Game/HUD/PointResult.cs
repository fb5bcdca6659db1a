/*
 * Shows score announcements as a fading banner and has a referee voice call them. Handlers on
 * match and point events build text and push it onto a queue. DoUpdate starts the Show coroutine
 * for the next message whenever the dispatcher is idle, so messages appear one at a time in
 * arrival order. Each message fades in text over a dark background, holds, then fades out. The
 * point, game and set handlers return early when the same event also wins the larger unit, leaving
 * that announcement to the larger unit's handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Stage;
using Quasar;
using Quasar.Coroutine;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Microsoft.Xna.Framework;
using Quasar.Global;
using AvatarTennis.Logic.Definition;
using Quasar.Elements;
using Quasar.Shaders;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Particles;
using Quasar.Render.Passes;
using Quasar.Trails;
using AvatarTennis.Scenes;
using Quasar.Language;

namespace AvatarTennis.Items.Game.HUD
{
    class PointResult : RenderItem
    {
        /// <summary>
        /// Runs at most one Show coroutine at a time; its Busy flag drives both visibility and when
        /// the next message starts.
        /// </summary>
        private CoroutineDispatcher dispatcher = new CoroutineDispatcher();

        private const float BgAlpha = 0.5f;

        private RefereeVoice referee;

        public PointResult(Stage stage)
        {
            referee = new RefereeVoice();
            msgQueue = new Queue<string>();

            this.stage = stage;
            stage.MatchLogic.OnGameEnded += MatchLogic_OnGameEnded;
            stage.MatchLogic.OnSetEnded += MatchLogic_OnSetEnded;
            stage.MatchLogic.OnMatchEnded += MatchLogic_OnMatchEnded;
            stage.MatchLogic.OnPointEnded += MatchLogic_OnPointEnded;
            stage.PointLogic.OnFoul += PointLogic_OnFoul;
            stage.PointLogic.OnLet += PointLogic_OnLet;

            // A full-width black strip 100 high, transparent until Show fades it up to BgAlpha.
            bg = new Sized2DRectangleMesh(new Vector2(Engine.GUIWidth, 100), Vector3.Zero);
            bg.Alpha = 0;
            addMesh(bg);

            text = new TextMesh(BitmapFontManager.Fonts["Title"], new TextDrawProperties(1.5f, HorizontalAlignment.Center), 32, true);
            text.Diffuse = Vector3.UnitX;
            addMesh(text);

        }

        void PointLogic_OnLet()
        {
            referee.Let();
            AddMessage("LET");
        }

        void PointLogic_OnFoul(bool doubleFault)
        {
            // The referee voices only a single fault, but both kinds are queued as translated
            // text.
            if (!doubleFault) { referee.Fault(doubleFault); }
            AddMessage(doubleFault ? "DOUBLE_FAULT".Translate() : "FAULT".Translate());
        }

        void AddMessage(string message)
        {
            msgQueue.Enqueue(message);
        }

        private void MatchLogic_OnPointEnded(Team winnerTeam, bool gameWon)
        {
            if (gameWon) return;

            // Scores are read from the serving team's side, so the text puts the server first; in
            // a tie-break, server 5 and receiver 3 give "5-3".
            int serverScore = stage.MatchLogic.GetGameScore(stage.MatchLogic.GameServingTeam);
            int receiverScore = stage.MatchLogic.GetGameScore(Enums.OppositeTeam(stage.MatchLogic.GameServingTeam));

            StringBuilder sb = new StringBuilder();
            // Outside tie-breaks the raw counts are turned into score states and their text; in a
            // tie-break the counts are shown as plain numbers.
            if (!stage.MatchLogic.IsTieBreak)
            {
                ScoreState serverState, receiverState;
                Enums.GetScoreState(serverScore, receiverScore, out serverState, out receiverState);
                sb.Append(Enums.GetScoreText(serverState));
                sb.Append("-");
                sb.Append(Enums.GetScoreText(receiverState));
                referee.Score(serverState, receiverState);
            }
            else
            {
                sb.AppendNumber(serverScore);
                sb.Append("-");
                sb.AppendNumber(receiverScore);
                referee.TieBreak();
            }

            AddMessage(sb.ToString());
        }

        private void MatchLogic_OnGameEnded(Team winnerTeam, bool setWon)
        {
            // When this game also wins the set, the set handler announces instead.
            if (setWon) return;

            referee.Game();

            AddMessage("GAME".Translate());
            addTeamMesg(winnerTeam);
        }

        private void MatchLogic_OnSetEnded(Team winnerTeam, bool matchWon)
        {
            // When this set also wins the match, only the match handler announces.
            if (matchWon) return;

            referee.Set();

            AddMessage("SET".Translate());
            addTeamMesg(winnerTeam);
        }

        private void MatchLogic_OnMatchEnded(Team winnerTeam)
        {
            referee.GameSetAndMatch();

            AddMessage("MATCH".Translate());
            addTeamMesg(winnerTeam);
        }

        private void addTeamMesg(Team team)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Player player in stage.Players)
            {
                if (player.Selection.Team != team) continue;
                if (sb.Length > 0) sb.Append('/');
                // Names of the winning team's players are joined with '/'. With more than two
                // players, each name is cut to its first 6 characters, so a 9-letter name shows 6
                // letters, while shorter names stay whole.
                if (stage.Players.Count <= 2 || player.Selection.PlayerName.Length < 6)
                    sb.Append(player.Selection.PlayerName);
                else
                    sb.Append(player.Selection.PlayerName.Substring(0, 6));
            }

            AddMessage(sb.ToString());
        }

        Sized2DRectangleMesh bg;
        TextMesh text;

        Stage stage;

        Queue<string> msgQueue;

        /// <summary>
        /// Dequeues without checking, so it must only start when the queue holds a message, which
        /// DoUpdate ensures.
        /// </summary>
        IEnumerable Show()
        {
            // Setting the length to zero reuses the text mesh's builder for the new message.
            text.StringBuilder.Length = 0;
            text.StringBuilder.Append(msgQueue.Dequeue());

            yield return Coroutines.Multiplex(
                Coroutines.TransitionAlpha(text, 0, 1, 2.5f),
                Coroutines.TransitionAlpha(bg, 0, BgAlpha, 2.5f));

            yield return Coroutines.WaitTime(800);

            yield return Coroutines.Multiplex(
                Coroutines.TransitionAlpha(text, 1, 0, 2.5f),
                Coroutines.TransitionAlpha(bg, BgAlpha, 0, 2.5f));
        }

        protected override void DoUpdate()
        {
            referee.Update();

            // Visible is read before the dispatcher starts, so a newly started message becomes
            // visible from the next update.
            Visible = dispatcher.Busy;
            if (dispatcher.Busy) dispatcher.Update();
            else if (msgQueue.Count > 0)
            {
                dispatcher.Start(Show());
            }

            base.DoUpdate();
        }

    }
}
