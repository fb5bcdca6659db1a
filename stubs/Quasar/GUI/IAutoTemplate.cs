// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GUI
{
    public interface IAutoTemplate
    {
    }
}
