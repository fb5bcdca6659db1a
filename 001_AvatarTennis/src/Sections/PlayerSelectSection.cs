/*
 * Runs the exhibition player-select screen: a PlayerSelector for joining, avatar, racket and AI
 * difficulty choices, plus button hints. On accept it rewrites the persistent exhibition setup
 * with one selection per selector entry and moves on to stadium selection. Cancelling from either
 * the selector or the layout returns to match-type selection. The Exhibition song list starts when
 * the section is built, and lobby presence is set on every main-loop pass.
 */
using System.Collections.Generic;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Template;
using AvatarTennis.Template.Controls;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Input;
using Quasar.Language;
using Microsoft.Xna.Framework;
using Quasar.GUI;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Global;

namespace AvatarTennis.Sections
{
    class PlayerSelectSection : GUISection
    {
        private PlayerSelector selector;
        /// <summary>
        /// The pad that opened this screen; it is passed on to the next and previous sections.
        /// </summary>
        private PlayerIndex playerIndex;

        public PlayerSelectSection(PlayerIndex mainPlayer)
            : base(ExtendedGameState.PlayerSelect, new Layout("", LanguageManager.Texts["PLAYERSELECT_TITLE"], ExtendedGameTemplate.Template))
        {
            this.playerIndex = mainPlayer;
            selector = new PlayerSelector(Layout, mainPlayer);
            selector.OnCancel += selector_OnCancel;
            selector.OnAccept += selector_OnAccept;
            Layout.AddControl(selector);

            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Select, "JOIN/SELECT".Translate());
            instructions.AddInstructions(InputManager.MenuInputCodes.MenuSecondaryNext, InputManager.MenuInputCodes.MenuSecondaryPrevious, "RACKET".Translate());
            instructions.AddInstructions(InputManager.MenuInputCodes.MenuSecondaryUp, "SIGN_IN".Translate());
            instructions.AddInstructions(InputManager.MenuInputCodes.MenuSecondaryDown, "USE_OWN_AVATAR".Translate());
            instructions.AddInstructions(InputManager.MenuInputCodes.MenuSelectorNext, InputManager.MenuInputCodes.MenuSelectorPrevious, "DIFFICULTY".Translate());
            instructions.AddInstructions(InputManager.MenuInputCodes.Cancel, "BACK".Translate());

            Layout.AddControl(instructions);

            Layout.OnCancel += LayoutCancel;

            XACTJukebox.Instance.StartSonglist("Exhibition");
        }

        void selector_OnAccept()
        {
            TennisPersistentGameData data = GameManager.PersistentData as TennisPersistentGameData;
            ExhibitionSetup setup = data.ExhibitionSetup;

            // Clears earlier selections so that returning to this screen does not add players
            // twice.
            setup.ClearSelections();
            List<PlayerIndex> playerList = new List<PlayerIndex>();

            // Ids start at 1 and follow the order of selector.Players; team and doubles slot are
            // derived from the id.
            short playerId = 1;
            foreach (PlayerSelector.PlayerSelectData selectedPlayer in selector.Players)
            {
                if (selectedPlayer.IsPlayer)
                {
                    playerList.Add(selectedPlayer.PlayerIndex);
                }
                Team team = Team.Home;
                DoublesPlayer doublesPlayer = DoublesPlayer.First;
                // Singles: id 1 is Home and any other id Away. Doubles: ids 1-2 are Home and 3-4
                // Away, odd ids First and even Second, so id 3 is Away and First. Other match
                // types keep Home and First.
                switch (setup.MatchType)
                {
                    case MatchType.Singles:
                        team = playerId == 1 ? Team.Home : Team.Away;
                        break;
                    case MatchType.Doubles:
                        team = playerId <= 2 ? Team.Home : Team.Away;
                        doublesPlayer = ((playerId - 1) % 2 == 0 ? DoublesPlayer.First : DoublesPlayer.Second);
                        break;
                }
                PlayerSelection selection;
                if (selectedPlayer.IsPlayer)
                {
                    selection = new LocalPlayerSelection(selectedPlayer.PlayerIndex, playerId, team, doublesPlayer);
                    // A human player may show their own profile avatar instead of the character's
                    // default avatar description.
                    selection.SetInstance(new PlayerInstance(selectedPlayer.Selection, 
                                                             selectedPlayer.UseCustomAvatar ? AvatarUtils.GetAvatarDescription(selectedPlayer.PlayerIndex) : selectedPlayer.Selection.AvatarDescription, 
                                                             selectedPlayer.Racket));
                    setup.AddSelection(selection);
                }
                else
                {
                    // AI entries carry their chosen difficulty and use the character's own avatar.
                    selection = new AIPlayerSelection(selectedPlayer.Selection, selectedPlayer.Difficulty, playerId, team, doublesPlayer);
                    selection.SetInstance(new PlayerInstance(selectedPlayer.Selection, selectedPlayer.Racket));
                    setup.AddSelection(selection);
                }
                playerId ++;
            }

            // Passes the input manager the pads of human players only, in selection order.
            InputManager.SetIndices(playerList);
            BaseGame.Instance.NextGameSection = new StadiumSelectSection(playerIndex);
        }

        void selector_OnCancel()
        {
            // Only this path plays the cancel sound; both cancel paths then go back.
            GameTemplate.LayoutCancelAudio.Start();
            Back();
        }

        public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            // Always reports true after queuing the return.
            return true;
        }

        private void Back()
        {
            // Queues match-type selection for the same main pad.
            BaseGame.Instance.NextGameSection = new MatchTypeSelectSection(playerIndex);
        }

        public override void MainLoop()
        {
            // Set on each pass, so lobby presence is kept for as long as this section runs.
            Quasar.GameUtils.Player.Player.SetPresence(GamerPresenceMode.InLobby);
            base.MainLoop();
        }
    }
}
