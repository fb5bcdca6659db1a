// Stand-in for the engine's object pool: items given back are handed out again before new ones.
using System.Collections.Generic;

namespace Quasar.Utils
{
    public static class Pool<T> where T : new()
    {
        private static readonly Stack<T> items = new Stack<T>();

        public static T Fetch()
        {
            lock (items)
            {
                return items.Count > 0 ? items.Pop() : new T();
            }
        }

        public static void Insert(T item)
        {
            lock (items)
            {
                items.Push(item);
            }
        }
    }
}
