/*
 * Reads and edits a link annotation's dictionary: its border, action, author and highlight mode.
 * On load, a legacy /Border array becomes a /BS border and an inline /Dest becomes an /A go-to
 * action, so later code deals with /BS and /A. ResolveDestination can later turn a /Dest array
 * that is still present into an action. The Border and Action setters keep their fields and the
 * raw dictionary in step, and a border change rebuilds the standard appearance.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
  /// <summary>
  /// Wrapper class for link annotations.
  /// </summary>
  public class PDFLinkAnnotation : PDFAnnotation
  {
    private PDFAnnotationBorder border;
    private GARSALIX.Components.PDF4NET.Actions.PDFAction action;

    /// <summary>
    /// Initializes a new instance of the <see cref="PDFLinkAnnotation"/> class.
    /// </summary>
    public PDFLinkAnnotation()
    {
      this.RawAnnotation.SetName("/Subtype", "/Link");
      // Highlight mode starts as invert; see HighlightMode for how enum values map to names.
      this.RawAnnotation.SetName("/H", "/I");
      this.Color = null;

      this.annotationType = PDFAnnotationType.Link;
    }

    internal PDFLinkAnnotation(PDFCosObject rawAnnotation)
      : base(rawAnnotation)
    {
      // A /BS dictionary wins; /Border is consulted only when /BS is absent.
      PDFDictionary bsDictionary = this.RawAnnotation.GetDictionary("/BS", null);
      if (bsDictionary != null)
        border = new PDFAnnotationBorder(bsDictionary);
      else
      {
        PDFArray borderArray = this.RawAnnotation.GetArray("/Border", null);
        if (borderArray != null)
        {
          double borderWidth = 0D;
          // Item 2 of /Border is the width and item 3 an optional dash array. Example: [0 0 2]
          // gives width 2, while [0 0 2 [0 3]] has a dash starting at 0, so the width drops to 0.
          if (borderArray.Length >= 3)
          {
            PDFNumber widthNumber = borderArray.GetItem(2) as PDFNumber;
            if (widthNumber != null)
              borderWidth = widthNumber.Value;

            if (borderArray.Length >= 4)
            {
              PDFArray dashArray = borderArray[3] as PDFArray;
              if (dashArray != null)
              {
                double[] dashValues = dashArray.ToDoubleArray();
                if (dashValues.Length > 0 && dashValues[0] == 0)
                  borderWidth = 0D;
              }
            }
          }
          // Only a positive width is converted: /Border is removed and a /BS border with that
          // width is set through Border, which also rebuilds the appearance. A zero width leaves
          // /Border in place and Border null.
          if (borderWidth > 0)
          {
            this.RawAnnotation.RemoveItem("/Border");
            PDFAnnotationBorder newBorder = new PDFAnnotationBorder();
            newBorder.Width = borderWidth;
            this.Border = newBorder;
          }
        }
      }

      // An explicit /A action takes priority; /Dest is examined only when /A is absent.
      PDFDictionary actionDictionary = this.RawAnnotation.GetDictionary("/A", null);
      if (actionDictionary != null)
        action = GARSALIX.Components.PDF4NET.Actions.PDFAction.FromDictionary(actionDictionary);

      else if (this.RawAnnotation.GetItem("/Dest") != null)	//a goto action
      {
        // An array destination becomes a go-to action stored under /A in place of /Dest. Both
        // Modified flags are then cleared, so this conversion alone does not count as an edit.
        PDFArray departureDestinationArray = this.RawAnnotation.GetArray("/Dest", null);
        if (departureDestinationArray != null)
        {
          PDFPageDestination pageDestination = new PDFPageDestination(departureDestinationArray);
          this.action = new GARSALIX.Components.PDF4NET.Actions.PDFGoToAction();
          ((GARSALIX.Components.PDF4NET.Actions.PDFGoToAction)this.action).Destination = pageDestination;
          this.RawAnnotation.RemoveItem("/Dest");
          this.RawAnnotation.SetDictionary("/A", this.action.Dictionary);

          this.action.Dictionary.Modified = false;
          this.RawAnnotation.Modified = false;
        }
        else
        {
          // A string is a named destination: it goes into a new /GoTo dictionary as /D and
          // replaces /Dest. Here the Modified flags stay as they are.
          PDFString namedDestinationString = this.RawAnnotation.GetItem("/Dest") as PDFString;
          if (namedDestinationString != null)
          {
            PDFDictionary goToDictionary = new PDFDictionary();
            goToDictionary["/S"] = new PDFName("/GoTo");
            goToDictionary["/D"] = namedDestinationString;
            this.action = new GARSALIX.Components.PDF4NET.Actions.PDFGoToAction(goToDictionary);

            this.RawAnnotation.RemoveItem("/Dest");
            this.RawAnnotation.SetDictionary("/A", this.action.Dictionary);
          }
          else
          {
            // A dictionary /Dest is turned into an action directly and stays under /Dest.
            PDFDictionary namedDestinationDictionary = this.RawAnnotation.GetDictionary("/Dest", null);
            if (namedDestinationDictionary != null)
              this.action = GARSALIX.Components.PDF4NET.Actions.PDFAction.FromDictionary(namedDestinationDictionary);
          }
        }
      }

      this.annotationType = PDFAnnotationType.Link;
    }

    internal override void LoadAppearance()
    {
      base.LoadAppearance();
    }

    /// <summary>
    /// Acts only when /Dest is still an array. After construction that happens when /A was also
    /// present, and setting Action then overwrites /A.
    /// </summary>
    internal void ResolveDestination(PDFCosObject documentCatalog)
    {
      PDFArray destinationArray = this.RawAnnotation.GetArray("/Dest", null);
      if (destinationArray != null)
      {
        GARSALIX.Components.PDF4NET.Actions.PDFAction destinationAction = null;
        // A number as the first item selects a remote go-to destination; anything else is a local
        // page destination.
        if (destinationArray.GetItem(0) is PDFNumber)
        {
          PDFRemotePageDestination remoteDestination = new PDFRemotePageDestination(destinationArray);
          destinationAction = new GARSALIX.Components.PDF4NET.Actions.PDFRemoteGoToAction();
          ((GARSALIX.Components.PDF4NET.Actions.PDFRemoteGoToAction)destinationAction).Destination = remoteDestination;
        }
        else
        {
          PDFPageDestination pageDestination = new PDFPageDestination(destinationArray);
          destinationAction = new GARSALIX.Components.PDF4NET.Actions.PDFGoToAction();
          ((GARSALIX.Components.PDF4NET.Actions.PDFGoToAction)destinationAction).Destination = pageDestination;
        }

        Action = destinationAction;
      }
    }

    /// <summary>
    /// Gets or sets the appearance of this annotation.
    /// </summary>
    public override PDFAnnotationAppearance Appearance
    {
      get
      {
        return base.Appearance;
      }

      set { base.Appearance = value; }
    }

    /// <summary>
    /// Gets or sets the border representation for this annotation.
    /// </summary>
    public PDFAnnotationBorder Border
    {
      get
      {
        return border;
      }

      set
      {
        // Compares references, so assigning the same border object again does not rebuild the
        // appearance; null removes /BS.
        if (value != border)
        {
          border = value;

          if (border != null)
            this.RawAnnotation.SetDictionary("/BS", border.RawBorder);
          else
            this.RawAnnotation.RemoveItem("/BS");

          this.RebuildStandardAppearance();
        }
      }
    }

    /// <summary>
    /// Gets or sets the action to be performed when the link annotation is activated.
    /// </summary>
    public GARSALIX.Components.PDF4NET.Actions.PDFAction Action
    {
      get
      {
        return action;
      }

      set
      {
        // Null removes /A; any other action replaces /A with its dictionary.
        if (action != value)
        {
          action = value;

          if (action != null)
            this.RawAnnotation.SetDictionary("/A", action.Dictionary);
          else
            this.RawAnnotation.RemoveItem("/A");
        }
      }
    }

    /// <summary>
    /// Gets or sets the name of the annotation author.
    /// </summary>
    public string Author
    {
      get
      {
        return this.RawAnnotation.GetText("/T", "");
      }

      set
      {
        // A missing /T reads as empty, so setting an empty author on a link without /T writes
        // nothing.
        if (value != this.Author)
          this.RawAnnotation.SetText("/T", value);
      }
    }

    /// <summary>
    /// Gets or sets the annotation's highlighting mode.
    /// </summary>
    public PDFLinkHighlightMode HighlightMode
    {
      get
      {
        PDFLinkHighlightMode hlMode = PDFLinkHighlightMode.None;

        // /H is read as a name such as /I; a missing or unknown value maps to None.
        string value = this.RawAnnotation.GetText("/H", "");
        switch (value)
        {
          case "/I":	//invert mode
            hlMode = PDFLinkHighlightMode.Invert;
            break;

          case "/O":	//outline mode
            hlMode = PDFLinkHighlightMode.Outline;
            break;

          case "/P":	//push mode
            hlMode = PDFLinkHighlightMode.Push;
            break;
        }

        return hlMode;
      }

      set
      {
        // Writes the first letter of the enum name: Invert gives /I, Outline /O, Push /P and None
        // /N.
        this.RawAnnotation.SetName("/H", "/" + value.ToString().Substring(0, 1));
      }
    }
  }
}
