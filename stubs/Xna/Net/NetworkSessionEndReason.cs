// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionEndReason
    {
    }
}
