// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections;

namespace Quasar.Coroutine
{
    public class CoroutineDispatcher
    {
        public bool Busy { get; }
        public void Start(IEnumerable coroutine) { throw new NotImplementedException(); }
        public void Update() { throw new NotImplementedException(); }
    }
}
