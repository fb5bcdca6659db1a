// Stand-in for the engine core: screen and GUI sizes, the content manager and the render lock.
// Nothing is drawn here; the game loop (XNAGame) sets the back buffer size.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Quasar.ContentPipeline;

namespace Quasar.Global
{
    public partial class Engine
    {
        private static readonly Engine instance = new Engine();
        private static ContentManager contentManager;
        private readonly object renderLock = new object();

        public static Engine Instance
        {
            get { return instance; }
        }

        public object RenderLock
        {
            get { return renderLock; }
        }

        public static Int2 BackBufferSize { get; internal set; } = new Int2(1920, 1080);

        public static float AspectRatio
        {
            get { return (float)BackBufferSize.X / BackBufferSize.Y; }
        }

        /// <summary>The GUI is laid out in back-buffer pixels.</summary>
        public static Vector2 GUISize
        {
            get { return new Vector2(BackBufferSize.X, BackBufferSize.Y); }
        }

        public static float GUIWidth
        {
            get { return BackBufferSize.X; }
        }

        public static float GUIHeight
        {
            get { return BackBufferSize.Y; }
        }

        /// <summary>Loads from the Content folder beside the program.</summary>
        public static ContentManager ContentManager
        {
            get
            {
                if (contentManager == null)
                {
                    contentManager = new EngineContentManager(new GameServiceContainer(),
                        Path.Combine(AppContext.BaseDirectory, "Content"));
                }

                return contentManager;
            }
        }

        public void ClearRenderTarget(RenderTarget2D target, Color color)
        {
        }

        /// <summary>
        /// Reads XmlSource assets from plain .xml files; everything else goes through MonoGame's
        /// .xnb readers.
        /// </summary>
        private class EngineContentManager : ContentManager
        {
            private readonly Dictionary<string, XmlSource> xmlSources = new Dictionary<string, XmlSource>();

            public EngineContentManager(IServiceProvider services, string root)
                : base(services, root)
            {
            }

            public override T Load<T>(string assetName)
            {
                if (typeof(T) != typeof(XmlSource))
                    return base.Load<T>(assetName);

                lock (xmlSources)
                {
                    XmlSource source;
                    if (!xmlSources.TryGetValue(assetName, out source))
                    {
                        source = new XmlSource(File.ReadAllText(Path.Combine(RootDirectory, assetName + ".xml")));
                        xmlSources[assetName] = source;
                    }

                    return (T)(object)source;
                }
            }
        }
    }
}
