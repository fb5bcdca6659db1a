/*
 * Builds the scene node for one stadium from a StadiumDefinition and keeps its impostor crowd
 * facing a fitting way each frame. The constructor loads the scene into this element and adds the
 * crowd and one child per avatar decoration. When a Stage is given, it also adds one text child
 * per POI and hooks the stage's point and foul events. Those handlers stamp cinematicTime, which
 * DoUpdate uses to hold the crowd's facing after a point or foul; at other times the sign of the
 * camera's world Z picks Standard or Swapped.
 */
using System;
using System.Collections.Generic;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Elements;
using Quasar.Xml;
using AvatarTennis.Logic.Stage;

namespace AvatarTennis.Items.Game
{
	class StadiumItem : Element
	{
		private CrowdItem crowd;
		private List<AvatarDecorationItem> avatarDecorations = new List<AvatarDecorationItem>();
		private Camera cam;
		private Stage stage;
		/// <summary>
		/// Stage timer total time of the most recent point or foul; it stays 0 until either event
		/// fires.
		/// </summary>
		private long cinematicTime;

		public StadiumItem(StadiumDefinition sd, Stage stage, Camera cam)
		{
			this.stage = stage;
			this.cam = cam;

			ElementLoader.Load(sd.Scene, this);
			Transform.Translation = new Vector3(0f, -0.01f, 0f);

			crowd = new CrowdItem(sd, sd.Impostors, 0.75f, sd.ImpostorAnimation, sd.ImpostorAnimationAlt);

			addChild(crowd);
			if (stage != null)
			{
				stage.PointLogic.OnFoul += new Action<bool>(PointLogic_OnFoul);
				stage.PointLogic.OnPoint += new Action<ServiceSide>(PointLogic_OnPoint);
			}

			AvatarDecorationItem item;
			foreach (AvatarDecorationDefinition ad in sd.AvatarDecorations)
			{
				// The last flag is true only for decorations placed below 0.1 in Y, so one at Y =
				// 0 gets true and one at Y = 2 gets false.
				item = new AvatarDecorationItem(ad.AvatarDescription, ad.Animation, ad.Position.Y < 0.1f);
				addChild(item);
				avatarDecorations.Add(item);

				item.Transform.Translation = ad.Position;
				item.Transform.Rotation = ad.Rotation;
			}

			if (stage != null)
			{
				foreach (PoiDefinition pd in sd.POIs)
				{
					PoiTextItem poi = new PoiTextItem(pd, stage);
					addChild(poi);
				}
			}
		}

		void PointLogic_OnPoint(ServiceSide serviceSide)
		{
			cinematicTime = stage.Timer.TotalTime;
		}

		void PointLogic_OnFoul(bool doubleFault)
		{
			cinematicTime = stage.Timer.TotalTime;
		}

		protected override void DoUpdate()
		{
			// With no camera, DoUpdate leaves the crowd's facing untouched and only runs the base
			// update.
			if (cam == null)
			{
			}
			else if (stage != null &&
			(stage.MatchState == Stage.MatchStates.Foul || stage.MatchState == Stage.MatchStates.Scored))
			{
				// Crowd turns to the front only once WaitingCelebrationTime has passed since the last
				// point or foul. Until then it keeps its previous facing.
				if (stage.Timer.TimeSince(cinematicTime) >= GameGlobals.WaitingCelebrationTime)
				{
					crowd.SetImposterDirection(CrowdItem.ImposterDirection.AllFront);
				}
			}
			else if (cam.Transform.WorldTranslation.Z >= 0)
			{
				crowd.SetImposterDirection(CrowdItem.ImposterDirection.Standard);
			}
			else
			{
				crowd.SetImposterDirection(CrowdItem.ImposterDirection.Swapped);
			}

			base.DoUpdate();
		}


		#region IDisposable Members

		public override void Dispose()
		{
			if (crowd != null)
			{
				crowd.Dispose();
				crowd = null;
			}
			if (avatarDecorations != null)
			{
				foreach (AvatarDecorationItem ad in avatarDecorations) ad.Dispose();
				avatarDecorations.Clear();
				avatarDecorations = null;
			}
			base.Dispose();
		}

		#endregion
	}
}
