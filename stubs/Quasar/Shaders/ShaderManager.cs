// Stand-in for the engine's shader manager: a placeholder shader for any name.
using Quasar.Textures;

namespace Quasar.Shaders
{
    public static class ShaderManager
    {
        private static readonly PlaceholderDictionary<Shader> shaders = new PlaceholderDictionary<Shader>(name => new Shader());

        public static PlaceholderDictionary<Shader> Shaders
        {
            get { return shaders; }
        }
    }
}
