// Stand-in for XNA's network session types.
namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        PlayerMatch,
    }
}
