/*
 * Exhibition screen for choosing singles or doubles. The two image entries are in the order that
 * is cast to MatchType. Selecting one stores the type in the exhibition setup and opens player
 * selection for the player who entered this screen. Cancel, from either the selector or the
 * layout, returns to the main menu by section id.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Mode.Tennis;

namespace AvatarTennis.Sections
{
    /// <summary>
    /// Match type selection section (singles or doubles)
    /// </summary>
    class MatchTypeSelectSection : GUISection
    {
        ImageListSelector selector;
        /// <summary>
        /// The player who opened this screen. It is passed on to PlayerSelectSection instead of the
        /// index reported by the selection event.
        /// </summary>
        PlayerIndex playerIndex;

        /// <summary>
        /// Builds the match type selection section
        /// </summary>
        /// <param name="playerIndex">Player making the selection</param>
        public MatchTypeSelectSection(PlayerIndex playerIndex)
            : base(ExtendedGameState.MatchTypeSelect, new Layout("", LanguageManager.Texts["MATCHTYPE_TITLE"],
                Template.ExtendedGameTemplate.Template))
        {
            this.playerIndex = playerIndex;

            List<ImageListSelector.ImageData> imageList = new List<ImageListSelector.ImageData>();
            // Singles comes first and doubles second. The selection handler relies on this order,
            // because it casts the list index straight to MatchType.
            imageList.Add(new ImageListSelector.ImageData("GUI/singles", "SINGLES"));
            imageList.Add(new ImageListSelector.ImageData("GUI/doubles", "DOUBLES"));

            selector = new ImageListSelector(Layout, imageList);
            selector.OnCancel += new Action(selector_OnCancel);
            selector.OnSelect += new Action<PlayerIndex, int>(selector_OnSelect);
            Layout.AddControl(selector);

            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Select, "OK".Translate());
            instructions.AddInstructions(InputManager.MenuInputCodes.Cancel, "BACK".Translate());
            Layout.AddControl(instructions);

            Layout.OnCancel += new Func<Layout, PlayerIndex, bool>(LayoutCancel);
        }
        private void selector_OnSelect(PlayerIndex pIndex, int index)
        {
            // The index is used directly as the enum value, so index 0 and index 1 must match the
            // MatchType order for singles and doubles.
            var matchType = (MatchType)selector.CurrentIndex;

            var data = GameManager.PersistentData as TennisPersistentGameData;
            // The choice is written to the shared persistent data before the next section is
            // built, so PlayerSelectSection can read it from there.
            data.ExhibitionSetup.MatchType = matchType;

            // The constructor's playerIndex is forwarded, keeping the same player in control
            // across the two screens.
            BaseGame.Instance.NextGameSection = new PlayerSelectSection(playerIndex);
        }
        private void selector_OnCancel()
        {
            Back();
        }
        /// <summary>
        /// Layout Cancel delegate
        /// </summary>
        /// <param name="layout">Layout calling it</param>
        /// <param name="whoPressed">Who Pressed Cancel</param>
        /// <returns>True</returns>
        public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            // Returning true reports the cancel as handled.
            return true;
        }
        private void Back()
        {
            // Cancel returns to the main menu.
            BaseGame.Instance.NextGameSectionId = BaseGame.MainMenuSectionId;
        }

        /// <summary>
        /// Main Loop, also controls camera
        /// </summary>
        public override void MainLoop()
        {
            Player.SetPresence(GamerPresenceMode.CareerHome);

            base.MainLoop();
        }
    }
}
