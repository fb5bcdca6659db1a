/*
 * Builds the main menu as an image list selector whose entries depend on whether the game runs as
 * a trial. In the full version the entries are Career, Exhibition, How to play and Extras. A trial
 * gets Exhibition, a buy entry and a Career entry that asks to buy instead, then How to play and
 * Extras. MainLoop rebuilds the selector whenever the trial state changes, for example after a
 * purchase. It also sends a friend notification when the tertiary button is pressed. Cancel from
 * the layout or the selector leads to the main screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Audios;
using Quasar.GameUtils.Game;
using Quasar.Global;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Input;
using AvatarTennis.Logic.Mode.Tennis;
using Quasar.Language;
using Quasar.GameUtils.Sections;
using AvatarTennis.Template;

namespace AvatarTennis.Sections
{
	/// <summary>
	/// Main menu.
	/// </summary>
	class MainMenuSection : Quasar.GameUtils.Sections.GUISection
	{
		/// <summary>
		/// Kept so refreshMenu can remove the old selector before adding a rebuilt one.
		/// </summary>
		Quasar.GameUtils.Template.Controls.ImageListSelector selector;

		public MainMenuSection()
			: base(BaseGame.MainMenuSectionId, new Layout("MainMenu", "MainMenu", ExtendedGameTemplate.Template))
		{
			// Records the trial state the first menu is built for; MainLoop compares against it.
			wasTrial = PlatformInterface.Instance.IsTrial;
			refreshMenu();

			ButtonInstructions instructions = new ButtonInstructions(this.Layout);
			instructions.AddInstructions(Quasar.Input.InputManager.MenuInputCodes.PrimaryFire, Quasar.Language.LanguageExtender.Translate("OK"));
			instructions.AddInstructions(Quasar.Input.InputManager.MenuInputCodes.MenuTertiary, Quasar.Language.LanguageExtender.Translate("NOTIFY_FRIENDS"));
			Layout.AddControl(instructions);

			Layout.OnCancel += (Layout l, PlayerIndex p) => { Back(); return true; };
		}

		private bool wasTrial;
		private void refreshMenu()
		{
			// Null on the first call from the constructor, so there is nothing to remove.
			if (selector != null)
			{
				Layout.Remove(selector);
			}
			List<Quasar.GameUtils.Template.Controls.ImageListSelector.ImageData> options = new List<Quasar.GameUtils.Template.Controls.ImageListSelector.ImageData>();
			if (!PlatformInterface.Instance.IsTrial)
			{
				options.Add(new Quasar.GameUtils.Template.Controls.ImageListSelector.ImageData(
					"GUI/MenuIcons/careermode",
					Quasar.Language.LanguageExtender.Translate("CAREER"),
					delegate(PlayerIndex pIndex)
					{
						TennisPersistentGameData persistent = (TennisPersistentGameData)GameManager.PersistentData;
						// The career is loaded before the section switch, so the Career section
						// starts with that data.
						persistent.LoadCareer();
						BaseGame.Instance.NextGameSectionId = ExtendedGameState.Career;
					}));
			}

			options.Add(new Quasar.GameUtils.Template.Controls.ImageListSelector.ImageData(
				"GUI/MenuIcons/exhibitionmode",
				Quasar.Language.LanguageExtender.Translate("EXHIBITION"),
				delegate(PlayerIndex pIndex)
				{
					TennisPersistentGameData persistent = (TennisPersistentGameData)GameManager.PersistentData;
					// Exhibition data is prepared first, then the match type screen opens for the
					// player who chose the entry.
					persistent.PrepareExhibition();
					BaseGame.Instance.NextGameSection = new MatchTypeSelectSection(pIndex);
				}));

			if (PlatformInterface.Instance.IsTrial)
			{
				options.Add(new Quasar.GameUtils.Template.Controls.ImageListSelector.ImageData(
					"GUI/MenuIcons/buy",
					Quasar.Language.LanguageExtender.Translate("UNLOCK_FULL"),
					delegate(PlayerIndex pIndex) { PlatformInterface.Instance.TryBuy(pIndex, this.Layout); }));
				// In a trial, Career stays in the list but only opens a Yes/No dialog offering to
				// buy.
				options.Add(new Quasar.GameUtils.Template.Controls.ImageListSelector.ImageData(
					"GUI/MenuIcons/careermode",
					Quasar.Language.LanguageExtender.Translate("CAREER"),
					new Vector3(0.5f),
					delegate(PlayerIndex pIndex)
					{
						this.Layout.ShowDialog(Quasar.Language.LanguageExtender.Translate("TRIAL_MODE"), Quasar.Language.LanguageExtender.Translate("TRIAL_MODE_UNLOCK_CAREER"),
							DialogOptions.Yes | DialogOptions.No,
							delegate(DialogResult dr, PlayerIndex who)
							{
								if (dr == DialogResult.Yes)
								{
									// Uses the player who answered the dialog, not the one who
									// opened it.
									PlatformInterface.Instance.TryBuy(who, this.Layout);
								}
							});
					}));
			}

			options.Add(new Quasar.GameUtils.Template.Controls.ImageListSelector.ImageData(
				"GUI/MenuIcons/howtoplay",
				Quasar.Language.LanguageExtender.Translate("HOW_TO_PLAY"),
				delegate(PlayerIndex pIndex) { BaseGame.Instance.NextGameSection = new HowToPlaySection(Id, ExtendedGameTemplate.Template); }));

			options.Add(new Quasar.GameUtils.Template.Controls.ImageListSelector.ImageData(
				"GUI/MenuIcons/extras",
				Quasar.Language.LanguageExtender.Translate("EXTRAS"),
				delegate(PlayerIndex pIndex) { BaseGame.Instance.NextGameSection = new ExtrasSection(); }));

			selector = new Quasar.GameUtils.Template.Controls.ImageListSelector(this.Layout, options);
			selector.OnCancel += new Action(selector_OnCancel);
			Layout.AddControl(selector);
		}

		void selector_OnCancel()
		{
			Back();
		}

		private void Back()
		{
			BaseGame.Instance.GoToMainScreen();
		}

		public override void MainLoop()
		{
			// wasTrial is updated after the rebuild, so the menu is rebuilt once per change rather
			// than every frame.
			if (PlatformInterface.Instance.IsTrial != wasTrial)
			{
				refreshMenu();
				wasTrial = PlatformInterface.Instance.IsTrial;
			}

			Quasar.GameUtils.Player.Player.SetPresence(Quasar.GameUtils.Game.GamerPresenceMode.MainMenu);

			// check extra input
			PlayerIndex who;
			if (InputManager.MenuTerciary(out who))
			{
				var gamer = PlatformInterface.Instance.GetGamer(who);
				// Skips a null gamer and gamers not signed in to the service, since the
				// notification is sent through the service.
				if (gamer != null && gamer.IsSignedInToService)
				{
					PlatformInterface.Instance.SendToFriends(who, LanguageExtender.Translate("GAME_NOTIFY_FRIENDS_TEXT"));
				}
			}

			base.MainLoop();

		}

	}
}
