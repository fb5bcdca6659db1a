/*
 * Carries the choices for one match (player selections, stadium, match type, sets and games per
 * set) and turns them into a Stage through one shared loader. Callers assign
 * StageLoader.Instance.StageParameters before calling LoadStage, which passes that same object to
 * the new Stage.
 */
using System.Collections.Generic;
using AvatarTennis.Logic.Mode.Tennis;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Logic.Definition;

namespace AvatarTennis.Logic.Stage
{
    internal class StageParameters
    {
        /// <summary>
        /// Read-only reference to a list that each instance creates for itself; callers add
        /// selections to it rather than replacing it.
        /// </summary>
        public List<PlayerSelection> Selections
        {
            get
            {
                return playerSelections;
            }
        }

        public StadiumDefinition Stadium
        {
            get;
            set;
        }

        public MatchType MatchType
        {
            get;
            set;
        }

        public int Sets
        {
            get;
            set;
        }

        public int GamesPerSet
        {
            get;
            set;
        }

        private List<PlayerSelection> playerSelections = new List<PlayerSelection>();
    }

    internal class StageLoader : IStageLoader<Stage>
    {
        /// <summary>
        /// Created once by the static constructor.
        /// </summary>
        private static StageLoader instance;
        public static StageLoader Instance
        {
            get
            {
                return instance;
            }
        }

        static StageLoader()
        {
            instance = new StageLoader();
        }

        public StageLoader()
        {
        }

        private StageParameters stageParameters;

        public StageParameters StageParameters
        {
            get
            {
                return stageParameters;
            }
            set
            {
                stageParameters = value;
            }
        }

        /// <summary>
        /// Uses whichever parameters were last assigned, or null if none were.
        /// </summary>
        public Stage LoadStage()
        {
            return new Stage(stageParameters);
        }
    }
}
