using Microsoft.Xna.Framework.GamerServices;
using Quasar.Global;

namespace AvatarTennis.Logic
{
    /// <summary>
    /// Listed in scoring order, so moving to the next value steps up one point. Count must stay
    /// last.
    /// </summary>
    public enum ScoreState
    {
        _0,
        _15,
        _30,
        _40,
        Advantage,
        Count
    }

    public enum CourtArea
    {
        OutOfBounds,
        ServiceLeft,
        ServiceRight,
        StandardArea,
        DoublesArea
    }

    public enum ServiceSide
    {
        Service,
        Returner
    }

    /// <summary>
    /// Almost comes first and so has value 0.
    /// </summary>
    public enum ShotType
    {
        Almost,    
        TopSpin,
        Slice,
        Smash,
        Serve,
        Lob
    }

    public enum Team
    {
        Home,
        Away
    }

    public enum CourtSide
    {
        Top,
        Bottom
    }

    public enum LateralSide
    {
        Left,
        Right
    }

    /// <summary>
    /// Count sizes per-type tables and is not a real match type.
    /// </summary>
    public enum MatchType
    {
        Singles,
        Doubles,
        Count
    }

    public enum CourtSurface
    {
        Grass,
        Clay,
        Hard,
        Count
    }

    /// <summary>
    /// Count gives the skill array length in PlayerSkills; add new skills before it. The value
    /// order sets each skill's index.
    /// </summary>
    public enum SkillCategories
    {
        Speed,
        Power,
        Accuracy,
        Serve,
        Backhand,
        Count
    }
}

namespace AvatarTennis.Logic.Mode
{
    enum GameMode
    {
        Exhibition,
        CareerTournament,
        CareerTraining
    }
}

namespace AvatarTennis.Logic.Mode.Tennis
{
    enum DummyMode
    {
        Tennis,
    }
}
