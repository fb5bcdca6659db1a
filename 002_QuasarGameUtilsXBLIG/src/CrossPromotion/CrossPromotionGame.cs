using System.Xml.Linq;
using Quasar.Global;

namespace Quasar.GameUtils.XBLIG.CrossPromotion
{
    /// <summary>
    /// A partner game as listed in the CrossPromotion content: its id and the name shown.
    /// </summary>
    public class CrossPromotionGame
    {
        string id;
        string name;

        public string Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        public void FromXml(XElement element)
        {
            id = element.GetAttribute("id");
            name = element.GetAttribute("name");
        }
    }
}
