/*
 * Career screen for picking the next event. Entry 0 of the image list is always a training match,
 * and it is followed by each available tournament in order. Tournaments the player cannot enter
 * are still listed but dimmed. The selection handler maps the chosen index back to the tournament
 * list and either blocks the choice with a message or opens the details section for that event.
 * The selector's cancel and the layout's cancel both return to the Career section.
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
using Quasar.Global;

namespace AvatarTennis.Sections
{
    /// <summary>
    /// Select a tournament
    /// </summary>
    class CareerTournamentSelectSection : GUISection
    {
        ImageListSelector selector;
        /// <summary>
        /// Kept so the selection handler can find the tournament for a list index. Its order has to
        /// match the image list built in the constructor.
        /// </summary>
        List<TournamentEvent> nextEvents;

        /// <summary>
        /// Builds the CareerTournamentSelectSection
        /// </summary>
        public CareerTournamentSelectSection()
            : base(ExtendedGameState.CareerTournamentSelect, new Layout("", LanguageManager.Texts["TOURNAMENT_SELECT"],
                Template.ExtendedGameTemplate.Template))
        {
            List<ImageListSelector.ImageData> imageList 
                = new List<ImageListSelector.ImageData>();

            var data = GameManager.PersistentData as TennisPersistentGameData;

            // Training is added first, which shifts every tournament to list index = position in
            // nextEvents + 1.
            imageList.Add(new ImageListSelector.ImageData("GUI/CareerIcons/CareerTraining", "TRAINING_MATCH"));

            nextEvents = data.CareerData.AvailableTournaments;

            
            foreach (TournamentEvent tournamentEvent in nextEvents)
            {
                // Blocked tournaments get a 0.5 grey tint instead of being removed, so the indexes
                // stay aligned with nextEvents.
                Vector3 color = data.CareerData.CanPlayInTournament(tournamentEvent)
                ? Vector3.One : new Vector3(0.5f); 
            
                imageList.Add(new ImageListSelector.ImageData(
                    tournamentEvent.Stadium.GetThumbnailPath(tournamentEvent.ThumbnailSeed),
                    tournamentEvent.Name, color ));
            }

            selector = new ImageListSelector(Layout, imageList);
            selector.OnCancel += new Action(selector_OnCancel);
            selector.OnSelect += new Action<PlayerIndex, int>(selector_OnSelect);
            Layout.AddControl(selector);    

            {
                ButtonInstructions instructions = new ButtonInstructions(Layout);
                instructions.AddInstructions(
                InputManager.MenuInputCodes.Select, "OK".Translate());
                instructions.AddInstructions(
                InputManager.MenuInputCodes.Cancel, "BACK".Translate());
                Layout.AddControl(instructions);    
            }

            Layout.OnCancel += new Func<Layout, PlayerIndex, bool>(LayoutCancel);
        }
        private void selector_OnSelect(PlayerIndex pIndex, int index)
        {
            // The entry is read from selector.CurrentIndex. Index 0 is training, and any higher
            // index n maps to nextEvents[n − 1].
            if (selector.CurrentIndex > 0)
            {
                TournamentEvent tournamentEvent = nextEvents[selector.CurrentIndex - 1];
                TennisPersistentGameData data = GameManager.PersistentData as TennisPersistentGameData;

                // Eligibility is checked again here, because a dimmed tournament can still be
                // selected. In that case the player stays on this screen and sees a message.
                if (!data.CareerData.CanPlayInTournament(tournamentEvent))
                {
                    Layout.ShowMessage("TOURNAMENT_NOT_AVAILABLE".Translate(),
                                        "CANT_PARTICIPATE_IN_TOURNAMENT".Translate());
                }
                else
                {
                    // Only events the player can enter reach the details section.
                    BaseGame.Instance.NextGameSection = new CareerTournamentDetailsSection(tournamentEvent);
                }
            }
            else
            {
                // Index 0 opens the training-match details instead of a tournament.
                BaseGame.Instance.NextGameSection = new CareerTrainingMatchDetailsSection();
            }
        }

        private void selector_OnCancel()
        {
            Back();
        }
        private void Back()
        {
            // A new CareerSection is created on each cancel path.
            BaseGame.Instance.NextGameSection = new CareerSection();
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
