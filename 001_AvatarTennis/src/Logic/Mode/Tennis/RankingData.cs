/*
 * Keeps the career's AI players and the human player in one list, ordered by rank points from
 * highest to lowest, and writes each entry's list index into CurrentRank, so index 0 is the top
 * place. PrepareRankings rebuilds the list from CareerData. Init calls it and then copies each
 * current place into PreviousRank. SortRankings re-sorts the same list, moves each current place
 * into PreviousRank and then writes the new one.
 */
using System;
using System.Collections.Generic;

namespace AvatarTennis.Logic.Mode.Tennis
{
	class RankingData : IComparer<IRankedPlayer>
	{
		private List<IRankedPlayer> sortedRankings;

		public List<IRankedPlayer> Rankings { get { return sortedRankings; } }

		CareerData careerData;

		public RankingData(CareerData careerData)
		{
			this.careerData = careerData;
			sortedRankings = new List<IRankedPlayer>(200);
		}

		public void Init()
		{
			PrepareRankings();
			for (int i = 0; i < sortedRankings.Count; i++)
			{
				sortedRankings[i].PreviousRank = sortedRankings[i].CurrentRank;
			}
		}

		public void PrepareRankings()
		{
			sortedRankings.Clear();
			foreach (var aip in careerData.AIPlayers)
			{
				sortedRankings.Add(aip);
			}
			sortedRankings.Add(careerData.Player);
			// Only the current places are set, so the previous ones read from a save are kept.
			sortedRankings.Sort(this);
			for (int i = 0; i < sortedRankings.Count; i++)
			{
				sortedRankings[i].CurrentRank = i;
			}
		}

		public void SortRankings()
		{
			sortedRankings.Sort(this);
			for (int i = 0; i < sortedRankings.Count; i++)
			{
				sortedRankings[i].PreviousRank = sortedRankings[i].CurrentRank;
				sortedRankings[i].CurrentRank = i;
			}
		}

		/// <summary>
		/// When points are equal, the non-AI player comes before AI players, and two players with
		/// the same flag fall back to their names. Negating r at the end puts higher points first.
		/// </summary>
		public int Compare(IRankedPlayer x, IRankedPlayer y)
		{
			int r = x.RankPoints.CompareTo(y.RankPoints);
			if (r == 0)
			{
				if (x.IsAI != y.IsAI)
				{
					if (!y.IsAI) r = -1;
					else r = 1;
				}
				else
				{
					// Reversed, so the negation below leaves names ascending.
					r = y.Name.CompareTo(x.Name);
				}
			}
			return -r;
		}
	}
}
