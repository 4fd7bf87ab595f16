/*
 * Keeps one stack of handlers for each of six control events (mouse down, move, up, double click,
 * key down and key up) and passes each event of the control only to the handler on top of the
 * matching stack. The constructor subscribes to the control once. After that, Push and Pop only
 * change where events go and never touch the control's subscriptions. A stack does not record who
 * pushed an entry, so callers must pop what they pushed, in reverse order, to give the handlers
 * below their events back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace valneVex
{
    /// <summary>
    /// Stacks of mouse and key handlers of a view control: only the handler on top of each stack
    /// receives the control's events, so a running command pushes its handlers and pops them when
    /// it ends, and the handlers below get the events again.
    /// </summary>
    public class KeyboardMouseHandlerStack : IDisposable
    {
        private Control mControl;
        private Stack<MouseEventHandler> mMouseDown = new Stack<MouseEventHandler>();
        private Stack<MouseEventHandler> mMouseMove = new Stack<MouseEventHandler>();
        private Stack<MouseEventHandler> mMouseUp = new Stack<MouseEventHandler>();
        private Stack<MouseEventHandler> mMouseDoubleClick = new Stack<MouseEventHandler>();
        private Stack<KeyEventHandler> mKeyDown = new Stack<KeyEventHandler>();
        private Stack<KeyEventHandler> mKeyUp = new Stack<KeyEventHandler>();

        public KeyboardMouseHandlerStack(Control control)
        {
            mControl = control;
            // Each forwarding delegate reads its stack when the event fires, so a handler pushed
            // after construction receives the very next event.
            mControl.MouseDown += delegate(object sender, MouseEventArgs e) { Raise(mMouseDown, sender, e); };
            mControl.MouseMove += delegate(object sender, MouseEventArgs e) { Raise(mMouseMove, sender, e); };
            mControl.MouseUp += delegate(object sender, MouseEventArgs e) { Raise(mMouseUp, sender, e); };
            mControl.MouseDoubleClick += delegate(object sender, MouseEventArgs e) { Raise(mMouseDoubleClick, sender, e); };
            mControl.KeyDown += delegate(object sender, KeyEventArgs e) { Raise(mKeyDown, sender, e); };
            mControl.KeyUp += delegate(object sender, KeyEventArgs e) { Raise(mKeyUp, sender, e); };
        }

        private static void Raise(Stack<MouseEventHandler> stack, object sender, MouseEventArgs e)
        {
            // An empty stack or a null on top drops the event, so pushing null blocks every
            // handler below it until it is popped.
            if (stack.Count > 0 && stack.Peek() != null)
                stack.Peek()(sender, e);
        }

        private static void Raise(Stack<KeyEventHandler> stack, object sender, KeyEventArgs e)
        {
            if (stack.Count > 0 && stack.Peek() != null)
                stack.Peek()(sender, e);
        }

        /// <summary>
        /// Pushing hides the previous top handler without removing it; that handler gets events
        /// again after the matching pop.
        /// </summary>
        public void PushMouseDownHandler(MouseEventHandler handler) { mMouseDown.Push(handler); }
        public void PushMouseMoveHandler(MouseEventHandler handler) { mMouseMove.Push(handler); }
        public void PushMouseUpHandler(MouseEventHandler handler) { mMouseUp.Push(handler); }
        public void PushMouseDoubleClickHandler(MouseEventHandler handler) { mMouseDoubleClick.Push(handler); }
        public void PushKeyDownHandler(KeyEventHandler handler) { mKeyDown.Push(handler); }
        public void PushKeyUpHandler(KeyEventHandler handler) { mKeyUp.Push(handler); }

        public MouseEventHandler PopMouseDownHandler() { return Pop(mMouseDown); }
        public MouseEventHandler PopMouseMoveHandler() { return Pop(mMouseMove); }
        public MouseEventHandler PopMouseUpHandler() { return Pop(mMouseUp); }
        public MouseEventHandler PopMouseDoubleClickHandler() { return Pop(mMouseDoubleClick); }
        public KeyEventHandler PopKeyDownHandler() { return Pop(mKeyDown); }
        public KeyEventHandler PopKeyUpHandler() { return Pop(mKeyUp); }

        /// <summary>
        /// Returns the removed top handler, or null when the stack is empty, so an extra pop does
        /// not throw.
        /// </summary>
        private static T Pop<T>(Stack<T> stack) where T : class
        {
            return stack != null && stack.Count > 0 ? stack.Pop() : null;
        }

        /// <summary>
        /// Drops every handler; the control's events then reach none.
        /// </summary>
        public void Dispose()
        {
            // The control subscriptions made in the constructor remain, so handlers pushed after
            // this call receive events again.
            mMouseDown.Clear();
            mMouseMove.Clear();
            mMouseUp.Clear();
            mMouseDoubleClick.Clear();
            mKeyDown.Clear();
            mKeyUp.Clear();
        }
    }
}
