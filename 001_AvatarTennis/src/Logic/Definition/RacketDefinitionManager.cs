using System.Xml.Linq;
using System.Collections.Generic;
using Quasar.ContentPipeline;
using Quasar.Global;

namespace AvatarTennis.Logic.Definition
{
    /// <summary>
    /// Manages the current rackets available in the game.
    /// It is a singleton.
    /// </summary>
    internal class RacketDefinitionManager
    {
        //Constants
        #region string RACKETS_FILE
        private const string RACKETS_FILE = "Rackets";
        #endregion

        //Fields
        #region RacketDefinitionManager instance
        /// <summary>
        /// Stores the singleton instance.
        /// </summary>
        private static RacketDefinitionManager instance;
        #endregion

        #region List<RacketDefinition> rackets
        /// <summary>
        /// Stores the rackets list.
        /// </summary>
        private List<RacketDefinition> rackets;
        #endregion

        #region RacketDefinition defaultRacket
        private RacketDefinition defaultRacket;
        #endregion


        //Properties
        #region RacketDefinitionManager Instance [get]
        public static RacketDefinitionManager Instance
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
                return this.rackets.Count;
            }
        }
        #endregion

        #region List<RacketDefinition> Rackets [get]
        /// <summary>
        /// Gets the rackets.
        /// </summary>
        public List<RacketDefinition> Rackets
        {
            get { return this.rackets; }
        }
        #endregion

        #region RacketDefinition DefaultRacket [get]
        public RacketDefinition DefaultRacket
        {
            get { return this.defaultRacket; }
        }
        #endregion


        //Methods
        #region Constructor
        /// <summary>
        /// Constructor for instance, singleton, loadin the definition file.
        /// </summary>
        static RacketDefinitionManager()
        {
            // The static constructor loads the content file on first use of the type, so the
            // content manager must be ready by then.
            instance = new RacketDefinitionManager();
        }
        #endregion

        #region RacketDefinition GetDefinition(string racketId)
        /// <summary>
        /// Get the definition of the racket with id <paramref name="racketId"/>.
        /// </summary>
        /// <param name="racketId">The id of the racket.</param>
        /// <returns>The <see cref="RacketDefinition"/>, or null if it is not found.</returns>
        public RacketDefinition GetDefinition(string racketId)
        {
            foreach (RacketDefinition racket in this.rackets)
            {
                if (racket.Id == racketId)
                    return racket;
            }

            return null;
        }
        #endregion

        #region int GetDefinitionIndex(RacketDefinition def)
        public int GetDefinitionIndex(RacketDefinition def)
        {
            for (int i = 0; i < rackets.Count; i++)
                if (def == rackets[i])
                    return i;

            // An unknown racket maps to index 0, the same fallback that GetDefinition(int) uses.
            return 0;
        }
        #endregion

        #region RacketDefinition RandomDefinition()
        public RacketDefinition RandomDefinition()
        {
            int availableRackets = 0;
            foreach (RacketDefinition racket in this.rackets)
            {
                if (racket.IsAvailable)
                    availableRackets++;
            }

            // Picks the target-th available racket. With no racket available, Next(0) gives 0, and
            // the loop below may return an unavailable racket.
            int target = GameMath.Random.Next(availableRackets);
            int current = 0;
            for (int i = 0; i < target; i++)
            {
                if (!rackets[current].IsAvailable)
                    i--;

                current++;
            }

            // Skips forward to the next available racket, but stops at the last item even if it is
            // not available.
            while (current < rackets.Count - 1 && !rackets[current].IsAvailable)
                current++;

            return rackets[current];
        }
        #endregion

        #region RacketDefinition GetDefinition(int index)
        /// <summary>
        /// Gets the racket at a certain index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The racket in that index, or the first racket if the index is not valid.</returns>
        public RacketDefinition GetDefinition(int index)
        {
            // An out-of-range index falls back to the first racket. An empty list throws here.
            if (index < 0 || index >= this.rackets.Count)
                return this.rackets[0];

            return this.rackets[index];
        }
        #endregion

        /// <summary>
        /// Private constructor for singleton.
        /// </summary>
        #region Private constructor
        private RacketDefinitionManager()
        {
            this.rackets = new List<RacketDefinition>();

            // The list keeps the order of the file, which the index-based lookups depend on.
            XmlSource source = Engine.ContentManager.Load<XmlSource>(RACKETS_FILE);
            XDocument doc = XDocument.Parse(source.XmlCode);
            foreach (XElement element in doc.Root.Elements())
            {
                RacketDefinition definition = RacketDefinition.ParseXml(element);
                rackets.Add(definition);

                // When several rackets are marked default, the last one wins. With none marked,
                // DefaultRacket stays null.
                if (definition.IsDefault)
                    defaultRacket = definition;
            }

        }
        #endregion
    }
}
