// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.GUI.Controls.GroupControls
{
    public class Button : Quasar.GUI.Controls.GroupControl
    {
        public bool Focused { get; }
        public Vector2 Size { get; }
        public string Text { get; }
        public event Action<Button, PlayerIndex> OnInteraction;
    }
}
