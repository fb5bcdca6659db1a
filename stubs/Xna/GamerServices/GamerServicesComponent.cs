// Stand-in for XNA's gamer services component. The services here answer at once, so it has nothing
// to pump each frame.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }
}
