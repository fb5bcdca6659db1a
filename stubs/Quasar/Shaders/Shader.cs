// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Shaders
{
    public class Shader
    {
    }
}
