/*
 * Keeps the list of rackets unlocked in one career and saves it to XML. Init resets the list to
 * the default racket plus any cross-promotion rackets. CheckRank adds rank-based rackets,
 * AddCrossPromotionRackets adds those tied to other games, and ParseXml replaces the list from a
 * save. Both adding paths check the list before adding, so neither inserts a racket twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AvatarTennis.Logic.Definition;
using Quasar.GameUtils.XBLIG.CrossPromotion;
using Quasar.Global;

namespace AvatarTennis.Logic.Mode.Tennis
{
    class RacketUnlockManager
    {
        private List<RacketDefinition> unlockedRackets = new List<RacketDefinition>();

        private CareerData careerData;

        public bool IsUnlocked(RacketDefinition def)
        {
            return unlockedRackets.Contains(def);
        }

        /// <summary>
        /// Adds every racket not yet unlocked that doesn't need another game and whose RequiredRank
        /// is at least rank. For example, with RequiredRank 10, rank 7 unlocks the racket and rank
        /// 12 doesn't. Returns true if at least one racket was added.
        /// </summary>
        public bool CheckRank(int rank)
        {
            bool retVal = false;

            foreach (var racket in RacketDefinitionManager.Instance.Rackets)
            {
                if (unlockedRackets.Contains(racket)) continue;

                if (racket.NeedsGame)
                {
                    continue;
                }

                if (rank <= racket.RequiredRank)
                {
                    unlockedRackets.Add(racket); retVal = true;
                }
            }

            return retVal;
        }

        public RacketUnlockManager(CareerData careerData)
        {
            this.careerData = careerData;
        }

        public void Init()
        {
            unlockedRackets.Clear();
            // The default racket goes in first, then cross-promotion rackets are checked for this
            // career's player index.
            unlockedRackets.Add(RacketDefinitionManager.Instance.DefaultRacket);

            AddCrossPromotionRackets();
        }

        public int HackCheck
        {
            get
            {
                // Sums GetCFHashCode of each unlocked id, so the result doesn't depend on list
                // order.
                int retVal = 0;
                foreach (var racket in unlockedRackets)
                {
                    retVal += GameMath.GetCFHashCode(racket.Id);
                }
                return retVal;
            }
        }

        public void AddCrossPromotionRackets()
        {
            foreach (var racket in RacketDefinitionManager.Instance.Rackets)
            {
                if (!racket.NeedsGame) continue;

                // Each racket is checked against the career's PlayerIndex and its own GamesNeeded.
                if (CrossPromotionManager.Instance.IsUnlocked(careerData.PlayerIndex, racket.GamesNeeded))
                {
                    if (!unlockedRackets.Contains(racket))
                    {
                        unlockedRackets.Add(racket);
                    }
                }
            }
        }

        #region XML

        public void ToXml(XElement xe)
        {
            // Writes one Racket element with an id attribute per unlocked racket; ParseXml reads
            // the id attribute from every child element, whatever its name.
            foreach (var racket in unlockedRackets)
            {
                XElement rxe = new XElement("Racket");
                XDocHelper.SetAttribute(rxe, "id", racket.Id);
                xe.Add(rxe);
            }
        }

        /// <summary>
        /// Replaces the current list with the saved one; ids with no matching definition are
        /// dropped.
        /// </summary>
        public void ParseXml(XElement xe)
        {
            // Only saved ids are restored; the default racket and cross-promotion rackets are not
            // added here.
            unlockedRackets.Clear();
            foreach (var elem in xe.Elements())
            {
                string id = XDocHelper.GetAttribute(elem, "id");
                RacketDefinition rd = RacketDefinitionManager.Instance.GetDefinition(id);
                if (rd != null)
                {
                    unlockedRackets.Add(rd);
                }
            }
        }

        #endregion
    }
}
