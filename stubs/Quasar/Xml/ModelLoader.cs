// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Global;

namespace Quasar.Xml
{
    public static class ModelLoader
    {
        public static RenderItem LoadModelDefinition(string directory, string name) { throw new NotImplementedException(); }
    }
}
