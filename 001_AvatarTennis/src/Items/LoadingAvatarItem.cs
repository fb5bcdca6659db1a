/*
 * Builds the pre-match loading screen from the StageLoader's current stage parameters, which must
 * already be set when it is constructed. It shows a framed stadium image with its name. For each
 * player selection it adds an avatar preview and a name label, placed by team and, in doubles, by
 * slot. A "VS" label starts at five times its size and shrinks toward normal size on every update.
 */
using System.Collections.Generic;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Template.Controls;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.GameUtils.Template;
using Quasar.Global;
using static Quasar.Global.Layout2D;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Shaders;
using Quasar.Textures;

namespace AvatarTennis.Items
{
	class LoadingAvatarItem : RenderItem
	{
		private RenderItem vsItem;
		private List<AvatarPreviewItem> previews = new List<AvatarPreviewItem>();
		
		public LoadingAvatarItem()
		{
			StageParameters stageParameters = AvatarTennis.Logic.Stage.StageLoader.Instance.StageParameters;
			
			StadiumDefinition stadiumDef = stageParameters.Stadium;
			
			LayoutData ownLayout = new LayoutData (
				new Vector2(0, Engine.GUIHeight * 0.28f),
				new Vector2(200));
			// The stadium frame sits centred at 0.28 of the GUI height with a 200×200 size.
			AddStadiumImage(stadiumDef, ownLayout);
			
			// AVATARS
			MatchType matchType = stageParameters.MatchType;
			
			foreach (PlayerSelection selection in stageParameters.Selections)
			{
				Vector2 playerPos;
				
				// X
				playerPos = new Vector2(
					(selection.Team == Team.Home ? -1 : 1) * Engine.GUIWidth * 0.3f, 0
				);
				
				// Y
				switch (matchType) {
					case MatchType.Singles:
						playerPos.Y = -Engine.GUIHeight * 0.1f;
						break;
					case MatchType.Doubles:
						// In doubles the first player sits at Y 0 and the second lower, at
						// −0.2·GUIHeight. The second is also pulled toward the centre, for example
						// from ±0.3 to ±0.24 of the GUI width. Match types other than these two
						// keep Y at 0.
						playerPos.Y = (selection.DoublesPlayer == DoublesPlayer.First) ?
							Engine.GUIHeight * 0.0f
							: -Engine.GUIHeight * 0.2f;
						if (selection.DoublesPlayer == DoublesPlayer.Second)
							playerPos.X *= 0.8f;
						break;
				}
				
				// PREVIEW
				AvatarPreviewItem preview = new AvatarPreviewItem(
					selection.Instance,
					new LayoutData (
						playerPos,
						new Vector2(Engine.GUIWidth * 0.35f, Engine.GUIHeight * 0.75f)));
				// Avatars on the right face left, so both sides look toward the centre.
				preview.LookingLeft = playerPos.X > 0;
				preview.TimeScale = 0.1f;
				previews.Add (preview);
				addChild (preview);
				
				// NAME
				LayoutData nameLayout = new LayoutData (
					new Vector2(0, Engine.GUIHeight * 0.4f),
					new Vector2(Engine.GUIWidth * 0.8f, Engine.GUIHeight * 0.1f));
				// The second doubles player's name shifts 0.05·GUIWidth toward the centre and
				// 0.1·GUIHeight down, so it doesn't overlap the first player's name.
				if (matchType == MatchType.Doubles && selection.DoublesPlayer == DoublesPlayer.Second)
					nameLayout.position += new Vector2( 
						(selection.Team == Team.Home ? 1 : -1) * Engine.GUIWidth * 0.05f,
						-Engine.GUIHeight * 0.1f);

				TextBoxMesh textBox = new TextBoxMesh(GameTemplate.TitleFont, new TextBoxDrawProperties(
					nameLayout, selection.Team == Team.Home ? HorizontalAlignment.Left
					: HorizontalAlignment.Right, VerticalAlignment.Middle), 32, false);
				textBox.Text = selection.PlayerName;
				// For AI selections the shown name is replaced by the AI character's name.
				AIPlayerSelection aiSelection = selection as AIPlayerSelection;
				if (aiSelection != null)
				{
					textBox.Text = aiSelection.Instance.Character.Name;
				}
				addMesh(textBox);
			}
		
			///////////////////
			// VS
			///////////////////
			vsItem = new RenderItem();
			{
				TextMesh vs = new TextMesh(GameTemplate.TitleFont, new TextDrawProperties(
					new Vector2(0), HorizontalAlignment.Center), 6, false);
				vs.Scale = 1.5f;
				vs.Text = "VS";
				vsItem.addMesh(vs);
				
				addChild(vsItem);
				vsItem.Transform.Scale = new Vector3(5);
			}
		}
			
		
		void AddStadiumImage(StadiumDefinition definition, LayoutData ld)
		{
			// BG
			BorderedRectangle bg = new BorderedRectangle(
				TextureManager.Textures["HUD/ImageSelectBG"],
				ld,
				10);
			
			// Actual code for image
			Layout2D.InsideBorderLayout(ld, 8, out ld);
			
			addMesh(bg);
			
			Sized2DRectangleMesh mesh = new Sized2DRectangleMesh(
				ld,
				TextureManager.Textures[definition.Icon]);
			addMesh(mesh);
			
			// NAME
			string name = definition.Name;
			LayoutData textLayout;
			// The name is inset a further 10 from the image area and anchored to the top.
			Layout2D.InsideBorderLayout(ld, 10, out textLayout);
			TextBoxMesh textBox = new TextBoxMesh(
				GameTemplate.StandardFont,
				new TextBoxDrawProperties(			                                      
			                                      textLayout,
			                                      0.8f,
			                                      HorizontalAlignment.Center,
			                                      VerticalAlignment.Top),
				name.Length);
			textBox.Text = name;
			textBox.Alpha = 1;
			textBox.Diffuse = Vector3.One;
			
			addMesh(textBox);
			
		}
		
		protected override void DoUpdate ()
		{
			// Each update closes 6% of the gap to normal size. Starting from 5, one update gives 5
			// + (1 − 5)·0.06 = 4.76. Later updates shrink the gap geometrically, so the scale
			// nears 1 without reaching it exactly.
			vsItem.Transform.Scale = Vector3.Lerp(vsItem.Transform.Scale, Vector3.One, 0.06f);
			
			base.DoUpdate ();
		}
	}
}
