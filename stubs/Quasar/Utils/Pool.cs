// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Utils
{
    public static class Pool<T>
    {
        public static T Fetch() { throw new NotImplementedException(); }
        public static void Insert(T item) { throw new NotImplementedException(); }
    }
}
