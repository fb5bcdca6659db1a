/*
 * Read-only contract for a character: its avatar appearance description and its display name.
 */
using Microsoft.Xna.Framework.GamerServices;

namespace AvatarTennis.Logic.Definition
{
    internal interface ICharacterDefinition
    {

        #region Properties
        AvatarDescription AvatarDescription { get; }

        string Name { get; }

        #endregion
    }
}
