// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.ContentPipeline
{
    public class XmlSource
    {
        public string XmlCode { get; }
    }
}
