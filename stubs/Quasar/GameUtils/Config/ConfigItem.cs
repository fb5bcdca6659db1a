// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.Config
{
    public abstract class ConfigItem
    {
    }
}
