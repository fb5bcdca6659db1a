/*
 * Shows the next career training rival's name and ranking and lets the player confirm or go back.
 * Pressing interact in MainLoop prepares a training match against that rival, prepares the next
 * round and asks the game to switch to the loading state. Cancelling sends the player to the
 * tournament selection section, whether MainLoop sees the cancel press or the layout raises its
 * OnCancel event.
 */
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI.Controls;
using Quasar.Language;
using Quasar.Global;
using Microsoft.Xna.Framework;
using Quasar.Input;
using static Quasar.Global.Layout2D;
using Quasar.Textures;
using Quasar.GameUtils.Logic.Mode;
using Quasar;
using Quasar.GameUtils.Game;
using AvatarTennis.Logic.Mode.Tennis;
using Quasar.GameUtils.Player;
using AvatarTennis.Template.Controls;

namespace AvatarTennis.Sections
{
    class CareerTrainingMatchDetailsSection : GUISection
    {
        public CareerTrainingMatchDetailsSection()
            : base(30, new Layout("", "TRAINING_MATCH_TITLE".Translate(), AvatarTennis.Template.ExtendedGameTemplate.Template))
        {
            DetailsControl controlDetails = new DetailsControl(Layout, "GUI/CareerIcons/CareerTraining");
            Layout.AddControl(controlDetails);

            // The rival read here from the persistent career data is the same one OnSelect later
            // passes to PrepareTrainingMatch, so the screen shows the match that will be set up.
            TennisPersistentGameData p = GameManager.PersistentData as TennisPersistentGameData;

            controlDetails.AddLine("NAME".Translate(), p.CareerData.NextTrainingRival.Name);
            // The shown ranking is CurrentRank plus one. For example, a CurrentRank of 4 displays
            // as "#5".
            controlDetails.AddLine("RANKING".Translate(), "#" + (p.CareerData.NextTrainingRival.CurrentRank + 1));

            ButtonInstructions buttonInstructions = new ButtonInstructions(Layout);
            buttonInstructions.AddInstructions(InputManager.MenuInputCodes.Interact, "OK".Translate());
            buttonInstructions.AddInstructions(InputManager.MenuInputCodes.Cancel, "BACK".Translate());
            Layout.AddControl(buttonInstructions);

            Layout.OnCancel += LayoutCancel;
        }

        void OnSelect()
        {
            TennisPersistentGameData p = GameManager.PersistentData as TennisPersistentGameData;
            // The training match is prepared against the displayed rival before PrepareNextRound
            // runs. Only after both calls does the section id switch to Loading.
            p.PrepareTrainingMatch(p.CareerData.NextTrainingRival);
            p.PrepareNextRound();

            BaseGame.Instance.NextGameSectionId = ExtendedGameState.Loading;
        }

        void OnCancel()
        {
            Back();
        }

        void Back()
        {
            BaseGame.Instance.NextGameSection = new CareerTournamentSelectSection();
        }

        /// <summary>
        /// Hooked to Layout.OnCancel in the constructor. It does the same as OnCancel and returns
        /// true to the layout.
        /// </summary>
        public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            return true;
        }

        public override void MainLoop()
        {
            // Presence is set again on every frame while this section runs.
            Player.SetPresence(GamerPresenceMode.Cards);

            if (InputManager.MenuInteract())
            {
                OnSelect();
            }
            else if (InputManager.MenuCancel())
            {
                OnCancel();
            }

            base.MainLoop();
        }
    }
}
