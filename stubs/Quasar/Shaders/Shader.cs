// Stand-in for the engine's shader: an empty placeholder; nothing is drawn.
namespace Quasar.Shaders
{
    public class Shader
    {
    }
}
