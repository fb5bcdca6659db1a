// Stand-in for the engine's rich-presence modes (the ones the game sets).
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
