// Stand-in for the engine's behavior: work attached to an element, run at each of its updates.
namespace Quasar
{
    public abstract class Behavior
    {
        public virtual void DoUpdate(Element element)
        {
        }
    }
}
