/*
 * Stand-in for Visual WebGUI (Gizmox.WebGUI.*), the web GUI framework that hosts this library.
 * It holds only the members this project calls, with no rendering: controls keep their
 * properties and children, a form's ShowDialog hands the form to the host through
 * Form.DialogShown, and the host delivers a page's posted values to an AspPageBox through
 * DeliverEvent, as the framework does when the embedded page posts back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>The values posted by a client-side event, read by name.</summary>
    public interface IEvent
    {
        string this[string name] { get; }
    }
}

namespace Gizmox.WebGUI.Common.Resources
{
    public class AssemblyResourceHandle
    {
    }
}

namespace Gizmox.WebGUI.Forms
{
    public enum DockStyle { None, Top, Bottom, Left, Right, Fill }
    public enum BorderStyle { None, FixedSingle }
    public enum FormBorderStyle { None, FixedSingle }

    public class Cursor
    {
    }

    public static class Cursors
    {
        public static readonly Cursor Hand = new Cursor();
    }

    public struct Padding
    {
        public Padding(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public class BorderColor
    {
        public BorderColor(Color color) { Color = color; }
        public Color Color { get; }
    }

    public class BorderWidth
    {
        public BorderWidth(int width) { Width = width; }
        public int Width { get; }
    }

    /// <summary>Children of a control; a user control gets its Load when it is added.</summary>
    public class ControlCollection : Collection<Control>
    {
        protected override void InsertItem(int index, Control item)
        {
            base.InsertItem(index, item);
            (item as UserControl)?.OnLoad();
        }
    }

    public class Control : IDisposable
    {
        public ControlCollection Controls { get; } = new ControlCollection();
        public string Name { get; set; }
        public string Text { get; set; }
        public DockStyle Dock { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public int TabIndex { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public Cursor Cursor { get; set; }
        public Padding Padding { get; set; }
        public bool IsDisposed { get; private set; }

        public event EventHandler Click;

        /// <summary>What the framework does when the user clicks the control.</summary>
        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        public void SuspendLayout() { }
        public void ResumeLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void BringToFront() { }

        public void Dispose()
        {
            Dispose(true);
            IsDisposed = true;
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public class Label : Control
    {
        public ContentAlignment TextAlign { get; set; }
    }

    public class UserControl : Control
    {
        public event EventHandler Load;

        internal void OnLoad()
        {
            Load?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Form : Control
    {
        /// <summary>Raised by ShowDialog, so that the host sees the modal form and acts on it.</summary>
        public static event Action<Form> DialogShown;

        public BorderColor BorderColor { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public BorderWidth BorderWidth { get; set; }
        public string CustomTemplate { get; set; }
        public FormBorderStyle FormBorderStyle { get; set; }
        public bool Visible { get; private set; }

        public void ShowDialog()
        {
            Visible = true;
            DialogShown?.Invoke(this);
        }

        public void Close()
        {
            Visible = false;
        }
    }

    public class MenuItem
    {
        public int Index { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ContextMenu
    {
        public List<MenuItem> MenuItems { get; } = new List<MenuItem>();
    }
}

namespace Gizmox.WebGUI.Forms.Hosts
{
    using Gizmox.WebGUI.Common.Interfaces;

    /// <summary>Hosts an ASPX page of the web application, by its path.</summary>
    public class AspPageBox : Control
    {
        public string Path { get; set; }

        /// <summary>How many times the page was asked to reload.</summary>
        public int Updates { get; private set; }

        public void Update()
        {
            Updates++;
        }

        /// <summary>What the framework does when the page posts an event back.</summary>
        public void DeliverEvent(IEvent objEvent)
        {
            FireEvent(objEvent);
        }

        protected virtual void FireEvent(IEvent objEvent) { }
    }

    /// <summary>The values of one posted event.</summary>
    public class PostedEvent : Dictionary<string, string>, IEvent
    {
        string IEvent.this[string name] => TryGetValue(name, out var value) ? value : null;
    }
}
