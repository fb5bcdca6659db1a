// Stand-in for the engine's interactive control: a control that takes the pad's input, the cancel
// button (B) included.
using Microsoft.Xna.Framework;
using Quasar.Input;

namespace Quasar.GUI
{
    public abstract class InteractiveControl : Quasar.GUI.Control
    {
        protected InteractiveControl(Layout layout)
            : base(layout)
        {
        }

        /// <summary>Nothing points here (no touch or mouse), so this is never asked.</summary>
        public virtual bool CheckClick(PointDevice pointDevice, PointStatus status, int index, Vector2 position)
        {
            return false;
        }

        /// <summary>
        /// B was pressed: true if this control takes it, so the layout's OnCancel does not run. A
        /// control that reads the pad itself takes it.
        /// </summary>
        internal virtual bool TakeCancel(PlayerIndex who)
        {
            return true;
        }
    }
}
