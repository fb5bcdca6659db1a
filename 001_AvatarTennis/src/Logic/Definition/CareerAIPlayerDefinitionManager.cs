/*
 * Holds one shared list of career AI player definitions, built in the static constructor when the
 * type is first used. Building it loads the "CareerCharacters" XML content through the engine
 * content manager and parses each child of the root element into a definition, in document order.
 * Both lookups scan that list in order and return the first match, or null when nothing matches.
 */
using System.Collections.Generic;
using Quasar;
using Quasar.Global;
using Quasar.ContentPipeline;

using System.Xml.Linq;

namespace AvatarTennis.Logic.Definition
{
    class CareerAIPlayerDefinitionManager
    {
        private static CareerAIPlayerDefinitionManager instance;

        public static CareerAIPlayerDefinitionManager Instance
        {
            get { return instance; }
        }

        private const string CHARACTERS_FILE = "CareerCharacters";

        private List<CareerAIPlayerDefinition> characters;
        public int DefinitionCount
        {
            get { return characters.Count; }
        }

        public List<CareerAIPlayerDefinition> Characters
        {
            get { return characters; }
        }

        /// <summary>
        /// This runs the content load on the first use of the type, so Engine.ContentManager must
        /// already be usable by then, or the static constructor throws and the type becomes
        /// unusable.
        /// </summary>
        static CareerAIPlayerDefinitionManager()
        {
            instance = new CareerAIPlayerDefinitionManager();
        }

        /// <summary>
        /// When names repeat, the definition that comes earliest in the XML wins.
        /// </summary>
        public CareerAIPlayerDefinition GetDefinition(string characterName)
        {
            foreach (var character in characters)
            {
                if (character.Name == characterName)
                    return character;
            }

            return null;
        }

        /// <summary>
        /// The ids are compared as parsed, so duplicate ids resolve to the earliest definition and
        /// a missing id gives null.
        /// </summary>
        public CareerAIPlayerDefinition GetDefinition(int id)
        {
            foreach (var character in characters)
            {
                if (character.Id == id)
                    return character;
            }

            return null;
        }

        private CareerAIPlayerDefinitionManager()
        {
            characters = new List<CareerAIPlayerDefinition>();

            XmlSource charFile = Engine.ContentManager.Load<XmlSource>(CHARACTERS_FILE);
            XDocument doc = XDocument.Parse(charFile.XmlCode);

            // Load characters
            foreach (var xCharacter in doc.Root.Elements())
            {
                var character = CareerAIPlayerDefinition.ParseXml(xCharacter);
                characters.Add(character);
            }
        }
    }
}
