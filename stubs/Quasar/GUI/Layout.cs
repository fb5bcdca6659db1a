// Stand-in for the engine's GUI layout: a screen's controls, updated each frame, with its cancel
// (B) and its dialogs. What it shows goes to standard output: its title when it shows, the focused
// item when it changes, and each dialog.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Global;
using Quasar.Input;
using Quasar.Language;

namespace Quasar.GUI
{
    public class Layout
    {
        // The answers besides the first option (DialogResult.OK, Yes and Selection1).
        private const DialogResult SecondOption = (DialogResult)1;
        private const DialogResult Cancelled = (DialogResult)2;

        private readonly string id;
        private readonly string title;
        private readonly string templateName;
        private readonly List<Control> controls = new List<Control>();
        private Dialog dialog;
        private long lastFrame = long.MinValue;
        private string shownFocus;

        public Layout(string id, string title, string templateName)
        {
            this.id = id;
            this.title = title;
            this.templateName = templateName;
        }

        public List<Control> Controls
        {
            get { return controls; }
        }

        public string Id
        {
            get { return id; }
        }

        public bool IsDialogShown
        {
            get { return dialog != null; }
        }

        public string Title
        {
            get { return title; }
        }

        internal string TemplateName
        {
            get { return templateName; }
        }

        /// <summary>B pressed on a layout whose controls do not take it; true if handled.</summary>
        public event Func<Layout, PlayerIndex, bool> OnCancel;

        public Button AddButton(Group group, string id, string text, Action<Button, PlayerIndex> onInteraction)
        {
            Button button = new Button(group, text);
            if (onInteraction != null)
                button.OnInteraction += onInteraction;
            group.Add(button);
            return button;
        }

        public void AddControl(Control control)
        {
            controls.Add(control);
        }

        /// <summary>A selector of values; an on/off one goes round from its last value to its first.</summary>
        public Selector AddSelector(Group group, string id, string text, bool onOff)
        {
            Selector selector = new Selector(group, text, onOff);
            group.Add(selector);
            return selector;
        }

        public void Remove(Control control)
        {
            controls.Remove(control);
        }

        public void ShowDialog(string title, string message, DialogOptions options, Action<DialogResult, PlayerIndex> callback)
        {
            ShowDialog(title, message, options, 0, callback);
        }

        /// <summary>A dialog over the layout; it takes no answer before delay milliseconds.</summary>
        public void ShowDialog(string title, string message, DialogOptions options, int delay, Action<DialogResult, PlayerIndex> callback)
        {
            dialog = new Dialog(title, message, options, Timer.DefaultTimer.TotalTime + delay, callback);
            PrintDialog();
        }

        public void ShowMessage(string title, string message)
        {
            ShowDialog(title, message, DialogOptions.OK, null);
        }

        /// <summary>
        /// Runs the dialog if one is shown, else the controls and then the cancel button. A layout
        /// not updated on the frame before counts as shown anew.
        /// </summary>
        public void Update()
        {
            long frame = BaseGame.FrameCount;
            if (lastFrame < frame - 1)
            {
                string screen = string.IsNullOrEmpty(title) ? id : title;
                if (!string.IsNullOrEmpty(screen))
                    GuiOutput.Screen(screen);
                shownFocus = null;
                if (dialog != null && dialog.PrintedFrame < frame - 1)
                    PrintDialog();
            }

            lastFrame = frame;

            if (dialog != null)
            {
                UpdateDialog();
            }
            else
            {
                foreach (Control control in controls.ToArray())
                    control.Update();

                PlayerIndex who;
                if (dialog == null && InputManager.MenuCancel(out who) && !ControlsTakeCancel(who) && OnCancel != null)
                    OnCancel(this, who);
            }

            if (dialog == null)
            {
                string focus = FocusText();
                if (focus != null && focus != shownFocus)
                    GuiOutput.Focus(focus);
                shownFocus = focus;
            }
        }

        /// <summary>Disposes the controls with the section that shows the layout.</summary>
        internal void DisposeControls()
        {
            foreach (Control control in controls.ToArray())
                control.Dispose();
        }

        private void PrintDialog()
        {
            GuiOutput.Dialog(dialog.Title, dialog.Message, string.Join("/", dialog.Options));
            dialog.PrintedFrame = BaseGame.FrameCount;
        }

        private bool ControlsTakeCancel(PlayerIndex who)
        {
            foreach (Control control in controls.ToArray())
            {
                InteractiveControl interactive = control as InteractiveControl;
                if (interactive != null && interactive.TakeCancel(who))
                    return true;
            }

            return false;
        }

        private string FocusText()
        {
            foreach (Control control in controls)
            {
                string text = control.FocusText;
                if (text != null)
                    return text;
            }

            return null;
        }

        /// <summary>Left/right or up/down move between the options, A picks one, B cancels.</summary>
        private void UpdateDialog()
        {
            if (Timer.DefaultTimer.TotalTime < dialog.ReadyTime)
                return;

            int focus = dialog.Focus;
            if (InputManager.MenuLeftRepeat() || InputManager.MenuUpRepeat())
                focus = Math.Max(0, focus - 1);
            if (InputManager.MenuRightRepeat() || InputManager.MenuDownRepeat())
                focus = Math.Min(dialog.Options.Count - 1, focus + 1);
            if (focus != dialog.Focus)
            {
                dialog.Focus = focus;
                GuiOutput.Focus(dialog.Options[focus]);
            }

            PlayerIndex who;
            if (InputManager.MenuInteract(out who))
                Answer(dialog.Results[dialog.Focus], who);
            else if (InputManager.MenuCancel(out who))
                Answer(Cancelled, who);
        }

        private void Answer(DialogResult result, PlayerIndex who)
        {
            Action<DialogResult, PlayerIndex> callback = dialog.Callback;
            dialog = null;
            if (callback != null)
                callback(result, who);
        }

        private class Dialog
        {
            public readonly string Title;
            public readonly string Message;
            public readonly long ReadyTime;
            public readonly Action<DialogResult, PlayerIndex> Callback;
            public readonly List<string> Options = new List<string>();
            public readonly List<DialogResult> Results = new List<DialogResult>();
            public int Focus;
            public long PrintedFrame;

            public Dialog(string title, string message, DialogOptions options, long readyTime, Action<DialogResult, PlayerIndex> callback)
            {
                Title = title;
                Message = message;
                ReadyTime = readyTime;
                Callback = callback;

                if ((options & DialogOptions.OK) != 0)
                    AddOption("OK", DialogResult.OK);
                if ((options & DialogOptions.Yes) != 0)
                    AddOption("YES", DialogResult.Yes);
                if ((options & DialogOptions.No) != 0)
                    AddOption("NO", SecondOption);
                if ((options & ~(DialogOptions.OK | DialogOptions.Yes | DialogOptions.No)) != 0)
                    AddOption("CANCEL", Cancelled);
            }

            private void AddOption(string key, DialogResult result)
            {
                Options.Add(LanguageExtender.Translate(key));
                Results.Add(result);
            }
        }
    }
}
