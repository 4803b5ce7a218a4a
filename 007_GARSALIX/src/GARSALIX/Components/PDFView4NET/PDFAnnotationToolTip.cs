namespace GARSALIX.Components.PDFView4NET;

using System;
using System.ComponentModel;
using System.Drawing;

using GARSALIX.Components.PDFView4NET.Annotations;

/// <summary>
/// Represents the tooltips for annotations.
/// </summary>
public class PDFAnnotationToolTip : INotifyPropertyChanged
{
    private string title;
    private string contents;
    private Color backColor;
    private Color foreColor;
    private bool ownerDraw;

    /// <summary>
    /// Initializes a new instance of the PDFAnnotationToolTip class.
    /// </summary>
    public PDFAnnotationToolTip()
    {
        // The braces mark placeholders that FormatText fills in from the annotation when the
        // tooltip is shown.
        this.title = "{Subject}";
        this.contents = "{Contents}";
        this.backColor = SystemColors.Info;
        this.foreColor = SystemColors.InfoText;
        this.ownerDraw = false;
    }

    /// <summary>
    /// The title of the tooltip.
    /// </summary>
    [Category("ToolTips"), DefaultValue("{Subject}"), Description("The title of the tooltip")]
    public string Title
    {
        // Title and Contents do not raise PropertyChanged, unlike the color and OwnerDraw
        // properties.
        get { return title; }
        set { title = value; }
    }

    /// <summary>
    /// The contents of the tooltip.
    /// </summary>
    [Category("ToolTips"), DefaultValue("{Contents}"), Description("The contents of the tooltip")]
    public string Contents
    {
        get { return this.contents; }
        set { contents = value; }
    }

    /// <summary>
    /// The tooltip's background color.
    /// </summary>
    public Color BackColor
    {
        get { return this.backColor; }
        set
        {
            // The event fires only when the value actually changes, so setting the same color
            // again sends no notification.
            if (backColor != value)
            {
                backColor = value;
                NotifyPropertyChanged("BackColor");
            }
        }
    }

    /// <summary>
    /// The text color of the tooltip.
    /// </summary>
    public Color ForeColor
    {
        get { return this.foreColor; }
        set
        {
            if (foreColor != value)
            {
                this.foreColor = value;
                NotifyPropertyChanged("ForeColor");
            }
        }
    }

    /// <summary>
    /// Check whether ownner draw.
    /// </summary>
    public bool OwnerDraw
    {
        get { return this.ownerDraw; }
        set
        {
            if (ownerDraw != value)
            {
                this.ownerDraw = value;
                NotifyPropertyChanged("OwnerDraw");
            }
        }
    }

    /// <summary>
    /// Gets the specified tooltip title.
    /// </summary>
    /// <param name="annotation">The annotation for which requiring tooltip title.</param>
    /// <returns>Tooltip title.</returns>
    internal string ExpandTitle(PDFAnnotation annotation)
    {
        return annotation.FormatText(this.title);
    }

    /// <summary>
    /// Gets the specified tooltip content.
    /// </summary>
    /// <param name="annotation">The annotation for which requiring tooltip content.</param>
    /// <returns>Tooltip content.</returns>
    internal string ExpandContents(PDFAnnotation annotation)
    {
        return annotation.FormatText(this.contents);
    }

    // Occurs when the value of a property changed.
    public event PropertyChangedEventHandler PropertyChanged;

    protected void NotifyPropertyChanged(String info)
    {
        // The handler is read twice, so a subscriber that unsubscribes on another thread between
        // the check and the call could cause a null call.
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
