// Stand-in for the game layer's HUD panel mesh: a placeholder; nothing is drawn.
using Quasar.Global;

namespace Quasar.GameUtils.Meshes
{
    public class HUDRectangle : Quasar.Meshes.Mesh
    {
        public HUDRectangle(Layout2D.LayoutData layout)
        {
        }
    }
}
