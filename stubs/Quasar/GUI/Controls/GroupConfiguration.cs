// Stand-in for the engine's group configuration: how a group with a given id looks and moves.
using Microsoft.Xna.Framework;

namespace Quasar.GUI.Controls
{
    public class GroupConfiguration
    {
        public Vector2 ControlSize { get; set; }
        public GroupHorizontalLayoutMode HorizontalMode { get; set; }

        /// <summary>Whether moving on from the last entry goes to the first (and back).</summary>
        public bool Loop { get; set; }

        public float Margin { get; set; }
        public GroupNavigateMode NavigateMode { get; set; }
        public Vector2 Position { get; set; }
    }
}
