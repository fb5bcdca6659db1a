// Stand-in for the engine's self-drawing control: a control that makes its own element, which
// the template then uses.
namespace Quasar.GUI
{
    public interface IAutoTemplate
    {
        Element CreateElement();
    }
}
