// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Xml
{
    public static class ElementLoader
    {
        public static void Load(string sceneFile, Element parent) { throw new NotImplementedException(); }
    }
}
