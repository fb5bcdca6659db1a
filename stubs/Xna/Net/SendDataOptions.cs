// Stand-in for XNA's send options: packets in this process always arrive, in order.
namespace Microsoft.Xna.Framework.Net
{
    public enum SendDataOptions
    {
        ReliableInOrder,
    }
}
