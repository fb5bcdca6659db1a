/*
 * Input control for spending career skill points. It keeps a working copy of each skill level and
 * a pool of unspent points, both loaded from the persistent career data, which must be a
 * TennisPersistentGameData. Update moves the highlighted skill with up/down and moves points
 * between the pool and the skill with left/right or interact. Start resets everything, and
 * back/cancel signals completion. Events tell listeners about each change, and they read the
 * results through GetSkillValue and RemainingPoints. Nothing here writes the working values back
 * to persistent data.
 */
using System;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Mode.Tennis;
using Quasar;
using Quasar.Global;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Template.Controls;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Meshes.Text;
using Quasar.Shaders;
using Quasar.Textures;
using Quasar.Language;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.GameUtils.Logic.Mode;
using Quasar.Xml;
using static Quasar.Global.Layout2D;
using AvatarTennis.Items;
using Microsoft.Xna.Framework.Input;

namespace AvatarTennis.Template.Controls
{
	class PlayerSkillsControl : InteractiveControl
	{
		public override string ControlType { get { return Type; } }
		public const string Type = "PlayerSkillsControl";
		
		int index = 0;
		/// <summary>
		/// One entry per skill category, indexed by the SkillCategories value.
		/// </summary>
		int[] tempPoints;
		int remainingPoints;
		
		public int RemainingPoints {
			get { return remainingPoints; }
		}

		public int GetSkillValue(SkillCategories category) {
			return tempPoints[(int)category];
		}
		
		public int SelectedIndex
		{ get { return index; } }
		
		public event Action<int> OnChange;
		public event Action OnUpdatePoints;
		public event Action OnSelect;
		
		public PlayerSkillsControl(Layout layout)
			: base(layout)
		{
			Size = new Vector2(Engine.GUIWidth,
				Engine.GUIHeight * 0.6f);
			
			tempPoints = new int[(int)SkillCategories.Count];
			
			// Starts from the saved levels and the saved unspent points.
			undoSavedPoints();
		}
		
		void undoSavedPoints()
		{
			TennisPersistentGameData data = GameManager.PersistentData as TennisPersistentGameData;
			remainingPoints = data.CareerData.Player.SkillPoints;
			
			for (int i = 0; i < (int)SkillCategories.Count; ++i)
				tempPoints[i] = data.CareerData.Player.CurrentSkills.GetLevel((SkillCategories)i);
		}
		void resetAllPoints()
		{
			TennisPersistentGameData data = GameManager.PersistentData as TennisPersistentGameData;
			// Refunds every current level into the pool and zeroes all skills. For example, 3
			// unspent points with levels 2 and 4 give a pool of 9.
			remainingPoints = data.CareerData.Player.SkillPoints;
			
			for (int i = 0; i < (int)SkillCategories.Count; ++i)
			{
				remainingPoints += data.CareerData.Player.CurrentSkills.GetLevel((SkillCategories)i);
				tempPoints[i] = 0;
			}
		}
		
		public override void Update ()
		{
			// The index stays within 0 to Count−1; OnChange fires only when it actually moves.
			if (InputManager.MenuUpRepeat() && index > 0)
			{
				--index;
				if (OnChange != null) OnChange(index);
			}
			if (InputManager.MenuDownRepeat() && index < (int)SkillCategories.Count - 1)
			{
				++index;
				if (OnChange != null) OnChange(index);
			}
			
			// This else-if chain handles at most one of left, right/interact, cancel/back or start
			// per update, with left taking precedence.
			if (InputManager.MenuLeftRepeat())
			{
				if (tempPoints[index] > 0)
				{
					--tempPoints[index];
					remainingPoints++;
					
					if (OnUpdatePoints != null)
						OnUpdatePoints();
				}
			}
			else if (InputManager.MenuRightRepeat() || InputManager.MenuInteract())
			{
				// A point is spent only while the skill is below CareerMaxSkillValue and the pool
				// is not empty. This keeps the total of skills plus pool constant.
				if (tempPoints[index] < GameGlobals.CareerMaxSkillValue && remainingPoints > 0)
				{
					++tempPoints[index];
					--remainingPoints;
					
					if (OnUpdatePoints != null)
						OnUpdatePoints();
				}
			}
			
			else if (InputManager.MenuCancel() || InputManager.MenuBack())
			{
				if (OnSelect != null) OnSelect();
			}
			else if (InputManager.MenuStart())
			{
				resetAllPoints();
				if (OnUpdatePoints != null)
					OnUpdatePoints();
			}
		}
		
		public override bool CheckClick (PointDevice pointDevice, PointStatus status, int index, Vector2 position)
		{
			// Pointer clicks are never consumed; the control reacts only to menu input in Update.
			return false;
		}
	}
}
