// SKELETON (generated from the inventory; to be filled in)
using Quasar.Elements;

namespace Quasar.Scenes
{
    public class Scene2D : Quasar.Global.Scene
    {
        public Camera Camera2D { get; }
    }
}
