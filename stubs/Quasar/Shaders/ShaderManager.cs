// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;

namespace Quasar.Shaders
{
    public static class ShaderManager
    {
        public static Dictionary<string, Shader> Shaders { get; }
    }
}
