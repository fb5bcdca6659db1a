// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Jitter;
using Jitter.Collision;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.LinearMath;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Quasar;
using Quasar.Audios;
using Quasar.Behaviors;
using Quasar.ContentPipeline;
using Quasar.Coroutine;
using Quasar.Elements;
using Quasar.Elements.Cameras;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.GUI.Elements;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.Config;
using Quasar.GameUtils.GUI;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Jitter;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Meshes;
using Quasar.GameUtils.Network;
using Quasar.GameUtils.OtherGames;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Scores;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.Tasks;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.GameUtils.XBLIG.CrossPromotion;
using Quasar.GameUtils.XBLIG.CrossPromotion.Template;
using Quasar.GameUtils.XBLIG.Game;
using Quasar.Global;
using Quasar.Input;
using Quasar.Language;
using Quasar.Material;
using Quasar.Meshes;
using Quasar.Meshes.SkinnedBodies;
using Quasar.Meshes.Text;
using Quasar.Particles;
using Quasar.Render;
using Quasar.Render.Passes;
using Quasar.Render.Sorters;
using Quasar.Scenes;
using Quasar.Shaders;
using Quasar.Textures;
using Quasar.Trails;
using Quasar.Utils;
using Quasar.Xml;

namespace Quasar.GameUtils.XBLIG.Network
{
    public class XBLIGSessionProperties : Quasar.GameUtils.Network.ISessionProperties
    {
        public XBLIGSessionProperties(NetworkSessionProperties properties) { throw new NotImplementedException(); }
    }
}
