// Stand-in for the engine's XML content asset: the text of a Content/<name>.xml file.
namespace Quasar.ContentPipeline
{
    public class XmlSource
    {
        private readonly string xmlCode;

        public XmlSource(string xmlCode)
        {
            this.xmlCode = xmlCode;
        }

        public string XmlCode
        {
            get { return xmlCode; }
        }
    }
}
