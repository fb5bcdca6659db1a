/*
 * Builds the screen shown after a match and decides where input leads next. The constructor picks
 * an icon by game mode: the tournament stadium thumbnail, the exhibition stadium icon, or a
 * default training icon. It then adds one winner or loser line per player, a skill-upgrade note in
 * career modes, and button hints, and starts the results music. MainLoop sets presence and polls
 * two buttons each frame. OK chooses the next section according to the game mode, and Secondary
 * restarts an exhibition.
 */
using AvatarTennis.Logic;
using AvatarTennis.Logic.Mode;
using AvatarTennis.Logic.Mode.Tennis;
using AvatarTennis.Template;
using AvatarTennis.Template.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Template ;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Language;
using Quasar.GameUtils.Sections;
using Quasar.Input;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Logic.Stage;
using Quasar.GameUtils.Audio;

namespace AvatarTennis.Sections
{
    class MatchResultsSection : GUISection
    {
        public MatchResultsSection()
            : base(ExtendedGameState.MatchResults, new Layout("", LanguageManager.Texts["MATCH_RESULTS_TITLE"], ExtendedGameTemplate.Template))
        {
            // Both casts use as, so other data types would give null and fail on first use.
            var pgd = GameManager.PersistentData as TennisPersistentGameData;
            var gd = GameManager.CurrentGame as TennisGameData;
            var icon = "GUI/CareerIcons/CareerTraining";
            if (pgd.GameMode == GameMode.CareerTournament)
            {
                icon = pgd.TournamentProgress.Tournament.Stadium.GetThumbnailPath(pgd.TournamentProgress.Tournament.ThumbnailSeed);
            }
            else if (pgd.GameMode == GameMode.Exhibition)
            {
                icon = gd.Stage.Court.Stadium.Icon;
            }
            DetailsControl details = new DetailsControl(Layout, icon);

            foreach (AvatarTennis.Logic.Stage.Player player in gd.Stage.Players)
            {
                // Each player is labelled by comparing their team with WinnerTeam, so in doubles
                // both members of a team share a label.
                if (player.Selection.Team == gd.WinnerTeam)
                {
                    details.AddLine(LanguageExtender.Translate("WINNER"), player.Selection.PlayerName);
                }
                else
                {
                    details.AddLine(LanguageExtender.Translate("LOSER"), player.Selection.PlayerName);
                }
            }

            // The skill-upgrade note appears only in the two career modes and only while unspent
            // skill points remain.
            if (pgd.GameMode == GameMode.CareerTournament || pgd.GameMode == GameMode.CareerTraining)
            {
                if (pgd.CareerData.Player.SkillPoints > 0)
                {
                    details.AddLine(null, LanguageExtender.Translate("SKILL_UPGRADE_AVAILABLE"));
                }
            }

            Layout.AddControl(details);

            ButtonInstructions buttons = new ButtonInstructions(Layout);
            buttons.AddInstructions(InputManager.MenuInputCodes.Interact, LanguageExtender.Translate("OK"));
            // The rematch hint is shown only in exhibitions, matching the mode check in OnRematch.
            if (pgd.GameMode == GameMode.Exhibition)
            {
                buttons.AddInstructions(InputManager.MenuInputCodes.Secondary, LanguageExtender.Translate("REMATCH"));
            }
            Layout.AddControl(buttons);

            XACTJukebox.Instance.StartSonglist("Results");
        }

        /// <summary>
        /// Exhibitions return to the main menu, and career training goes back to the career screen.
        /// A tournament shows its results once finished, or else prepares the next round and loads
        /// it. The round data is cleared after the next section has been chosen.
        /// </summary>
        private void OnInteract()
        {
            var pgd = GameManager.PersistentData as TennisPersistentGameData;
            switch (pgd.GameMode)
            {
                case GameMode.Exhibition:
                    BaseGame.Instance.NextGameSectionId = BaseGame.MainMenuSectionId;
                    break;
                case GameMode.CareerTournament:
                    if (pgd.TournamentProgress.TournamentFinished)
                    {
                        BaseGame.Instance.NextGameSection = new CareerTournamentResultsSection();
                    }
                    else
                    {
                        pgd.PrepareNextRound();
                        BaseGame.Instance.NextGameSectionId = ExtendedGameState.Loading;
                    }
                    break;
                case GameMode.CareerTraining:
                    BaseGame.Instance.NextGameSection = new CareerSection();
                    break;
            }
            GameManager.PersistentData.ClearRound();
        }
        /// <summary>
        /// Goes straight to loading, without PrepareNextRound or ClearRound, so the persistent data
        /// is left as the match ended.
        /// </summary>
        private void OnRematch()
        {
            var pgd = GameManager.PersistentData as TennisPersistentGameData;
            if (pgd.GameMode == GameMode.Exhibition)
            {
                BaseGame.Instance.NextGameSectionId = ExtendedGameState.Loading;
            }
        }
        public override void MainLoop()
        {
            Quasar.GameUtils.Player.Player.SetPresence(Quasar.GameUtils.Game.GamerPresenceMode.MatchResults);
            // Both buttons are checked in the same frame, with Interact handled first.
            if (InputManager.MenuInteract()) OnInteract();
            if (InputManager.MenuSecondary()) OnRematch();
            base.MainLoop();
        }

    }
}
