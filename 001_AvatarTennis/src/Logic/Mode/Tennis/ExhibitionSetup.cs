/*
 * Collects the choices for an exhibition match: a match type, a stadium and an ordered list of
 * player selections, which callers fill through AddSelection and empty with ClearSelections.
 */
using System.Collections.Generic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Stage;

namespace AvatarTennis.Logic.Mode.Tennis
{
    class ExhibitionSetup
    {
        #region Members

        private MatchType matchType;
        private StadiumDefinition stadium;
        #endregion

        #region Properties

        public MatchType MatchType
        {
            get { return matchType; }
            set { matchType = value; }
        }

        /// <summary>
        /// Returns the live list itself, so changes made through it show up here. It is never null
        /// because the field is set at declaration.
        /// </summary>
        public List<PlayerSelection> Selections
        {
            get { return selections; }
        }

        public StadiumDefinition Stadium
        {
            get { return stadium; }
            set { stadium = value; }
        }

        #endregion

        #region Methods

        public void AddSelection(PlayerSelection ps)
        {
            selections.Add(ps);
        }

        public void ClearSelections()
        {
            selections.Clear();
        }

        #endregion

        private List<PlayerSelection> selections = new List<PlayerSelection>();
    }
}
