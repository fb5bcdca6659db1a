// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar
{
    public abstract class Behavior
    {
        public virtual void DoUpdate(Element element) { throw new NotImplementedException(); }
    }
}
