// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GameUtils.Game
{
    public enum GamerPresenceMode
    {
        InMenu,
        MainMenu,
        CareerHome,
        CareerModeHomepage,
        Rankings,
        Cards,
        ExtrasMenu,
        TennisPractice,
        MatchResults,
        InLobby,
        ConfiguringSettings,
        WorldSelect,
    }
}
