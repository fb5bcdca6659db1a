// SKELETON (generated from the inventory; to be filled in)
using Microsoft.Xna.Framework;

namespace Quasar.GUI.Controls
{
    public class GroupConfiguration
    {
        public Vector2 ControlSize { get; set; }
        public GroupHorizontalLayoutMode HorizontalMode { get; set; }
        public bool Loop { get; set; }
        public float Margin { get; set; }
        public GroupNavigateMode NavigateMode { get; set; }
        public Vector2 Position { get; set; }
    }
}
