// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.Config
{
    public class ConfigParameter<T> : Quasar.GameUtils.Config.ConfigParameter
    {
        public T Value { get; set; }
    }
}
