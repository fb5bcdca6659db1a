/*
 * Provides the game's GUI template. The constructor sets the HUD rectangle margins, the shared
 * menu sounds, the dialog title colors and the font names, and registers a "CommonGroup" group
 * layout. Its factory overrides turn the game's own control type names into game elements and pass
 * every other type to the base template. CreateElement adds a background bar spanning the
 * controls' vertical extent to every layout except "Logo", then adds the logo on "MainMenu" or a
 * title bar on any other layout.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Quasar.GUI;
using Quasar.Audios;
using Quasar.Global;
using Quasar.GUI.Controls;
using Quasar.Language;
using Quasar.GameUtils.Template;
using AvatarTennis.Template.Controls;

namespace AvatarTennis.Template
{
	class ExtendedGameTemplate : GameTemplate
	{

		public ExtendedGameTemplate()
		{
			// All four margins get 32 and both pattern sizes get 64.
			HUDRectangleMargins[0] = HUDRectangleMargins[1] = HUDRectangleMargins[2] = HUDRectangleMargins[3] = 32;
			HUDRectanglePatternSize[0] = HUDRectanglePatternSize[1] = 64;

			// Audio
			GameTemplate.interactionAudio = new PooledAudio(Quasar.Audios.SoundEffectManager.SoundEffects[interactAudioName], 3);
			GameTemplate.selectorAudio = new PooledAudio(Quasar.Audios.SoundEffectManager.SoundEffects[selectorAudioName], 5);
			GameTemplate.cancelAudio = new PooledAudio(Quasar.Audios.SoundEffectManager.SoundEffects["MenuBack"], 3);
			GameTemplate.moveAudio = new PooledAudio(Quasar.Audios.SoundEffectManager.SoundEffects["MenuMove"], 3);

			// Text colors
			GameTemplate.DialogTitleColor = GameMath.RGBToVector(255, 200, 0);
			GameTemplate.DialogTitleColorDisabled = GameMath.RGBToVector(255, 50, 0);

			// Fonts
			GameTemplate.standardFont = "Standard";
			GameTemplate.titleFont = "Title";


			GroupConfiguration configuration = new GroupConfiguration();
			configuration.Loop = true;
			configuration.NavigateMode = GroupNavigateMode.Free;
			// The group sits at one eighth of the GUI height, with controls 80% of the GUI width
			// and 52 units tall.
			configuration.Position = new Vector2(0f, Engine.GUIHeight * 0.125f);
			configuration.Margin = 0f;
			configuration.HorizontalMode = GroupHorizontalLayoutMode.Center;
			configuration.ControlSize = new Vector2(Engine.GUIWidth * 0.8f, 52f);

			GroupConfigurationManager.Config.AddConfig("CommonGroup", configuration);
		}

		public override Quasar.GUI.Elements.GroupControlElement CreateGroupControl(Quasar.GUI.Controls.GroupControl control, Group group)
		{
			switch (control.ControlType)
			{
				case "Selector":
					// The cast relies on the ControlType string matching the control's real class
					// and throws otherwise.
					return new MenuSelectorItem(((Quasar.GUI.Controls.GroupControls.Selector)control));

				case "Button":
					return new MenuButtonItem(((Quasar.GUI.Controls.GroupControls.Button)control));
			}

			return base.CreateGroupControl(control, group);
		}

		public override Quasar.Element CreateControl(Quasar.GUI.Control control)
		{
			switch(control.ControlType)
			{
				case "PlayerSkillsControl":
					return new AvatarTennis.Template.Controls.PlayerSkillsControlItem((AvatarTennis.Template.Controls.PlayerSkillsControl)control);
				case "RacketSelectorControl":
					return new AvatarTennis.Template.Controls.RacketSelectorItem((AvatarTennis.Template.Controls.RacketSelector)control);
			}

			return base.CreateControl(control);
		}


		protected override void CreateElement(Layout layout, LayoutElement element)
		{
			if (layout.Id != "Logo")
			{
				// Both bounds start at 0, so the bar always reaches y = 0: a single control at Y =
				// 100 with height 40 gives top 120 and bottom 0. A layout with no controls gets a
				// bar from 0 to 0.
				float top = 0f;
				float bottom = 0f;
				foreach (Control control in layout.Controls)
				{
					
					float controlTop = control.Position.Y + control.Size.Y * 0.5f;
					float controlBottom = control.Position.Y + control.Size.Y * -0.5f;
					top = Math.Max(controlTop, top);
					bottom = Math.Min(controlBottom, bottom);
				}
				// Inserted as child 0, so the bar comes before the logo or title added below.
				element.insertChild(0, new Controls.BackgroundBarItem(bottom, top));
			}
			// A "Logo" layout gets no bar but still falls through to the title branch.
			if (layout.Id == "MainMenu")
			{
				element.addChild(new Controls.LogoItem());
			}
			else
			{
				element.addChild(new ExtendedLayoutTitle(layout));
			}
		}

		#region Constants

		/// <summary>
		/// The template name that sections pass to their Layout constructors.
		/// </summary>
		public static string Template = "Game";
		#endregion

	}
}
