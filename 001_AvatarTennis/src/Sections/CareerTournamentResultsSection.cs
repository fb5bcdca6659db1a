/*
 * End-of-tournament summary for the career player. The constructor reads the tournament progress
 * from the persistent data once, counts the matches Home won and derives the finishing place from
 * them. It then fills a details panel with the place, matches played, victories, an optional
 * rank-point reward and the current rank, and starts the "Results" music. MainLoop polls for the
 * interact input and then moves to a new CareerSection.
 */
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Audio;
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
using AvatarTennis.Template.Controls;
using Quasar.Global;

namespace AvatarTennis.Sections
{
    /// <summary>
    /// Shows results of a finished tournament
    /// </summary>
    class CareerTournamentResultsSection : GUISection
    {
        /// <summary>
        /// Builds the CareerTournamentResultsSection
        /// </summary>
        public CareerTournamentResultsSection()
            : base(ExtendedGameState.CareerTournamentResults, new Layout("", LanguageExtender.Translate("TOURNAMENT_RESULTS_TITLE"),
            Template.ExtendedGameTemplate.Template))
        {
            var data = GameManager.PersistentData as TennisPersistentGameData;
            TournamentEvent tournamentEvent = data.TournamentProgress.Tournament;

            var details = new DetailsControl(Layout,
                tournamentEvent.Stadium.GetThumbnailPath(tournamentEvent.ThumbnailSeed));

            details.AddLine(tournamentEvent.Name);

            int victories = 0;

            // Only results whose winner is Team.Home count as victories.
            foreach (var result in data.TournamentProgress.MatchResults)
                if (result.GetWinner() == Team.Home)
                    victories++;

            // The place drops by one for each victory. With 4 matches, 4 wins give 1st, 2 wins
            // give 3rd and 0 wins give 5th.
            var place = tournamentEvent.Matches - victories + 1;

            // The text is the number, then its ordinal suffix, then the translated word, for
            // example "3" + ordinal + " " + PLACE.
            string place_text = GameMath.IntToString(place) + GameMath.OrdinalFor(place) + " " + "PLACE".Translate();
            details.AddLine(place_text);
            details.AddLine(data.TournamentProgress.MatchResults.Count.ToString(), LanguageExtender.Translate("MATCHES_PLAYED"));
            details.AddLine(victories.ToString(), LanguageExtender.Translate("VICTORIES"));

            // The reward line appears only when victories reach MatchesCompleted. With 3 completed
            // matches, 3 wins show the reward but 2 wins do not.
            if (victories >= data.TournamentProgress.MatchesCompleted)
            {
                // The points come from GameGlobals.TournamentRankPoints, using the victories, the
                // tournament's match count and its prize points.
                details.AddLine(LanguageExtender.Translate("REWARD"),
                    GameGlobals.TournamentRankPoints(victories, tournamentEvent.Matches, tournamentEvent.PrizeRankPoints).ToString()
                    + ' ' + LanguageExtender.Translate("RANK_POINTS"));
            }


            // PlayerRank is shown plus one, so a stored rank of 0 appears as "#1".
            details.AddLine(LanguageExtender.Translate("CURRENT_RANK"), "#" + (data.CareerData.PlayerRank + 1).ToString());

            Layout.AddControl(details);

            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Select, "OK".Translate());

            Layout.AddControl(instructions);

            // The music starts once, when the section is built, not in MainLoop.
            XACTJukebox.Instance.StartSonglist("Results");
        }

        void OnSelect()
        {
            // A new CareerSection instance is created each time instead of switching by section
            // id.
            BaseGame.Instance.NextGameSection = new CareerSection();
        }

        /// <summary>
        /// Main Loop, also controls camera
        /// </summary>
        public override void MainLoop()
        {
            Player.SetPresence(GamerPresenceMode.CareerHome);

            // There is no selector control here, so confirmation is read directly from input on
            // each frame.
            if (InputManager.MenuInteract())
                OnSelect();

            base.MainLoop();
        }
    }
}
