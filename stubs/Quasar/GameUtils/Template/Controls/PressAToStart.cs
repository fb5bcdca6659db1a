// Stand-in for the engine's "press start" control: A or Start on any pad selects that pad's
// player, once the platform has someone signed in on it (else it shows the sign-in).
using System;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.GUI;
using Quasar.Input;

namespace Quasar.GameUtils.Template.Controls
{
    public class PressAToStart : Quasar.GUI.Control
    {
        public PressAToStart(Layout layout)
            : base(layout)
        {
            Visible = true;
        }

        /// <summary>
        /// Storage is a folder per player that is always there, so there is no storage device to
        /// ask for: the check passes whether or not it is mandatory.
        /// </summary>
        public bool CheckStorage { get; set; }

        public bool MandatoryStorage { get; set; }

        public bool NeedsSignIn { get; set; }

        public bool Visible { get; set; }

        public event Action<PlayerIndex> OnSelected;

        public override void Update()
        {
            for (int i = 0; i < 4; i++)
            {
                PlayerIndex who = (PlayerIndex)i;
                if (!InputManager.IsPressed(who, PadButton.A) && !InputManager.IsPressed(who, PadButton.Start))
                    continue;

                if (NeedsSignIn && PlatformInterface.Instance.GetGamer(who) == null)
                {
                    PlatformInterface.Instance.ShowSignIn(1, false);
                    return;
                }

                if (OnSelected != null)
                    OnSelected(who);
                return;
            }
        }
    }
}
