/*
 * Shows the Extras menu as a four-icon selector with button hints. Picking an icon chooses the
 * next section: Settings by id, and the bonus, credits and other-games screens by constructing
 * them. Back on the layout and cancel on the selector both set the next section to the main menu.
 * Each MainLoop pass marks the player's presence as the extras menu before running the base loop.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.GameUtils.OtherGames;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using Quasar.GameUtils.XBLIG.CrossPromotion.Template;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Player;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using AvatarTennis.Template;

namespace AvatarTennis.Sections
{
    /// <summary>
    /// Extras menu in title screen
    /// </summary>
    class ExtrasSection : GUISection
    {
        ImageListSelector selector;

        public ExtrasSection()
            : base(ExtendedGameState.Extras, new Layout(String.Empty,
                LanguageManager.Texts["EXTRAS_TITLE"],
                ExtendedGameTemplate.Template))
        {
            // The order of these entries fixes the indices handled in selector_OnSelect: 0
            // settings, 1 bonus, 2 credits, 3 other games. Reordering them means updating that
            // switch.
            var imageData = new List<ImageListSelector.ImageData>();
            imageData.Add(new ImageListSelector.ImageData("GUI/MenuIcons/settings", "SETTINGS"));
            imageData.Add(new ImageListSelector.ImageData("GUI/MenuIcons/bonus", "BONUS_CONTENT"));
            imageData.Add(new ImageListSelector.ImageData("GUI/MenuIcons/credits", "CREDITS"));
            imageData.Add(new ImageListSelector.ImageData("GUI/MenuIcons/moregames", "OTHER_GAMES"));

            this.selector = new ImageListSelector(this.Layout, imageData);
            selector.OnSelect += selector_OnSelect;
            selector.OnCancel += selector_OnCancel;
            this.Layout.AddControl(selector);

            var instructions = new ButtonInstructions(this.Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Accept, LanguageExtender.Translate("OK"));
            instructions.AddInstructions(InputManager.MenuInputCodes.Back, LanguageExtender.Translate("BACK"));
            this.Layout.AddControl(instructions);

            // Back on the layout and cancel on the selector both lead to the main menu, so either
            // route leaves the menu.
            this.Layout.OnCancel += (layout, player) =>
                {
                    Back();
                    return true;
                };
        }

        void selector_OnCancel()
        {
            Back();
        }

        void selector_OnSelect(PlayerIndex pIndex, int index)
        {
            // Cases 0 to 3 follow the order of imageData; any other index falls through and leaves
            // the next section unchanged.
            switch (selector.CurrentIndex)
            {
                case 0:
                    // Settings is reached through a section id, while the other three cases hand
                    // BaseGame a freshly built section instance.
                    BaseGame.Instance.NextGameSectionId = ExtendedGameState.Settings;
                    break;
                case 1:
                    // The selecting player's index and this section's Id are passed to the bonus
                    // content section.
                    BaseGame.Instance.NextGameSection = new CrossPromotionSection(pIndex, ExtendedGameState.CrossPromotion, Id, ExtendedGameTemplate.Template);
                    break;
                case 2:
                    BaseGame.Instance.NextGameSection = new CreditsSection(Id, ExtendedGameTemplate.Template);
                    break;
                case 3:
                    BaseGame.Instance.NextGameSection = new OtherGamesSection(Id, AvatarTennisGame.AntialiasPass, "Ninja Showdown");
                    break;
            }
        }

        private void Back()
        {
            // Navigation only takes effect through NextGameSectionId, which this sets to the main
            // menu id.
            BaseGame.Instance.NextGameSectionId = BaseGame.MainMenuSectionId;
        }

        public override void MainLoop()
        {
            // Presence is set on every pass, before the base loop runs.
            Player.SetPresence(GamerPresenceMode.ExtrasMenu);

            base.MainLoop();
        }
    }
}
