/*
 * Career hub menu: an image list offers four entries, and choosing one asks the game to switch to
 * the matching career section. Cancelling from the selector or the layout sends the player back to
 * the main menu. A static index remembers the last chosen entry across new instances of this
 * section, so returning to the hub keeps that entry highlighted. Leaving by cancel resets that
 * index to the first entry.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Global;
using Quasar.Input;
using Quasar.Language;
using Quasar.Meshes.Text;
using Quasar.Shaders;
using Quasar.Textures;

namespace AvatarTennis.Sections
{
	class CareerSection : GUISection
	{
		ImageListSelector selector;
		
		/// <summary>
		/// Static, so it outlives this section instance and restores the highlight when the hub is
		/// rebuilt.
		/// </summary>
		static int lastIndex;
		
		public CareerSection()
			:base(ExtendedGameState.Career,
			      new Layout("", LanguageManager.Texts["CAREER"],
			                 Template.ExtendedGameTemplate.Template))
		{
			// Entry order here defines the indices handled in selector_OnSelect; reordering these
			// lines means updating that switch too.
			List<ImageListSelector.ImageData> data = new List<ImageListSelector.ImageData>();
			data.Add(new ImageListSelector.ImageData("GUI/CareerIcons/CareerEvents", "CALENDAR"));
			data.Add(new ImageListSelector.ImageData("GUI/CareerIcons/CareerGym", "GYM"));
			data.Add(new ImageListSelector.ImageData("GUI/CareerIcons/CareerRackets", "RACKETS"));
			data.Add(new ImageListSelector.ImageData("GUI/CareerIcons/CareerRanking", "RANKING"));
			
			selector = new ImageListSelector(Layout, data);
			selector.OnCancel += new System.Action(selector_OnCancel);
			selector.OnSelect += new System.Action<PlayerIndex, int>(selector_OnSelect);
			
			selector.CurrentIndex = lastIndex;
			
			Layout.AddControl(selector);
			
			ButtonInstructions buttons = new ButtonInstructions(Layout);
			buttons.AddInstructions(InputManager.MenuInputCodes.Accept, "OK".Translate());
			buttons.AddInstructions(InputManager.MenuInputCodes.Back, "BACK".Translate());
			Layout.AddControl(buttons);
			
			// SHORTCUT
			Layout.OnCancel += new System.Func<Layout, PlayerIndex, bool>(LayoutCancel);
		}


		void selector_OnSelect(PlayerIndex pIndex, int index)
		{
			// Switches on the selector's current index rather than the `index` argument. Setting
			// NextGameSection queues the new section instead of changing at once.
			switch (selector.CurrentIndex)
			{
				case 0:
					BaseGame.Instance.NextGameSection = new CareerTournamentSelectSection();
					break;
				case 1:
					BaseGame.Instance.NextGameSection = new CareerGymSection();
					break;
				case 2:
					BaseGame.Instance.NextGameSection = new CareerRacketSection();
					break;
				case 3:
					BaseGame.Instance.NextGameSection = new CareerRankingsSection();
					break;
			}
			
			// Stored so the next hub instance highlights the entry just chosen.
			lastIndex = selector.CurrentIndex;
		}

		void selector_OnCancel()
		{
			lastIndex = 0;
			Back();
		}
		
		void Back()
		{
			BaseGame.Instance.NextGameSectionId = BaseGame.MainMenuSectionId;
		}

		public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
		{
			// Both cancel paths reset the remembered entry before leaving, so the next visit
			// starts at the first entry.
			lastIndex = 0;
			Back();
			return true;
		}

		public override void MainLoop()
		{
			// Set every loop iteration, before the base loop runs.
			Player.SetPresence(GamerPresenceMode.CareerModeHomepage);
			base.MainLoop();
		}
	}
}
