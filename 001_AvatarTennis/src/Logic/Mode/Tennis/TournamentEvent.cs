/*
 * Holds the settings of one career tournament event: name, match count, sets per match, stadium,
 * entry ranking, prize points, AI difficulty, AI opponents and a thumbnail seed. An event is built
 * either by the public constructor, which draws a random thumbnail seed, or by ParseXml. ToXml
 * writes the same attribute names and Players layout that ParseXml reads, so an event can be saved
 * and loaded again. The stadium and opponents are stored by ID and looked up again through their
 * definition managers on load.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Logic.Definition;
using Quasar.Global;

namespace AvatarTennis.Logic.Mode.Tennis
{
    internal class TournamentEvent
    {
        private string name;
        private int matches;
        private StadiumDefinition stadium;
        private int setsPerMatch;
        private int minRanking;
        private int prizeRankPoints;
        private int thumbnailSeed;
        private AIDifficulty aiDifficulty;
        private List<CareerAIPlayerDefinition> aiPlayers;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public int Matches
        {
            get
            {
                return matches;
            }
        }

        public StadiumDefinition Stadium
        {
            get
            {
                return stadium;
            }
        }

        public int SetsPerMatch
        {
            get
            {
                return setsPerMatch;
            }
        }

        public int MinRanking
        {
            get
            {
                return minRanking;
            }
        }

        public int PrizeRankPoints
        {
            get
            {
                return prizeRankPoints;
            }
        }

        public int ThumbnailSeed
        {
            get
            {
                return thumbnailSeed;
            }
        }

        public AIDifficulty AIDifficulty
        {
            get
            {
                return aiDifficulty;
            }
        }

        /// <summary>
        /// Returns the stored list itself, so changes made through it alter this event.
        /// </summary>
        public List<CareerAIPlayerDefinition> AIPlayers
        {
            get
            {
                return aiPlayers;
            }
        }

        public TournamentEvent(string name, int matches, int setsPerMatch, StadiumDefinition stadium, 
            int minRanking, int prizeRankPoints, AIDifficulty aiDifficulty, List<CareerAIPlayerDefinition> aiPlayers)
        {
            this.name = name;
            this.matches = matches;
            this.setsPerMatch = setsPerMatch;
            this.stadium = stadium;
            this.minRanking = minRanking;
            this.prizeRankPoints = prizeRankPoints;
            this.aiDifficulty = aiDifficulty;
            this.aiPlayers = aiPlayers;

            // Seed in 0..99; ToXml saves it, so the same thumbnail is produced after reloading.
            thumbnailSeed = GameMath.Random.Next(100);
        }

        /// <summary>
        /// Used only by ParseXml, which fills in every field itself.
        /// </summary>
        private TournamentEvent()
        {
        }

        public static TournamentEvent ParseXml(XElement xe)
        {
            TournamentEvent tournamentEvent = new TournamentEvent();

            tournamentEvent.name = xe.GetAttribute("name");
            tournamentEvent.matches = xe.ParseIntAttribute("matches");
            tournamentEvent.stadium = StadiumDefinitionManager.Instance.GetDefinition(xe.GetAttribute("stadium"));
            tournamentEvent.setsPerMatch = xe.ParseIntAttribute("sets");
            tournamentEvent.minRanking = xe.ParseIntAttribute("ranking");
            tournamentEvent.prizeRankPoints = xe.ParseIntAttribute("prize_points");
            // Difficulty is stored as its integer enum value, matching the cast in ToXml.
            tournamentEvent.aiDifficulty = (AIDifficulty)xe.ParseIntAttribute("difficulty");
            // The match count only sets the initial capacity; the real size is the number of
            // Player children.
            tournamentEvent.aiPlayers = new List<CareerAIPlayerDefinition>(tournamentEvent.matches);
            // A missing thumbnail attribute is read with 0 given as the default.
            tournamentEvent.thumbnailSeed = xe.ParseIntAttribute("thumbnail", 0);

            // Expects a Players child; the id attribute of each of its elements is looked up as an
            // AI player definition, in document order.
            XElement aiPlayerList = xe.Element("Players");
            foreach (XElement aiPlayer in aiPlayerList.Elements())
            {
                tournamentEvent.aiPlayers.Add(CareerAIPlayerDefinitionManager.Instance.GetDefinition(aiPlayer.ParseIntAttribute("id")));
            }

            return tournamentEvent;
        }

        public void ToXml(XElement xe)
        {
            xe.SetAttribute("name", name);
            xe.SetIntAttribute("matches", matches);
            // The stadium is written by ID, so Stadium must be set before saving.
            xe.SetAttribute("stadium", stadium.ID);
            xe.SetIntAttribute("sets", setsPerMatch);
            xe.SetIntAttribute("ranking", minRanking);
            xe.SetIntAttribute("prize_points", prizeRankPoints);
            xe.SetIntAttribute("difficulty", (int)aiDifficulty);
            xe.SetIntAttribute("thumbnail", thumbnailSeed);

            // Writes one Player element per opponent, in list order, carrying only the Id that
            // ParseXml looks up.
            XElement aiPlayerList = new XElement("Players");
            XElement aiPlayerElement;
            foreach (CareerAIPlayerDefinition aiPlayer in aiPlayers)
            {
                aiPlayerElement = new XElement("Player");
                aiPlayerElement.SetIntAttribute("id", aiPlayer.Id);
                aiPlayerList.Add(aiPlayerElement);
            }

            xe.Add(aiPlayerList);
        }
    }
}
