/*
 * Draws a rankings panel with 13 grid rows: a header row of column titles, then 12 rows that each
 * show position, name and score. Every update reads the RankingsList's current entries into these
 * rows and blanks the rows with no data, so the panel follows the list as it scrolls. The list's
 * move and cancel events only play interface sounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Language;
using Quasar.Meshes.Text;
using Quasar.GameUtils.Meshes;
using AvatarTennis;
using Quasar.Global;
using Quasar.Input;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic;
using Quasar.GameUtils.Player;
using AvatarTennis.Template;
using Quasar.GameUtils.Audio;
using AvatarTennis.Template.Controls;
using AvatarTennis.Logic.Stage;
namespace AvatarTennis.Template.Controls
{
	internal class RankingsListItem : RenderItem
	{
		private RankingsList selector;
		/// <summary>
		/// This struct holds references to meshes, so a copy read from entries still changes the
		/// meshes that were added to the panel.
		/// </summary>
		private struct RankingEntry
		{
			public TextBoxMesh pos;
			public TextBoxMesh name;
			public TextBoxMesh score;
		}
		/// <summary>
		/// Holds 12 rows. entries[0] sits in grid row 1, directly under the header.
		/// </summary>
		private List<RankingEntry> entries = new List<RankingEntry>();

		public RankingsListItem(RankingsList selector)
		{
			Layout2D.LayoutData area = new Layout2D.LayoutData(selector.Position, selector.Size);
			Layout2D.InsideHorizontalBorderLayout(area, 100f, out area);

			RenderItem item = new RenderItem();
			var panelMesh = new HUDRectangle(area);
			item.addMesh(panelMesh);

			Layout2D.LayoutData interior;
			Layout2D.InsideBorderLayout(area, 16f, out interior);

			// Row 0 holds the column titles, and rows 1 to 12 become data rows, so the panel shows
			// 12 rankings at a time.
			for (int i = 0; i < 13; i++)
			{
				Layout2D.LayoutData grid, colPos, colScore, colName;

				Layout2D.GridLayout(interior, 1, 13, 0, i, out grid);
				// Each row gets a 48-unit position column, which is then trimmed by 9 units. The
				// remainder is split again with 100 units fixed, to give separate score and name
				// columns.
				Layout2D.HorizontalFixedFloatLayout(grid, 48f, 0f, out colPos, out colName);
				Layout2D.GrowRight(colPos, -9f, out colPos);
				Layout2D.HorizontalFloatFixedLayout(colName, 100f, 0f, out colScore, out colName);

				if (i>0)
				{
					RankingEntry entry = new RankingEntry();
					entry.pos = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(colPos, HorizontalAlignment.Center, VerticalAlignment.Center), 8, true);
					entry.score = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(colScore, HorizontalAlignment.Center, VerticalAlignment.Center), 40, true);
					entry.name = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(colName, HorizontalAlignment.Left, VerticalAlignment.Center), 40, false);
                    entry.pos.Scale = entry.score.Scale = entry.name.Scale = 0.75f;
					this.entries.Add(entry);
                    item.addMesh(entry.pos);
                    item.addMesh(entry.score);
                    item.addMesh(entry.name);
				}
				else
				{
					// The titles use the same column rectangles as the data rows, so they line up
					// above them.
					var header = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(colScore, HorizontalAlignment.Center, VerticalAlignment.Center), 40, false);

					header.Diffuse = GameTemplate.DialogTitleColor;
					header.Text = LanguageManager.Texts["SCORE"];
					item.addMesh(header);
					header.Scale = 0.8f;

					header = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(colPos, HorizontalAlignment.Right, VerticalAlignment.Center), 40, false);
					header.Diffuse = GameTemplate.DialogTitleColor;
					header.Text = "#";
					item.addMesh(header);
					header.Scale = 0.8f;

					header = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(colName, HorizontalAlignment.Left, VerticalAlignment.Center), 40, false);
					header.Diffuse = GameTemplate.DialogTitleColor;
					header.Text = LanguageManager.Texts["NAME"];
					item.addMesh(header);
					header.Scale = 0.8f;
				}
			}

			this.addChild(item);
			this.selector = selector;
			selector.OnCancel += new Action<RankingsList, Microsoft.Xna.Framework.PlayerIndex>(selector_OnCancel);
			selector.OnMove += new Action<RankingsList>(selector_OnMove);
		}

		void selector_OnMove(RankingsList list)
		{
			GameTemplate.MoveAudio.Start();
		}


		void selector_OnCancel(RankingsList list, PlayerIndex playerIndex)
		{
			GameTemplate.LayoutCancelAudio.Start();
		}

		protected override void DoUpdate()
		{
			// The rows are refreshed on every update, before the base update runs.
			UpdateData();
			base.DoUpdate();
		}

		private void UpdateData()
		{

			var rankings = selector.GetEntries();

			int i = 0;
			// Only as many rows as both lists allow are filled. A null ranking leaves its row
			// showing whatever text it had before.
			for (; i < Math.Min(entries.Count, rankings.Count); i++)
			{
				var entry = entries[i];

				var rank = rankings[i];
                if (rank != null)
                {
                    entry.pos.StringBuilder.Length = 0;
                    // The number shown is the position in the list, BaseIndex + i + 1, counted
                    // from one, not CurrentRank. For example, BaseIndex 24 makes the first row
                    // show 25.
                    entry.pos.StringBuilder.AppendNumber(selector.BaseIndex + i + 1);
                    // A smaller CurrentRank than PreviousRank means the player moved up the table.
                    // Each of the three cases appends its own marker character.
                    if (rank.CurrentRank < rank.PreviousRank) entry.pos.StringBuilder.Append('ஸ');
                    else if (rank.CurrentRank > rank.PreviousRank) entry.pos.StringBuilder.Append('ஹ');
                    else entry.pos.StringBuilder.Append('஺');
                    entry.name.Text = rank.Name;
                    entry.score.StringBuilder.Length = 0;
                    entry.score.StringBuilder.AppendNumber(rank.RankPoints, AppendNumberOptions.SeparatorThousands);

                    // AI rows are white, and the human player's row uses the tint RGB 238, 199, 63
                    // so it stands out.
                    entry.pos.Diffuse = entry.score.Diffuse = entry.name.Diffuse = rank.IsAI ? Vector3.One : GameMath.RGBToVector(238, 199, 63);
                }
			}
			// Rows beyond the available rankings are blanked, so a short list leaves no old text
			// behind.
			for (; i < entries.Count; i++)
			{
				var entry = entries[i];
				entry.pos.Text = "";
				entry.name.Text = "";
				entry.score.Text = "";
			}
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
