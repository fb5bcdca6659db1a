// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Global
{
    public static class SceneUtils
    {
        public static void SetAlphaRecursive(Element element, float alpha) { throw new NotImplementedException(); }
    }
}
