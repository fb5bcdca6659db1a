/*
 * Ranking-table entry: name, points, current and previous rank, and an AI flag.
 */
using Quasar.Global;

namespace AvatarTennis.Logic.Mode.Tennis
{
    interface IRankedPlayer
    {
        int RankPoints { get; }
        int CurrentRank { get; set; }
        int PreviousRank { get; set; }
        string Name { get; }

        bool IsAI { get; }
    }
}
