/*
 * Draws the skill distribution screen for a PlayerSkillsControl. It builds one progress bar per
 * skill row, a framed selector with arrows that marks the highlighted row, a remaining-points
 * label and number, and an avatar preview holding the selected racket. It subscribes to the
 * control's events. OnChange moves the selector and plays the move sound. OnUpdatePoints refreshes
 * the bars, the number and its colour, and plays the interaction sound. Both paths end by updating
 * which arrows show.
 */
using AvatarTennis.Logic;
using AvatarTennis.Logic.Mode.Tennis;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Global;
using static Quasar.Global.Layout2D;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Shaders;
using Microsoft.Xna.Framework.Graphics;
using Quasar.GameUtils.Template;
using Quasar.Language;
using Quasar.Textures;
using Quasar.Xml;
using Quasar.GUI;
using System.Collections.Generic;
using Quasar.GameUtils.Logic.Mode;

namespace AvatarTennis.Template.Controls
{
	class PlayerSkillsControlItem : RenderItem
	{
		/// <summary>
		/// Rows are built for categories 0–4 only, so SkillCategories must have at least five
		/// entries before Count.
		/// </summary>
		const int MaxSkills = 5;
		
		PlayerSkillsControl skillsControl;
		
		TextBoxMesh remainingValue;
		
		List<ProgressBarItem> progressBarList;
		
		RenderItem selectionItem;
		Sized2DRectangleMesh leftArrow, rightArrow;
		
		LayoutData fullLayout;
		
		public PlayerSkillsControlItem (PlayerSkillsControl skillsControl)
		{
			this.skillsControl = skillsControl;
			
			fullLayout = new LayoutData (skillsControl.Size);
			// The control's full size is narrowed down through several layout steps into the area
			// holding the bars and the points label.
			Layout2D.GridLayout(fullLayout, 2, 1, 22, 1, out fullLayout);
			
			Layout2D.HorizontalFloatFixedLayout(
				fullLayout, skillsControl.Size.Y * 0.4f,
				0, out _, out fullLayout);
			
			Layout2D.InsideBorderLayout(fullLayout, 10, out fullLayout);
			
			///////////
			// Skill bars
			
			progressBarList = new List<ProgressBarItem>();
			
			LayoutData progressLayout = new LayoutData();
			
			BitmapFont font = BitmapFontManager.Fonts["Standard"];
			
			for (int i = 0; i < MaxSkills; ++i)
			{
				// This row grid (1, 6, 8, row) must match the call in updateSelector, or the
				// selector frame will not line up with its bar.
				Layout2D.GridLayout(fullLayout, 1, 6, 8, i, out progressLayout);
				Layout2D.InsideVerticalBorderLayout(progressLayout, 5, out progressLayout);
				ProgressBarItem progressBar = new ProgressBarItem(progressLayout, Enums.GetSkillCategoryText((SkillCategories)i), GameGlobals.CareerMaxSkillValue);
				progressBar.Value = skillsControl.GetSkillValue((SkillCategories)i);
				addChild(progressBar);
				progressBarList.Add(progressBar);
			}
			
			// After the loop `progressLayout` holds the last row. Only its size is used, grown by
			// 4, to size the selector frame that is moved between rows.
			Layout2D.OutsideBorderLayout(progressLayout, 4, out progressLayout);
			
			BorderedRectangle selectionRectangle = new BorderedRectangle(
				TextureManager.Textures["HUD/SquareBorder"],
				progressLayout.size,
				6
			);
			selectionRectangle.Shader = ShaderManager.Shaders["GUI"];
			
			// Selector
			selectionItem = new RenderItem();
			addChild(selectionItem);
			leftArrow = new Sized2DRectangleMesh(
				new Vector2(16, 32), TextureManager.Textures["HUD/BorderArrow"]);
			// Half the row width plus half the arrow width puts each arrow just outside the frame
			// edge. The right arrow mirrors the offset and flips its texture.
			leftArrow.Offset = new Vector2(-(progressLayout.Width + leftArrow.Size.X) * 0.5f, 0);
			selectionItem.addMesh(leftArrow);

			rightArrow = new Sized2DRectangleMesh(
				new Vector2(16, 32), TextureManager.Textures["HUD/BorderArrow"]);
			rightArrow.FlipX = true;
			rightArrow.Offset = leftArrow.Offset * new Vector2(-1, 1);
			selectionItem.addMesh(rightArrow);
			
			selectionItem.addMesh(selectionRectangle);
			
			///////////
			// Remaining points
			
			LayoutData remainingLayout;
			// A separate 1×5 grid places the remaining-points line in its last cell, below the
			// bars.
			Layout2D.GridLayout(fullLayout, 1, 5, 16, 4, out remainingLayout);
			
			
			TextBoxMesh remainingText = new TextBoxMesh(
				font,
				new TextBoxDrawProperties(remainingLayout,
				                          HorizontalAlignment.Left,
				                          VerticalAlignment.Middle),
				50);
			string remainingWord = "REMAINING_POINTS".Translate();
			remainingText.Text = remainingWord;
			addMesh(remainingText);

			remainingValue = new TextBoxMesh(
				BitmapFontManager.Fonts["StandardSelected"],
				new TextBoxDrawProperties(remainingLayout,
				                          HorizontalAlignment.Left,
				                          VerticalAlignment.Middle), 3, true);
			// The number starts 14 units after the measured width of the translated label, so it
			// follows the text in any language.
			remainingValue.Offset += new Vector2(font.MeasureString(remainingWord) + 14, 0);
			remainingValue.Diffuse = Vector3.UnitX;
			
			TennisPersistentGameData data = GameManager.PersistentData as TennisPersistentGameData;
			// Shows the saved points at first; updatePointItems at the end of the constructor
			// replaces this with the control's count.
			remainingValue.StringBuilder.AppendNumber(data.CareerData.Player.SkillPoints);
			addMesh(remainingValue);
			
			//////////
			// Avatar Preview
			LayoutData previewLayout = new LayoutData(
				new Vector2(-350, 0), new Vector2(512, 512));
			
			AvatarPreviewItem avatarPreview = new AvatarPreviewItem(
				previewLayout);
			
			// The preview holds the model of the racket currently selected in the career data.
			Element racketElement = ModelLoader.LoadModelDefinition("/Models/Rackets/Models", data.CareerData.SelectedRacket.Id);
			
			avatarPreview.SetPropElement(racketElement);
			
			addChild(avatarPreview);
			
			skillsControl.OnChange += new System.Action<int>(skillsControl_OnChange);
			// Both refreshes run once after subscribing, so the first frame matches the control's
			// state before any event fires.
			updateSelector();
			skillsControl.OnUpdatePoints += new System.Action(skillsControl_OnUpdatePoints);
			updatePointItems();
		}

