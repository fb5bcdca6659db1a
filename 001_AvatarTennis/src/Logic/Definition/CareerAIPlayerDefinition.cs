/*
 * Extends the AI player definition with an id, ranking points and a racket, all read from the same
 * XML element after the base fields.
 */
using System.Xml.Linq;
using Quasar.Global;

namespace AvatarTennis.Logic.Definition
{
    class CareerAIPlayerDefinition : AIPlayerDefinition
    {
        int id;
        int rankPoints;
        protected RacketDefinition racket;

        public int Id
        {
            get { return id; }
        }

        public int RankPoints
        {
            get { return rankPoints; }
        }

        public RacketDefinition Racket
        {
            get { return racket; }
        }

        /// <summary>
        /// The base fields are parsed first. The racket comes from the racket attribute of a Racket
        /// child element and is resolved by that name through RacketDefinitionManager.
        /// </summary>
        protected override void Parse(XElement xe)
        {
            base.Parse(xe);

            id = XDocHelper.ParseIntAttribute(xe, "id");
            rankPoints = XDocHelper.ParseIntAttribute(xe, "rankPoints");

            var racketXml = xe.Element("Racket");
            racket = RacketDefinitionManager.Instance.GetDefinition(XDocHelper.GetAttribute(racketXml, "racket"));
        }

        /// <summary>
        /// Factory used instead of a constructor, so every instance is filled by Parse.
        /// </summary>
        public static CareerAIPlayerDefinition ParseXml(XElement xe)
        {
            CareerAIPlayerDefinition def = new CareerAIPlayerDefinition();
            def.Parse(xe);
            return def;
        }
    }
}
