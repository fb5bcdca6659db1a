// Stand-in for the engine's GUI control: a part of a layout, updated with it each frame.
using Microsoft.Xna.Framework;

namespace Quasar.GUI
{
    public abstract class Control : System.IDisposable
    {
        private readonly Layout layout;

        protected Control(Layout layout)
        {
            this.layout = layout;
        }

        /// <summary>The name templates pick the control's element by.</summary>
        public virtual string ControlType
        {
            get { return GetType().Name; }
        }

        public Layout Layout
        {
            get { return layout; }
        }

        /// <summary>The centre, in GUI pixels from the middle of the screen (y up).</summary>
        public Vector2 Position { get; set; }

        public Vector2 Size { get; set; }

        /// <summary>The text of the item that has the focus in this control, if any.</summary>
        internal virtual string FocusText
        {
            get { return null; }
        }

        public virtual void Dispose()
        {
        }

        public virtual void Update()
        {
        }
    }
}
