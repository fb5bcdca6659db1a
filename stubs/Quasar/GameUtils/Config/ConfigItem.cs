// Stand-in for an entry of the engine's config file: it reads itself from and writes itself to
// the file's root element.
using System.Xml.Linq;

namespace Quasar.GameUtils.Config
{
    public abstract class ConfigItem
    {
        /// <summary>Takes the saved value under root, or the default when root holds none (or is null).</summary>
        internal abstract void Read(XElement root);

        internal abstract void Write(XElement root);
    }
}
