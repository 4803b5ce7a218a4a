/*
 * Wraps one control in a ToolStripDropDown so it pops up as a panel of exactly the control's size
 * and shape. The constructor hosts the control with all padding removed, fixes its size and copies
 * its Region. OnSizeChanged keeps the control matched to later size changes, and OnOpening
 * refreshes the region before each show. The drop-down and its content are tied for disposal:
 * disposing the content disposes the drop-down, and disposing the drop-down disposes the content.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnnotationPopups;

internal class ControlDropDown : ToolStripDropDown
{
    private Control content;
    private IContainer components;
    private bool focusOnOpen = true;

    public Control GetContent()
    {
        return content;
    }

    /// <summary>
    /// Throws ArgumentNullException for null content. Zero padding and margins on both the
    /// drop-down and the host make the drop-down's Size equal the content's Size. Equal minimum and
    /// maximum sizes stop the host from stretching or shrinking the content.
    /// </summary>
    public ControlDropDown(Control content)
    {
        if (content == null)
        {
            throw new ArgumentNullException("content");
        }
        this.content = content;
        InitializeComponent();
        AutoSize = false;
        ToolStripControlHost host = new ToolStripControlHost(content);
        Padding = (base.Margin = (host.Padding = (host.Margin = new Padding(0))));
        content.MinimumSize = content.Size;
        content.MaximumSize = content.Size;
        base.Size = content.Size;
        content.Location = Point.Empty;
        base.Items.Add(host);
        content.Disposed += OnContentDisposed;
        content.RegionChanged += OnContentRegionChanged;
        UpdateRegion();
    }

    /// <summary>
    /// Disposes any region the drop-down already holds before replacing it. It takes a clone of the
    /// content's region so the two objects stay separate. With no content region, the drop-down's
    /// Region stays null.
    /// </summary>
    protected void UpdateRegion()
    {
        if (Region != null)
        {
            Region.Dispose();
            Region = null;
        }
        if (content.Region != null)
        {
            Region = content.Region.Clone();
        }
    }

    /// <summary>
    /// Anchors in the control's client coordinates. For a 100 by 20 client area, Right opens at
    /// (100, 0) and BelowRight at (0, 20), while Left and AboveRight both use (0, 0). Any other
    /// direction shows nothing. Throws for a null control.
    /// </summary>
    public void ShowRelativeTo(Control control, ToolStripDropDownDirection direction)
    {
        if (control == null)
        {
            throw new ArgumentNullException("control");
        }
        if (direction == ToolStripDropDownDirection.Right)
        {
            Point rightLocation = new Point(control.ClientRectangle.Left + control.ClientRectangle.Width, control.ClientRectangle.Top);
            Show(control, rightLocation, ToolStripDropDownDirection.Right);
        }
        if (direction == ToolStripDropDownDirection.BelowRight)
        {
            Point belowLocation = new Point(control.ClientRectangle.Left, control.ClientRectangle.Top + control.ClientRectangle.Height);
            Show(control, belowLocation, ToolStripDropDownDirection.BelowRight);
        }
        if (direction == ToolStripDropDownDirection.Left)
        {
            Point leftLocation = new Point(control.ClientRectangle.Left, control.ClientRectangle.Top);
            Show(control, leftLocation, ToolStripDropDownDirection.Left);
        }
        if (direction == ToolStripDropDownDirection.AboveRight)
        {
            Point aboveLocation = new Point(control.ClientRectangle.Left, control.ClientRectangle.Top);
            Show(control, aboveLocation, ToolStripDropDownDirection.AboveRight);
        }
    }

    /// <summary>
    /// Moves the content back to the origin and matches it to the drop-down's new size, so the
    /// content keeps filling the drop-down.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
        content.MinimumSize = base.Size;
        content.MaximumSize = base.Size;
        content.Size = base.Size;
        content.Location = Point.Empty;
        base.OnSizeChanged(e);
    }

    /// <summary>
    /// Cancels opening once the content is disposed or being disposed.
    /// </summary>
    protected override void OnOpening(CancelEventArgs e)
    {
        if (content.IsDisposed || content.Disposing)
        {
            e.Cancel = true;
            return;
        }
        UpdateRegion();
        base.OnOpening(e);
    }

    protected override void OnOpened(EventArgs e)
    {
        // focusOnOpen starts true and nothing in this class changes it, so the content takes focus
        // on each open.
        if (focusOnOpen)
        {
            content.Focus();
        }
        base.OnOpened(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
            if (content != null)
            {
                content.Dispose();
                content = null;
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
    }

    private void OnContentDisposed(object? sender, EventArgs? e)
    {
        Dispose();
    }

    private void OnContentRegionChanged(object? sender, EventArgs? e)
    {
        UpdateRegion();
    }
}
