// Stand-in for the engine's group: a column of buttons and selectors; up/down move the focus,
// left/right change a selector, A presses the focused entry and B is the group's cancel.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Global;
using Quasar.Input;

namespace Quasar.GUI.Controls
{
    public class Group : Quasar.GUI.InteractiveControl
    {
        private readonly List<GroupControl> groupControls = new List<GroupControl>();
        private GroupConfiguration configuration = new GroupConfiguration();

        public Group(Layout layout)
            : base(layout)
        {
            configuration.ControlSize = new Vector2(Engine.GUIWidth * 0.5f, 52f);
        }

        public GroupControl ActiveControl { get; set; }

        public event Func<Group, PlayerIndex, bool> OnCancel;

        internal List<GroupControl> GroupControls
        {
            get { return groupControls; }
        }

        internal Vector2 ControlSize
        {
            get { return configuration.ControlSize; }
        }

        internal override string FocusText
        {
            get { return ActiveControl != null ? ActiveControl.FocusText : null; }
        }

        /// <summary>Takes the look and the navigation registered under this id.</summary>
        public void SetId(string id)
        {
            GroupConfiguration registered = GroupConfigurationManager.Config.Get(id);
            if (registered != null)
                configuration = registered;

            Position = configuration.Position;
            UpdateSize();
        }

        public override void Update()
        {
            if (groupControls.Count == 0)
                return;

            int index = Math.Max(0, groupControls.IndexOf(ActiveControl));
            if (InputManager.MenuUpRepeat())
                index = Move(index, -1);
            if (InputManager.MenuDownRepeat())
                index = Move(index, 1);
            ActiveControl = groupControls[index];

            Selector selector = ActiveControl as Selector;
            if (selector != null)
            {
                if (InputManager.MenuLeftRepeat())
                    selector.Step(-1);
                if (InputManager.MenuRightRepeat())
                    selector.Step(1);
            }

            PlayerIndex who;
            Button button = ActiveControl as Button;
            if (button != null && InputManager.MenuInteract(out who))
                button.Interact(who);
        }

        internal void Add(GroupControl control)
        {
            groupControls.Add(control);
            if (ActiveControl == null)
                ActiveControl = control;
            UpdateSize();
        }

        internal override bool TakeCancel(PlayerIndex who)
        {
            return OnCancel != null && OnCancel(this, who);
        }

        /// <summary>A looping group goes round from its last entry to its first.</summary>
        private int Move(int index, int direction)
        {
            int next = index + direction;
            if (configuration.Loop)
                return (next + groupControls.Count) % groupControls.Count;

            return Math.Max(0, Math.Min(groupControls.Count - 1, next));
        }

        private void UpdateSize()
        {
            Vector2 item = configuration.ControlSize;
            Size = new Vector2(item.X, groupControls.Count * (item.Y + configuration.Margin));
        }
    }
}
