/*
 * Racket selection screen in career mode: a racket selector with an accept hint. A valid selection
 * stores the chosen racket definition in the career data, saves it and returns to the career
 * section, while an invalid one leaves the screen open. Cancelling through the selector or the
 * layout also returns to the career section, without saving.
 */
using System;

using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.Input;
using Microsoft.Xna.Framework;
using AvatarTennis.Template;
using AvatarTennis.Template.Controls;
using Quasar.GUI.Controls;
using Quasar.GameUtils.Storage;
using Microsoft.Xna.Framework.Net;
using Quasar.Language;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Logic.Mode.Tennis;

namespace AvatarTennis.Sections
{
    class CareerRacketSection : GUISection
    {
        RacketSelector selector;

        public CareerRacketSection()
            : base(ExtendedGameState.CareerRacketSelection, new Layout("", LanguageManager.Texts["RACKETS"], ExtendedGameTemplate.Template))
        {
            selector = new RacketSelector(Layout);
            selector.OnSelect += new Action<bool>(selector_OnSelect);
            selector.OnCancel += new Action(selector_OnCancel);
            Layout.AddControl(selector);

            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Accept, "SELECT".Translate());
            Layout.AddControl(instructions);

            Layout.OnCancel += new Func<Layout, PlayerIndex, bool>(LayoutCancel);
        }

        void selector_OnCancel()
        {
            Back();
        }

        void selector_OnSelect(bool valid)
        {
            if (valid)
            {
                TennisPersistentGameData persistent = GameManager.PersistentData as TennisPersistentGameData;
                // Assumes the persistent data is tennis data; any other type gives null from the
                // cast and throws here. The selector's index is used directly as the definition
                // index.
                persistent.CareerData.SelectedRacket = RacketDefinitionManager.Instance.GetDefinition(selector.SelectedIndex);
                persistent.CareerData.Save(false);

                Back();
            }
        }

        void Back()
        {
            // Switches by section id, so the career section is set up again rather than reused.
            BaseGame.Instance.NextGameSectionId = ExtendedGameState.Career;
        }

        public bool LayoutCancel(Layout layout, PlayerIndex whoPressed)
        {
            Back();
            return true;
        }

        public override void MainLoop()
        {
            // Presence is reported as in-menu on every frame, ahead of the base loop.
            Quasar.GameUtils.Player.Player.SetPresence(GamerPresenceMode.InMenu);

            base.MainLoop();
        }
    }
}
