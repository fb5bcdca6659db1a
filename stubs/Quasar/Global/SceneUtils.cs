// Stand-in for the engine's scene helpers.
namespace Quasar.Global
{
    public static class SceneUtils
    {
        /// <summary>Sets the alpha of the element's render items and of all below them.</summary>
        public static void SetAlphaRecursive(Element element, float alpha)
        {
            RenderItem item = element as RenderItem;
            if (item != null)
            {
                item.Alpha = alpha;
            }

            foreach (Element child in element.Children)
            {
                SetAlphaRecursive(child, alpha);
            }
        }
    }
}
