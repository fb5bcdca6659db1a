/*
 * Shows one text value at a scoreboard point from a stage definition: a player name, a games or
 * points count, a serve marker or the serve speed. The constructor picks alignment, size and the
 * parse flag from the point's type, builds an LCD-font mesh at the definition's position and
 * rotation, and writes the starting text. Each frame, DoUpdate shows or hides the serve markers
 * and rewrites games and points from stage.MatchLogic. The speed meter instead hooks every
 * player's OnHit at construction and is rewritten only when a serve is hit.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Meshes;
using Quasar.Global;
using Quasar.Meshes.Text;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Stage;

namespace AvatarTennis.Items.Game
{
    class PoiTextItem : RenderItem
    {

		/// <summary>
		/// Kept so DoUpdate and OnHit can read the match logic and the ball after construction.
		/// </summary>
		AvatarTennis.Logic.Stage.Stage stage;
        TextMesh text;
		PoiDefinition.PoiType type;

		public PoiTextItem(PoiDefinition definition, AvatarTennis.Logic.Stage.Stage stage)
        {
			type = definition.Type;
			this.stage = stage;

			// Defaults apply to the name types, which change only the alignment and keep size 15.
			int size = 15;
			HorizontalAlignment align = HorizontalAlignment.Center;
			bool parseVals = true;

			switch (definition.Type)
			{
				case PoiDefinition.PoiType.Player1Name:
				case PoiDefinition.PoiType.Player2Name:
					align = HorizontalAlignment.Left;
					break;

				case PoiDefinition.PoiType.Player1Games:
				case PoiDefinition.PoiType.Player2Games:
				case PoiDefinition.PoiType.Player1Points:
				case PoiDefinition.PoiType.Player2Points:
				case PoiDefinition.PoiType.SpeedMeter:
					size = 3;
					break;

				case PoiDefinition.PoiType.Player1Serve:
				case PoiDefinition.PoiType.Player2Serve:
					align = HorizontalAlignment.Right;
					size = 1;
					parseVals = false;
					break;
			}

            text = new TextMesh(Quasar.Meshes.Text.BitmapFontManager.Fonts["LCD"], new TextDrawProperties(align), size, parseVals);
            text.Shader = Quasar.Shaders.ShaderManager.Shaders["Simple"];
            text.FirstMaterial.AlphaTest = 0.2f;
            text.FirstMaterial.SetForcedAlpha(false);
            text.Diffuse = new Vector3(1f, 1f, 0f);
            // Base scale for every type; the speed meter overrides it to 0.01 further down.
            text.Scale = 0.006f;
			
            this.addMesh(text);

            this.Transform.Translation = definition.Position;
            this.Transform.Rotation = definition.Rotation;

			switch (definition.Type)
			{
				case PoiDefinition.PoiType.Player1Serve:
				case PoiDefinition.PoiType.Player2Serve:
					text.Text = "X";
					break;

				case PoiDefinition.PoiType.Player1Games:
				case PoiDefinition.PoiType.Player2Games:
					text.StringBuilder.AppendNumber(0);
					break;

				case PoiDefinition.PoiType.Player1Points:
				case PoiDefinition.PoiType.Player2Points:
					text.StringBuilder.AppendNumber(0);
					break;

				case PoiDefinition.PoiType.SpeedMeter:
					text.Scale = 0.01f;
					text.StringBuilder.AppendNumber(0);
					break;

				case PoiDefinition.PoiType.Player1Name:
				case PoiDefinition.PoiType.Player2Name:
					// Names of every player on the matching team are joined with '.', so a doubles
					// side shows both names.
					foreach(Player player in stage.Players)
					{
						// && binds tighter than ||, so this reads (Home and Player1Name) or (Away
						// and Player2Name).
						if (player.Selection.Team == Team.Home && definition.Type == PoiDefinition.PoiType.Player1Name ||
							player.Selection.Team == Team.Away && definition.Type == PoiDefinition.PoiType.Player2Name)
						{
							if (text.StringBuilder.Length > 0)
							{
								text.StringBuilder.Append('.');
							}
							// Names are cut to six letters only when there are more than two
							// players; e.g. "ALEXANDER" and "BOB" in a four-player match give
							// "ALEXAN.BOB".
							if (stage.Players.Count <= 2 || player.Selection.PlayerName.Length < 6)
							{
								text.StringBuilder.Append(player.Selection.PlayerName.ToUpper());
							}
							else
							{
								text.StringBuilder.Append(player.Selection.PlayerName.Substring(0, 6).ToUpper());
							}
						}
					}
					// Caps the joined text at 12 characters; two six-letter names plus the dot
					// make 13, so the last letter is dropped.
					if (text.StringBuilder.Length > 12)
					{
						text.StringBuilder.Length = 12;
					}
					break;
			}

			// Names are written once here and are not refreshed by DoUpdate; only the speed meter
			// listens for hits.
			if (this.type == PoiDefinition.PoiType.SpeedMeter)
			{
				foreach (Player player in stage.Players)
				{
					player.OnHit += OnHit;
				}
			}
        }

		/// <summary>
		/// Reacts only to serves, so the speed stays on show until the next serve.
		/// </summary>
		void OnHit(ShotType shotType, bool isBackHand)
		{
			if (shotType == ShotType.Serve)
			{
				text.StringBuilder.Length = 0;
				// Dividing by KMH_TO_MPS turns m/s into km/h, e.g. 50 m/s gives 180.
				int speed = (int)Math.Min(999, stage.Ball.Body.LinearVelocity.Length() / GameGlobals.KMH_TO_MPS);
				// Pads to three digits: 85 shows as "085", while 999 is the largest value because
				// of the clamp above.
				if (speed < 100)
				{
					text.StringBuilder.AppendNumber(0);
				}
				text.StringBuilder.AppendNumber(speed);
			}
		}

        protected override void DoUpdate()
        {
            base.DoUpdate();

			switch (type)
			{
				case PoiDefinition.PoiType.Player1Serve:
					// Visible only while MatchLogic.ServingTeam is this marker's team.
					this.Visible = type == PoiDefinition.PoiType.Player1Serve && stage.MatchLogic.ServingTeam == Team.Home;
					break;
				case PoiDefinition.PoiType.Player2Serve:
					this.Visible = type == PoiDefinition.PoiType.Player2Serve && stage.MatchLogic.ServingTeam == Team.Away;
					break;
				case PoiDefinition.PoiType.Player1Games:
				case PoiDefinition.PoiType.Player2Games:
					// The builder is cleared before each append, because the value is rewritten
					// every frame.
					text.StringBuilder.Length = 0;
					switch (type)
					{
						case PoiDefinition.PoiType.Player1Games:
							text.StringBuilder.AppendNumber(stage.MatchLogic.GetSetScore(Team.Home));
							break;
						case PoiDefinition.PoiType.Player2Games:
							text.StringBuilder.AppendNumber(stage.MatchLogic.GetSetScore(Team.Away));
							break;
					}
					break;
				case PoiDefinition.PoiType.Player1Points:
				case PoiDefinition.PoiType.Player2Points:
					text.StringBuilder.Length = 0;
					// In a tie break the raw point counts are shown as numbers.
					if (stage.MatchLogic.IsTieBreak)
					{
						switch (type)
						{
							case PoiDefinition.PoiType.Player1Points:
								text.StringBuilder.AppendNumber(stage.MatchLogic.HomeCurrentGameScore);
								break;
							case PoiDefinition.PoiType.Player2Points:
								text.StringBuilder.AppendNumber(stage.MatchLogic.VisitorCurrentGameScore);
								break;
						}
					}
					else
					{
						ScoreState homeState, awayState;
						// Both counts go in together, so the state for one side can depend on the
						// other's count.
						Enums.GetScoreState(stage.MatchLogic.HomeCurrentGameScore, stage.MatchLogic.VisitorCurrentGameScore, out homeState, out awayState);
						switch (type)
						{
							case PoiDefinition.PoiType.Player1Points:
								text.StringBuilder.Append(Enums.GetScoreText(homeState));
								break;
							case PoiDefinition.PoiType.Player2Points:
								text.StringBuilder.Append(Enums.GetScoreText(awayState));
								break;
						}
					}
					break;
			}
        }
    }
}
