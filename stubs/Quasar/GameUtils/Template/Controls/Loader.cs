// Stand-in for the engine's loader control: Load runs on a thread of its own; the end is reported
// on the game loop (PostLoad, then LoadFinished, or LoadError with the exception).
using System;
using System.Threading;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    public abstract class Loader : Quasar.GUI.Control
    {
        // The state while loading, which is neither of the named ends.
        private const ELoadState Loading = (ELoadState)(-1);

        private ELoadState loadState = Loading;
        private Exception error;
        private volatile bool done;
        private bool reported;

        protected Loader(Layout layout)
            : base(layout)
        {
        }

        public ELoadState LoadState
        {
            get { return loadState; }
        }

        public event Action<Exception> LoadError;
        public event Action LoadFinished;

        protected virtual void Load()
        {
        }

        protected virtual void PostLoad()
        {
        }

        public virtual void startLoading()
        {
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public override void Update()
        {
            if (!done || reported)
                return;

            reported = true;
            if (error != null)
            {
                loadState = ELoadState.Error;
                if (LoadError != null)
                    LoadError(error);
                return;
            }

            PostLoad();
            loadState = ELoadState.Ready;
            if (LoadFinished != null)
                LoadFinished();
        }

        private void Run()
        {
            try
            {
                Load();
            }
            catch (Exception ex)
            {
                error = ex;
            }

            done = true;
        }
    }
}
