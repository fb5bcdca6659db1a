/*
 * Shows, for the local player, where an opponent who is charging a hit or serve is aiming. It
 * draws a blob shadow at the aimed target, sized by that opponent's maximum deviation, and a trail
 * of small cubes tracing a simulated ball flight. Each update it clears the cube instances and
 * hides the shadow. It then takes the first charging opponent and derives launch speed, spin,
 * flight time and vertical speed from the game's globals. It steps the flight for 200 frames of
 * 1/60 s, bouncing off the court surface, and finally pushes the instances to the mesh.
 */
using System;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Stage;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Shaders;
using Quasar.Textures;

namespace AvatarTennis.Items.Game
{
	class PlayerHitPreviewItem : RenderItem
	{
		Stage stage;
		
		RenderItem previewItem1, previewItem2;
		InstancedMesh previewPath;
		
		Player player;
		
		public PlayerHitPreviewItem (Stage stage, Player player)
		{
			this.stage = stage;
			this.player = player;
			
			// Capacity 256 covers the hit-position cube plus the 200 simulated steps added each
			// frame.
			previewPath = new InstancedMesh("Cube", 256);
			addMesh(previewPath);
			
			// AIM PREVIEW
			Sized2DRectangleMesh preview = new Sized2DRectangleMesh(
				new Vector2(0.525f),
				TextureManager.Textures["blobShadow"]);
			preview.UseXZCoords = true;
			preview.Shader = ShaderManager.Shaders["SimpleMultiply"];
			preview.FirstMaterial.SetForcedAlpha(true);
			preview.Alpha = 0.5f;
			
			this.previewItem1 = new RenderItem(preview);
			this.previewItem2 = new RenderItem(preview);
			
			addChild(previewItem1);
			addChild(previewItem2);
		}

		protected override void DoUpdate ()
		{
			// Cleared every frame, so nothing stays drawn once no opponent is charging.
			previewPath.ClearInstances();
			previewItem1.Visible = false;
			
			foreach (var player in stage.Players)
				if (player.State == Player.PlayerState.ChargingHit ||
				    player.State == Player.PlayerState.ChargingServe)
				{
					// The foreach variable shadows the field, so `this.player` is the owner; a
					// player never sees a preview of their own shot.
					if (player != this.player)
					{
						previewItem1.Visible = true;
						Vector2 target = player.AimedTarget;
						previewItem1.Transform.Translation = new Vector3(target.X, 0.02f, target.Y);
						// The deviation is doubled to turn a radius into a diameter, then enlarged
						// by a further 1.4.
						previewItem1.Transform.Scale = new Vector3(
							GameGlobals.GetMaxDeviation(
								player.Skills.GetLevelValue(SkillCategories.Accuracy),
								player.HitPower) * 2f) * 1.4f;
						
						Vector2 pos = player.Position;
						float height = player.PreparedShotType == ShotType.Serve ? GameGlobals.ServiceHitHeight : GameGlobals.StandardHitHeight;
						Vector3 hitPosition = new Vector3(pos.X, height, pos.Y);
						Vector2 deltaPos = target - pos;
						Vector2 direction = Vector2.Normalize(deltaPos);
						
						AddCube(hitPosition, 0);
						
						float spin, t0, t1, time;
						float speed = GameGlobals.HitSpeed(
							player.State != Player.PlayerState.ChargingServe ?
							 player.HitPower : player.ServeHitPower,
							player.Skills, player.PreparedShotType, player.AimedDeviation, player.PreparedBackHand, 
							out spin);
						
						if (spin != 0)
						{
							// Spin acts as a constant horizontal acceleration of spin times
							// SpinSpeedEffect; solving 0.5·a·t² + speed·t = distance gives the flight
							// time. With no real root, nothing further is drawn this frame.
							if (!GameMath.SolveQuadratic(spin * GameGlobals.SpinSpeedEffect/2, speed, -deltaPos.Length(), out t0, out t1))
								break;
							time = Math.Min(Math.Abs(t0), Math.Abs(t1));
						}
						else
							time = deltaPos.Length()/speed;
						
						// The loop's vertical acceleration is Gravity plus a spin term that grows
						// linearly with time, so height(t) = height + vy·t + Gravity/2·t² +
						// spin·SpinGravityEffect/6·t³. Setting height(time) = 0 and solving for vy
						// makes the trail reach the ground at the target.
						float verticalSpeed = -(spin * GameGlobals.SpinGravityEffect/6 * time*time*time + GameGlobals.Gravity/2* time*time + height)/time;
						
						Vector3 speedVector = new Vector3(direction.X * speed, verticalSpeed, direction.Y * speed);
						
						Vector3 clampedSpeedVector;
						
						Vector3 position = hitPosition;
						float totalSpin = 0;
						
						int count= 0;
						// 200 steps at 60 per second simulate about 3.3 seconds, including bounces
						// past the target.
						while (count < 200)
						{
							clampedSpeedVector = speedVector;
							clampedSpeedVector.Y = 0;
							clampedSpeedVector.Normalize();
							
							// friction
							clampedSpeedVector *= spin * GameGlobals.SpinSpeedEffect;
							
							totalSpin += spin * GameGlobals.SpinGravityEffect * (1/60f);
							
							speedVector += new Vector3(clampedSpeedVector.X, GameGlobals.Gravity + totalSpin, clampedSpeedVector.Z) * 1f/60f;
							position += speedVector * 1f/60f;
							
							// On contact spin is removed, horizontal speed is scaled by the
							// surface friction, and vertical speed is reversed and scaled by
							// restitution. The ball is then placed back at 0.085 so the next step
							// starts above ground.
							if (position.Y <= 0f)
							{
								totalSpin = 0;
								spin = 0;
								
								speedVector.X = speedVector.X * GameGlobals.GroundFriction(stage.Court.Surface);
								speedVector.Z = speedVector.Z * GameGlobals.GroundFriction(stage.Court.Surface);
								speedVector.Y = speedVector.Y * -GameGlobals.GroundRestitution(stage.Court.Surface);
								
								position.Y = 0.085f;
							}
							
							AddCube(position, count);
							
							++count;
						}
						
						// Only the first charging opponent is previewed.
						break;
					}
				}
			
			// Runs even when no opponent is charging, so the cleared, empty instance list replaces
			// the last frame's trail.
			previewPath.UpdateData();
			base.DoUpdate ();
		}
		
		void AddCube(Vector3 pos, int index)
		{
			// Scale grows by 0.001 per index: index 0 gives 0.02 and index 199 gives 0.219, so
			// points further along the flight draw larger.
			previewPath.AddInstance(
				Matrix.CreateScale(0.02f + index * 0.001f) * Matrix.CreateTranslation(pos), false);
		}
	}
}
