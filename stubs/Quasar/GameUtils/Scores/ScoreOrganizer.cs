// Stand-in for the engine's score organizer: how many scores a highscore table keeps, and where a new
// score goes (in order, once, past the last kept one it is dropped). A caller says the table's size.
using System;
using System.Collections.Generic;

namespace Quasar.GameUtils.Scores
{
    public abstract class ScoreOrganizer<T>
        where T : Highscore, IEquatable<T>, IComparable<T>
    {
        public abstract int TableSize { get; }

        internal void Insert(List<T> table, T score)
        {
            foreach (T kept in table)
            {
                if (kept.Equals(score))
                    return;
            }

            int index = table.BinarySearch(score);
            if (index < 0)
                index = ~index;
            if (index >= TableSize)
                return;

            table.Insert(index, score);
            if (table.Count > TableSize)
                table.RemoveAt(table.Count - 1);
        }
    }
}