		void updateSelectionArrows()
		{
			// Value / max > 0 holds exactly when the value is positive. The arrows mirror the
			// control's rules: left shows when a point can be refunded, right when one can be
			// spent.
			leftArrow.Alpha = (progressBarList[skillsControl.SelectedIndex].Value / (float)GameGlobals.CareerMaxSkillValue) > 0 ? 1 : 0;
			
			rightArrow.Alpha =
				skillsControl.RemainingPoints > 0 && (progressBarList[skillsControl.SelectedIndex].Value / (float)GameGlobals.CareerMaxSkillValue) < 1 ?
					1 : 0;
		}

		void skillsControl_OnUpdatePoints()
		{
			GameTemplate.InteractionAudio.Start();
			updatePointItems();
		}
		
		void updatePointItems()
		{
			for (int i = 0; i < MaxSkills; ++i)
				progressBarList[i].Value = skillsControl.GetSkillValue((SkillCategories)i);
			// The builder is cleared and refilled in place rather than assigned a new string. The
			// colour is (0,1,0) while points remain and (1,0,0) once none are left.
			remainingValue.StringBuilder.Length = 0;
			remainingValue.StringBuilder.AppendNumber(skillsControl.RemainingPoints);
			remainingValue.Diffuse = skillsControl.RemainingPoints > 0 ? Vector3.UnitY : Vector3.UnitX;
			
			updateSelectionArrows();
		}

		void updateSelector()
		{
			LayoutData rowLayout;
			
			Layout2D.GridLayout(fullLayout, 1, 6, 8,
				skillsControl.SelectedIndex, out rowLayout);
			Layout2D.InsideVerticalBorderLayout(rowLayout, 5, out rowLayout);
			
			// The selector item is translated to the row's position, carrying the frame and both
			// arrows with it.
			selectionItem.Transform.Translation = rowLayout.position.ToVector3();
			
			updateSelectionArrows();
		}

		void skillsControl_OnChange (int selectedIndex)
		{
			updateSelector();
			GameTemplate.MoveAudio.Start();
		}
	}
}
