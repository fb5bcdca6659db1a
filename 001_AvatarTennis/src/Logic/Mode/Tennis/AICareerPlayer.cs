/*
 * Holds one AI opponent's standing in a career ranking. Points start from the definition's
 * RankPoints and grow through IncPoints, while PreviousRank and CurrentRank are set by outside
 * code. ToXml writes this state as five integer attributes, and FromXml reads the same attributes
 * back through the private constructor. The definition is looked up again through
 * CareerAIPlayerDefinitionManager by its stored id, and Name and Id both read from that
 * definition.
 */
using System.Linq;
using AvatarTennis.Logic.Definition;
using System.Xml.Linq;
using Quasar.Global;

namespace AvatarTennis.Logic.Mode.Tennis
{
    internal class AICareerPlayer : IRankedPlayer
    {
        #region int points
        private int points;
        #endregion

        #region int rankPointsVariation
        private int rankPointsVariation;
        #endregion

        #region int previousRank
        private int previousRank;
        #endregion

        #region int currentRank
        private int currentRank;
        #endregion

        #region string Name [get]
        public string Name
        {
            get { return this.Definition.Name; }
        }
        #endregion

        #region int RankPoints [get]
        public int RankPoints
        {
            get { return points; }
        }
        #endregion

        #region int RankPointsVariation [get]
        public int RankPointsVariation
        {
            get { return rankPointsVariation; }
        }
        #endregion
      
        #region int PreviousRank [get]
        public int PreviousRank
        {
            get { return previousRank; }
            set { previousRank = value; }
        }
        #endregion
        
        #region int CurrentRank [get]
        public int CurrentRank
        {
            get { return currentRank; }
            set { currentRank = value; }
        }
        #endregion 

        #region bool IsAI [get]
        public bool IsAI
        {
            get { return true; }
        }
        #endregion

        #region CareerAIPlayerDefinition Definition [get]
        public CareerAIPlayerDefinition Definition
        {
            get { return definition; }
        }
        private CareerAIPlayerDefinition definition;
        #endregion

        #region int Id [get]
        public int Id
        {
            get { return this.definition.Id; }
        }
        #endregion

        #region int HackCheck [get]
        public int HackCheck
        {
            // Derived from the definition id and the current rank, so it changes whenever
            // CurrentRank is set; for example, id 3 and rank 7 give 3 * 5 + 7 = 22.
            get { return this.definition.Id * 5 + this.currentRank; }
        }
        #endregion


        #region Constructor
        public AICareerPlayer(CareerAIPlayerDefinition definition)
        {
            this.definition = definition;
            // A new player starts from its definition's points with no recorded change; both ranks
            // stay 0 until outside code assigns them.
            this.points = definition.RankPoints;
            this.rankPointsVariation = 0;
        }
        #endregion

        #region void IncPoints(int points)
        public void IncPoints(int points)
        {
            this.points += points;
            // Keeps only the latest increment rather than a running sum: IncPoints(10) followed by
            // IncPoints(5) raises points by 15 but leaves the variation at 5.
            this.rankPointsVariation = points;
        }
        #endregion

        #region void ToXml(XElement xe)
        public void ToXml(XElement xe)
        {
            // These attribute names must match the ones FromXml reads, or saved state will not
            // load back correctly.
            XDocHelper.SetIntAttribute(xe, "points", points);
            XDocHelper.SetIntAttribute(xe, "id", this.definition.Id);
            XDocHelper.SetIntAttribute(xe, "rank_points_variation", rankPointsVariation);
            XDocHelper.SetIntAttribute(xe, "previous_rank", previousRank);
            XDocHelper.SetIntAttribute(xe, "rank", currentRank);
        }
        #endregion

        #region Constructor from values
        /// <summary>
        /// Restores saved values as they are, so a loaded player keeps its saved points instead of
        /// resetting to the definition's RankPoints.
        /// </summary>
        private AICareerPlayer(CareerAIPlayerDefinition definition, int points, int rankPointsVariation, int previousRank, int currentRank)
        {
            this.definition = definition;
            this.points = points;
            this.rankPointsVariation = rankPointsVariation;
            this.previousRank = previousRank;
            this.currentRank = currentRank;
        }
        #endregion

        #region static AICareerPlayer FromXml(XElement xe)
        public static AICareerPlayer FromXml(XElement xe)
        {
            // The definition comes from the stored id, so definition ids must stay the same
            // between saving and loading.
            return new AICareerPlayer(
                CareerAIPlayerDefinitionManager.Instance.GetDefinition(
                    XDocHelper.ParseIntAttribute(xe, "id")),
                XDocHelper.ParseIntAttribute(xe, "points"),
                XDocHelper.ParseIntAttribute(xe, "rank_points_variation"),
                XDocHelper.ParseIntAttribute(xe, "previous_rank"),
                XDocHelper.ParseIntAttribute(xe, "rank"));
        }
        #endregion
    }
}
