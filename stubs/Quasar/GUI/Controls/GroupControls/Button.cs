// Stand-in for the engine's group button: an entry of a group that A presses.
using System;
using Microsoft.Xna.Framework;

namespace Quasar.GUI.Controls.GroupControls
{
    public class Button : Quasar.GUI.Controls.GroupControl
    {
        private readonly string text;

        internal Button(Group group, string text)
            : base(group)
        {
            this.text = text;
        }

        public bool Focused
        {
            get { return Group.ActiveControl == this; }
        }

        /// <summary>The size the group's configuration gives its items.</summary>
        public Vector2 Size
        {
            get { return Group.ControlSize; }
        }

        public string Text
        {
            get { return text; }
        }

        public event Action<Button, PlayerIndex> OnInteraction;

        internal override string FocusText
        {
            get { return text; }
        }

        internal virtual void Interact(PlayerIndex who)
        {
            if (OnInteraction != null)
                OnInteraction(this, who);
        }
    }
}
