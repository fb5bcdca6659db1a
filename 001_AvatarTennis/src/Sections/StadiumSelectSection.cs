/*
 * Shows a picker with a Random entry followed by one image per stadium definition. Choosing an
 * entry stores the stadium in the exhibition setup, prepares the next round and switches to
 * loading. Cancelling from either the selector or the layout rebuilds the player-select screen for
 * the same controller.
 */
using System;
using System.Collections.Generic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Template;
using AvatarTennis.Template.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;
using Quasar.GameUtils.Template ;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Logic;
namespace AvatarTennis.Sections
{
    class StadiumSelectSection : GUISection
    {
        private ImageListSelector selector;

        /// <summary>
        /// This is kept only so that Back can reopen player select for the same player.
        /// </summary>
        private PlayerIndex playerIndex;

        public StadiumSelectSection(Microsoft.Xna.Framework.PlayerIndex index)
            : base(ExtendedGameState.StadiumSelect, new Layout("", LanguageManager.Texts["WORLDSELECT_TITLE"], ExtendedGameTemplate.Template))
        {
            playerIndex = index;

            List<ImageListSelector.ImageData> data = new List<ImageListSelector.ImageData>();
            // Random must stay first, because selector_OnSelect subtracts one from the index to find the
            // definition.
            data.Add(new ImageListSelector.ImageData("GUI/StadiumIcons/Random", "RANDOM"));

            // Selector entry i + 1 shows definition i, because Random sits at entry 0.
            for (int i = 0; i < StadiumDefinitionManager.Instance.DefinitionCount; i++)
            {
                StadiumDefinition sd = StadiumDefinitionManager.Instance.GetDefinition(i);
                data.Add(new ImageListSelector.ImageData(sd.Icon, sd.Name));
            }

            selector = new ImageListSelector(Layout, data);
            selector.OnCancel += selector_OnCancel;
            selector.OnSelect += selector_OnSelect;
            Layout.AddControl(selector);

            ButtonInstructions buttons = new ButtonInstructions(Layout);
            buttons.AddInstructions(InputManager.MenuInputCodes.Interact, LanguageExtender.Translate("OK"));
            buttons.AddInstructions(InputManager.MenuInputCodes.Back, LanguageExtender.Translate("BACK"));
            Layout.AddControl(buttons);

            Layout.OnCancel += LayoutCancel;

            XACTJukebox.Instance.StartSonglist("Exhibition");
        }

        void selector_OnSelect(PlayerIndex pIndex, int index)
        {
            var pgd = GameManager.PersistentData as TennisPersistentGameData;

            // The selector's CurrentIndex is read here, not the index argument.
            int si = selector.CurrentIndex;
            if (si == 0)
            {
                // Random picks Next(0, count), which gives 0 to count - 1, and then adds one to
                // skip the Random entry. For example, with 4 stadiums si becomes 1 to 4 and maps
                // to definitions 0 to 3.
                si = 1 + GameMath.Random.Next(0, StadiumDefinitionManager.Instance.DefinitionCount);
            }


            if (si >= 0)
            {
                // si - 1 undoes the one-entry offset left by Random.
                pgd.ExhibitionSetup.Stadium = StadiumDefinitionManager.Instance.GetDefinition(si - 1);
                // The stadium is stored before PrepareNextRound runs and before loading starts.
                GameManager.PrepareNextRound();
                BaseGame.Instance.NextGameSectionId = ExtendedGameState.Loading;
            }
        }

        /// <summary>
        /// On Yes, TryBuy is started for the controller that answered, with this layout passed in.
        /// </summary>
        private void OnTrialDialog(DialogResult result, PlayerIndex whoPressed)
        {
            if (result == DialogResult.Yes)
            {
                PlatformInterface.Instance.TryBuy(whoPressed, Layout);              
            }
        }

        private void selector_OnCancel()
        {
            Back();
        }

        /// <summary>
        /// Returns true after navigating back, and goes through the same Back as selector cancel.
        /// </summary>
        public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            return true;
        }

        private void Back()
        { 
            BaseGame.Instance.NextGameSection = new PlayerSelectSection(this.playerIndex);
        }

        public override void MainLoop()
        {
            Player.SetPresence(Quasar.GameUtils.Game.GamerPresenceMode.WorldSelect);
            base.MainLoop();
        }
    }
}
