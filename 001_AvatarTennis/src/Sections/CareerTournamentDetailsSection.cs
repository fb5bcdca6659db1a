/*
 * Shows the details of one tournament chosen on the tournament selection screen: its stadium
 * thumbnail, name, required ranking, number of matches, games per set, difficulty and rank-point
 * reward. Input is polled each frame in MainLoop. Accept prepares the tournament and its first
 * round in the persistent data and moves to the loading section, while cancel, from the input poll
 * or from the layout, returns to a new tournament selection screen.
 */
using System;

using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.Input;
using AvatarTennis.Logic.Mode.Tennis;
using Quasar.Language;
using AvatarTennis.Logic.Definition;
using static AvatarTennis.Logic.Enums;
using AvatarTennis.Logic;
using Microsoft.Xna.Framework;
using AvatarTennis.Template;
using Quasar.GUI.Controls;
using AvatarTennis.Template.Controls;
using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Logic.Mode;

namespace AvatarTennis.Sections
{
    class CareerTournamentDetailsSection : GUISection
    {
        TournamentEvent tournament;

        public CareerTournamentDetailsSection(TournamentEvent tournament)
            : base(ExtendedGameState.CareerTournamentDetails, new Layout("", "TOURNAMENT_DETAILS".Translate(), ExtendedGameTemplate.Template))
        {
            this.tournament = tournament;

            DetailsControl details = new DetailsControl(Layout, tournament.Stadium.GetThumbnailPath(tournament.ThumbnailSeed));
            Layout.AddControl(details);
            details.AddLine(tournament.Name);
            // A negative MinRanking means no ranking is needed; otherwise it is zero-based and
            // shown one-based, so 4 is shown as 5.
            if (tournament.MinRanking >= 0) details.AddLine("RANKING_REQUIRED".Translate(), (tournament.MinRanking + 1).ToString());
            details.AddLine("MATCHES".Translate(), tournament.Matches.ToString());
            details.AddLine("GAMES_PER_SET".Translate(), GameGlobals.GamesPerSetTournament.ToString());
            details.AddLine("DIFFICULTY".Translate(), Enums.GetAIDifficultyText(tournament.AIDifficulty));
            // Value, a space and the translated label, for example "500 RANK_POINTS" in the
            // current language.
            details.AddLine("REWARD".Translate(), tournament.PrizeRankPoints.ToString() + ' ' + "RANK_POINTS".Translate());

            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Accept, "OK".Translate());
            instructions.AddInstructions(InputManager.MenuInputCodes.Cancel, "BACK".Translate());
            Layout.AddControl(instructions);

            Layout.OnCancel += new Func<Layout,PlayerIndex,bool>(LayoutCancel);
        }

        private void OnSelect()
        {
            TennisPersistentGameData persistent = GameManager.PersistentData as TennisPersistentGameData;
            // The tournament has to be prepared before the next round, which is built from it; the
            // loading section then starts that round.
            persistent.PrepareTournament(tournament);
            persistent.PrepareNextRound();
            BaseGame.Instance.NextGameSectionId = ExtendedGameState.Loading;
        }

        private void OnCancel()
        {
            Back();
        }

        void Back()
        {
            // A new selection section is created rather than navigating by id.
            BaseGame.Instance.NextGameSection = new CareerTournamentSelectSection();
        }

        public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            return true;
        }

        public override void MainLoop()
        {
            Quasar.GameUtils.Player.Player.SetPresence(GamerPresenceMode.InMenu);

            // Accept wins when both accept and cancel are reported on the same frame.
            if (InputManager.MenuInteract())
                OnSelect();
            else if (InputManager.MenuCancel()) OnCancel();

            base.MainLoop();
        }
    }
}
