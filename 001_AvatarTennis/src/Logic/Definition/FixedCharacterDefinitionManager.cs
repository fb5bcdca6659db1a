using System.Xml.Linq;
using System.Collections.Generic;
using Quasar.ContentPipeline;
using Quasar.Global;

namespace AvatarTennis.Logic.Definition
{
    /// <summary>
    /// Manages the current characters definitions available in the game.
    /// It is a singleton.
    /// </summary>
    internal class FixedCharacterDefinitionManager
    {
        //Constants
        #region string CHARACTERS_FILE
        private const string CHARACTERS_FILE = "Characters";
        #endregion

        //Fields
        #region FixedCharacterDefinitionManager instance
        /// <summary>
        /// Stores the singleton instance.
        /// </summary>
        private static FixedCharacterDefinitionManager instance;
        #endregion

        #region List<FixedCharacterDefinition> characters
        /// <summary>
        /// Stores the characters list.
        /// </summary>
        private List<FixedCharacterDefinition> characters;
        #endregion


        //Properties
        #region FixedCharacterDefinitionManager Instance [get]
        public static FixedCharacterDefinitionManager Instance
        {
            get { return instance; }
        }
        #endregion

        #region int DefinitionCount [get]
        /// <summary>
        /// Gets the number of definitions available.
        /// </summary>
        public int DefinitionCount
        {
            get
            {
                return this.characters.Count;
            }
        }
        #endregion

        #region List<FixedCharacterDefinition> Characters [get]
        /// <summary>
        /// Gets the characters.
        /// </summary>
        public List<FixedCharacterDefinition> Characters
        {
            get { return this.characters; }
        }
        #endregion


        //Methods
        #region Constructor
        /// <summary>
        /// Constructor for instance, singleton, loadin the definition file.
        /// </summary>
        static FixedCharacterDefinitionManager()
        {
            instance = new FixedCharacterDefinitionManager();
        }
        #endregion

        #region FixedCharacterDefinition GetDefinition(string characterName)
        /// <summary>
        /// Get the definition of the character with name <paramref name="characterName"/>.
        /// </summary>
        /// <param name="characterName">The name of the character.</param>
        /// <returns>The <see cref="FixedCharacterDefinition"/>.</returns>
        public FixedCharacterDefinition GetDefinition(string characterName)
        {
            foreach (FixedCharacterDefinition character in this.characters)
            {
                // A linear search on name, where the first match wins.
                if (character.Name == characterName)
                    return character;
            }

            return null;
        }
        #endregion

        #region FixedCharacterDefinition GetDefinition(int index)
        /// <summary>
        /// Gets the character at a certain index. The order of characters is the same as shown
        /// in the player selection box.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The character in that index, or null if the index is not valid.</returns>
        public FixedCharacterDefinition GetDefinition(int index)
        {
            // Unlike the racket manager, an invalid index gives null rather than the first item.
            if (index < 0 || index >= this.characters.Count)
                return null;

            return this.characters[index];
        }
        #endregion

        /// <summary>
        /// Private constructor for singleton.
        /// </summary>
        #region Private constructor
        private FixedCharacterDefinitionManager()
        {
            this.characters = new List<FixedCharacterDefinition>();

            // Loaded on first use of the type through the static constructor, so the order of
            // elements in the file becomes the index order.
            XmlSource source = Engine.ContentManager.Load<XmlSource>(CHARACTERS_FILE);
            XDocument doc = XDocument.Parse(source.XmlCode);
            foreach (XElement element in doc.Root.Elements())
            {
                FixedCharacterDefinition character = FixedCharacterDefinition.ParseXml(element);
                characters.Add(character);
            }

        }
        #endregion
    }
}
