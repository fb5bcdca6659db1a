/*
 * Builds and keeps up to date the in-match scoreboard that sits in a lower corner of the screen,
 * then fades it out a few seconds after each point starts. The constructor creates a background
 * and six text boxes: names, games and points for the Home and Away sides. It fills the names once
 * and subscribes to the stage's point-start event. Each time that event fires, Show restarts the
 * fade timer and updateBoard re-reads the scores from MatchLogic and lays everything out again.
 * DoUpdate turns the time since the last Show into an alpha for the whole item.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.GameUtils.Template;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Textures;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Stage;

namespace AvatarTennis.Items.Game.HUD
{
    /// <summary>
    /// Scoreboard displayed in-game, with live scores of an ongoing match
    /// </summary>
    class ScoreBoard : RenderItem
    {
        /// <summary>
        /// Kept so updateBoard can read MatchLogic scores on every refresh, not only during
        /// construction.
        /// </summary>
        Stage stage;
        BorderedRectangle bg;

        TextBoxMesh player1Name;
        TextBoxMesh player1Games;
        TextBoxMesh player1Points;
        TextBoxMesh player2Name;
        TextBoxMesh player2Games;
        TextBoxMesh player2Points;

        /// <summary>
        /// Builds the ScoreBoard with live score information of a match
        /// </summary>
        /// <param name="stage">Stage this item is created into</param>
        public ScoreBoard(Stage stage)
        {
            this.stage = stage;

            // The 100-unit size lasts only until updateBoard runs at the end of this constructor
            // and sets the size to fit the text.
            bg = new BorderedRectangle(TextureManager.Textures["HUD/ScoreBoardBG"], new Vector2(100), 0.8f * 20);
            addMesh(bg);

            BitmapFont font = BitmapFontManager.Fonts["StandardSelected"];
            
            // Names and points share the StandardSelected font and the Vector3.UnitX diffuse,
            // while the games boxes below use the Standard font and the default diffuse.
            player1Name = new TextBoxMesh(font, new TextBoxDrawProperties(), 35, true);
            player1Name.Diffuse = Vector3.UnitX;
            // Get the player(s) names in this team
            foreach (Player player in stage.Players)
            {
                // Only Home players go into the first row. Several Home players are joined with "
                // / ", so two Home players named A and B give "A / B". If there are no Home
                // players the row stays empty.
                if (player.Selection.Team != Team.Home) continue;

                if (player1Name.StringBuilder.Length > 0)
                    player1Name.StringBuilder.Append(" / ");
                player1Name.StringBuilder.Append(player.Selection.PlayerName);
            }
            addMesh(player1Name);

            player2Name = new TextBoxMesh(font, new TextBoxDrawProperties(), 35, true);
            player2Name.Diffuse = Vector3.UnitX;
            foreach (Player player in stage.Players)
            {
                if (player.Selection.Team != Team.Away) continue;

                if (player2Name.StringBuilder.Length > 0)
                    player2Name.StringBuilder.Append(" / ");
                player2Name.StringBuilder.Append(player.Selection.PlayerName);
            }
            addMesh(player2Name);

            player1Games = new TextBoxMesh(BitmapFontManager.Fonts["Standard"], new TextBoxDrawProperties(), 3, true);
            player2Games = new TextBoxMesh(BitmapFontManager.Fonts["Standard"], new TextBoxDrawProperties(), 3, true);
            addMesh(player1Games);
            addMesh(player2Games);

            player1Points = new TextBoxMesh(font, new TextBoxDrawProperties(), 3, true);
            player2Points = new TextBoxMesh(font, new TextBoxDrawProperties(), 3, true);
            player1Points.Diffuse = player2Points.Diffuse = Vector3.UnitX;
            addMesh(player1Points);
            addMesh(player2Points);

            // Runs once here so the board has a size, a position and the opening scores before the
            // first point-start event arrives.
            updateBoard();

            stage.PointLogic.OnPointStart += new Action(PointLogic_OnPointStart);
        }
        void PointLogic_OnPointStart()
        {
            // Restarting the fade timer here means the board reappears at the start of every
            // point.
            Show();
            updateBoard();
        }
        private void updateBoard()
        {
            BitmapFont font = BitmapFontManager.Fonts["StandardSelected"];

            // Width comes from the longer team name plus 60 units, which is the fixed score column
            // for games and points.
            float maxWidth = Math.Max(GameTemplate.StandardFont.MeasureString(player1Name.StringBuilder.ToString()),
                GameTemplate.StandardFont.MeasureString(player2Name.StringBuilder.ToString()));

            // The 60 units are added after the longer name is measured. For example, names
            // measuring 140 and 100 give a width of 200.
            maxWidth += 60;

            // The height is one text row scaled by 1.5 × 0.8, which is 1.2 × BaseHeight of the
            // selected font.
            Layout2D.LayoutData baseData = new Layout2D.LayoutData(new Vector2(maxWidth, font.FontInfo.BaseHeight * 1.5f * 0.8f));
            // Adding half the size pins the box's edge, not its centre, at −0.4 GUIWidth and −0.35
            // GUIHeight. Longer names therefore widen the board away from that point instead of
            // around it.
            Transform.Translation = new Vector3(Engine.GUIWidth * -0.4f + baseData.size.X * 0.5f,
                Engine.GUIHeight * -0.35f+ baseData.size.Y * 0.5f, 0f);

            Layout2D.LayoutData bgData;
            // The background is the base area expanded outward by the 22 border, so the text never
            // reaches the background's edge.
            Layout2D.OutsideBorderLayout(baseData, 22f, out bgData);

            bg.Size = bgData.size;

            Layout2D.LayoutData nameColumn, scoreColumn;
            // The score column is the fixed 60-unit one; the out order is scoreColumn then
            // nameColumn.
            Layout2D.HorizontalFloatFixedLayout(baseData, 60f, 0, out scoreColumn, out nameColumn);

            Layout2D.LayoutData nameData1, nameData2, player1GamesData;
            // The name column is split into one column and two rows: cell 0 is the Home row and
            // cell 1 is the Away row, matching the score grid's rows.
            Layout2D.GridLayout(nameColumn, 1, 2, 0f, 0, out nameData1);
            Layout2D.GridLayout(nameColumn, 1, 2, 0f, 1, out nameData2);
            // The 2x2 grid in scoreColumn is filled by index: 0 home games, 1 home points, 2 away
            // games, 3 away points.
            Layout2D.GridLayout(scoreColumn, 2, 2, 0f, 0, out player1GamesData);

            Layout2D.LayoutData player1PointsData, player2GamesData, player2PointsData;
            Layout2D.GridLayout(scoreColumn, 2, 2, 0f, 1, out player1PointsData);
            Layout2D.GridLayout(scoreColumn, 2, 2, 0f, 2, out player2GamesData);
            Layout2D.GridLayout(scoreColumn, 2, 2, 0f, 3, out player2PointsData);

            player1Name.DrawProperties = new TextBoxDrawProperties(nameData1, 0.8f, HorizontalAlignment.Left, VerticalAlignment.Middle);
            player2Name.DrawProperties = new TextBoxDrawProperties(nameData2, 0.8f, HorizontalAlignment.Left, VerticalAlignment.Middle);

            // The builders are cleared before appending, because this runs again at every point.
            // Without clearing, each new score would be added after the old one.
            player1Games.StringBuilder.Length = 0;
            player2Games.StringBuilder.Length = 0;
            player1Points.StringBuilder.Length = 0;
            player2Points.StringBuilder.Length = 0;

            var gameScoreHome = stage.MatchLogic.GetGameScore(Team.Home);
            var gameScoreAway = stage.MatchLogic.GetGameScore(Team.Away);
            // In normal games, GetScoreState takes both counts at once, so one side's label can
            // depend on the other side's count. The label text then comes from GetScoreText.
            if (!stage.MatchLogic.IsTieBreak)
            {
                ScoreState home, away;
                Enums.GetScoreState(gameScoreHome, gameScoreAway, out home, out away);

                player1Points.StringBuilder.Append(Enums.GetScoreText(home));
                player2Points.StringBuilder.Append(Enums.GetScoreText(away));
            }
            else
            {
                // In a tie-break the raw point counts are shown as plain numbers.
                player1Points.StringBuilder.AppendNumber(gameScoreHome);
                player2Points.StringBuilder.AppendNumber(gameScoreAway);
            }
            // The games column shows GetSetScore for each team and is refreshed on the same
            // schedule as the points.
            player1Games.StringBuilder.AppendNumber(stage.MatchLogic.GetSetScore(Team.Home));
            player2Games.StringBuilder.AppendNumber(stage.MatchLogic.GetSetScore(Team.Away));

            player1Games.DrawProperties = new TextBoxDrawProperties(player1GamesData, 0.8f, HorizontalAlignment.Right, VerticalAlignment.Middle);
            player2Games.DrawProperties = new TextBoxDrawProperties(player2GamesData, 0.8f, HorizontalAlignment.Right, VerticalAlignment.Middle);

            player1Points.DrawProperties = new TextBoxDrawProperties(player1PointsData, 0.8f, HorizontalAlignment.Center, VerticalAlignment.Middle);
            player2Points.DrawProperties = new TextBoxDrawProperties(player2PointsData, 0.8f, HorizontalAlignment.Center, VerticalAlignment.Middle);
        }

        float lastTimeShow;
        /// <summary>
        /// Show the scoreboard for a while
        /// </summary>
        public void Show()
        {
            // Only the time is stored. DoUpdate derives visibility from it on each frame.
            lastTimeShow = Timer.DefaultTimer.TotalTimeSeconds;
        }
        /// <summary>
        /// Update function
        /// </summary>
        protected override void DoUpdate()
        {
            float timeSince = Timer.DefaultTimer.TimeSince(lastTimeShow);
            // The board stays fully opaque for 1.5 s, then fades linearly to zero at 3 s. For
            // example, at 2.25 s: 2.25/3 − 0.5 = 0.25, × 2 = 0.5, so the alpha is 0.5.
            float cAlpha = 1f - GameMath.Saturate(Math.Max(0f, timeSince / 3f - 0.5f) * 2);
            SceneUtils.SetAlphaRecursive(this, cAlpha);

            // Once the fade is nearly finished, the item is hidden so it stops drawing instead of
            // drawing at alpha zero.
            Visible = cAlpha > 0.01f;

            base.DoUpdate();
        }
    }
}
