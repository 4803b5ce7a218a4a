/*
 * Wraps a checkbox or radio-style widget annotation: it reads and writes the annotation's /AS
 * state, its /AP appearance streams and its /MK caption character, and draws standard glyph
 * appearances for it. The internal constructor works out the widget's export value from the first
 * non-/Off key of the normal appearance dictionary; when that key is a number indexing the
 * parent's /Opt array, the widget stays bound to that index. Checked, ExportValue and the
 * appearance setters all name the "on" state through that export value or index, so it has to be
 * settled before they run. RebuildStandardAppearance redraws every appearance that is set, and
 * CheckWidget paints the glyph chosen by CheckSymbolStyle.
 */
using System;
using System.Text;
using System.Globalization ; 
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using App.Digest;
using ByteGrids;
namespace GARSALIX.Components.PDF4NET.Forms
{
    /// <summary>
    /// Class that represents check field widget object as defined in PDF 1.6 specifications document.
    /// </summary>
	public class PDFCheckWidget : PDFFieldWidget
	{
		#region Protected and Private Members

		/// <summary>
		/// Stays -1 unless the constructor binds the widget to a numeric /Opt index; while it is
		/// set, the state name is "/" plus the index instead of the encoded export value.
		/// </summary>
		private int associatedWidgetIndex = -1; 
        /// <summary>
        /// The parent field's /Opt array, set by the constructor only when the widget is bound to
        /// an index; ExportValue writes into it in that case.
        /// </summary>
        private PDFArray onValuesArray = null;
		/// <summary>
		/// Used as the on-state value when the constructor finds no non-/Off key in /AP /N.
		/// </summary>
		protected string exportValue = "Yes" ;
		/// <summary>
		/// The unchecked normal stream; the checked normal stream is held in the inherited
		/// appearance field.
		/// </summary>
		private PDFAnnotationAppearance uncheckedAppearance = null;
		private PDFAnnotationAppearance checkedRolloverAppearance = null;
		private PDFAnnotationAppearance uncheckedRolloverAppearance = null;
		private PDFAnnotationAppearance checkedDownAppearance = null;
		private PDFAnnotationAppearance uncheckedDownAppearance = null;
		#endregion // Protected and Private Members

		#region Constructors/Destructor
		/// <summary>
		/// PDFCheckWidget constructor.
		/// </summary>
		public PDFCheckWidget()
		{
		}

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="rawWidget">Raw <see cref="PDFCheckWidget"/> represented by a <see cref="PDFCosObject"/> object.</param>
        internal PDFCheckWidget(PDFCosObject rawWidget) : base(rawWidget)
		{
			// Determine the export value of this widget.
			PDFDictionary apDictionary = RawAnnotation.GetDictionary("/AP", null); 
            if (apDictionary != null)
			{
				PDFDictionary nDictionary = apDictionary.GetDictionary("/N", null);
                if (nDictionary != null)
				{
					string[] keys = nDictionary.Keys;
					foreach (string key in keys)
					{
						// Only the first key other than /Off is used, because every path below
						// ends in break; /Off is the unchecked state and never an export value.
						if (key == "/Off")
							continue;
						
						// The leading slash is removed before decoding, so for a key "/Yes" the
						// export value becomes "Yes".
						exportValue = StreamFilters.StreamDecoder.DecodeName(key.Substring(1));
                        PDFDictionary parentDictionary = RawAnnotation.GetDictionary("/Parent", null);
                        if (parentDictionary == null)
                            break;
                        // Every later step needs the parent's /Opt; if the parent or the array is
                        // missing, the decoded key stays as the export value and the widget stays
                        // unbound.
                        onValuesArray = parentDictionary.GetArray("/Opt", null); 
                        if(onValuesArray == null)
                            break;
						int index = -1;
                        // Example: with key "/1" and a parent /Opt of ["A","B"], 1 parses and 1 <
                        // 2, so the export value becomes "B" and the index is 1. A key such as
                        // "/Yes" fails to parse and keeps "Yes".
                        if (!int.TryParse(exportValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) || index >= onValuesArray.Length)
                            break;
                        exportValue = onValuesArray.GetString(index);
                        associatedWidgetIndex = index;
                        break;
					}
				}
			}
		}
		#endregion // Constructors/Destructor
	
		#region Properties

        /// <summary>
        /// Represents the state of the check appearance.
        /// This property is used internal since this state name should
        /// match an existing name of the AP Dictionary.
        /// </summary>
        internal string CheckedAppearanceName
        {
            get
            {
                string result = "";
                // Unbound widgets use the encoded export value, for example "/Yes"; bound widgets
                // use the index, for example "/1", so renaming a bound widget's export value
                // leaves its state name unchanged.
                if (associatedWidgetIndex == -1)
                    result = "/" + StreamFilters.StreamDecoder.EncodeName(ExportValue); 
                else
                    result = "/" + associatedWidgetIndex;
                return result;
            }
        }

        /// <summary>
        /// Gets or sets check widget appearance state.
        /// </summary>
		internal string AppearanceState
		{
			get
			{
                // A missing /AS reads as "/Off", so a widget with no state entry counts as
                // unchecked.
                return RawAnnotation.GetText("/AS", "/Off");
			}
		
			set
			{
				// Writing the value the widget already has changes nothing.
				if (value != AppearanceState)
				{
					// /V is rewritten only when this annotation's own dictionary already holds a
					// non-empty /V; a field kept in a separate parent dictionary is handled by
					// Checked.
					RawAnnotation.SetName("/AS", value);
					// Modify field value if an appearance state was selected
					if(RawAnnotation.GetText("/V", "") != "")
						RawAnnotation.SetName("/V", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the glyph used for the check box check state.
		/// </summary>
		public PDFCheckSymbolStyle CheckSymbolStyle
		{
			get
			{
				// Stays Custom when /MK or /CA is missing, or when /CA holds a character this
				// switch does not list.
				PDFCheckSymbolStyle glyphStyle = PDFCheckSymbolStyle.Custom;

				PDFDictionary mkDictionary = RawAnnotation.GetDictionary("/MK", null);
				if (mkDictionary != null)
				{
					string captionChar = mkDictionary.GetText("/CA", "");
					// These characters must match the setter's mapping one for one, or a style
					// written there would read back as Custom.
					switch (captionChar)
					{
						case "4":
							glyphStyle = PDFCheckSymbolStyle.Check;
							break;
						case "l":
							glyphStyle = PDFCheckSymbolStyle.Circle;
							break;
						case "8":
							glyphStyle = PDFCheckSymbolStyle.Cross;
							break;
						case "6":
							glyphStyle = PDFCheckSymbolStyle.Cross2;
							break;
						case "7":
							glyphStyle = PDFCheckSymbolStyle.Cross3;
							break;
						case "u":
							glyphStyle = PDFCheckSymbolStyle.Diamond;
							break;
						case "n":
							glyphStyle = PDFCheckSymbolStyle.Square;
							break;
						case "H":
							glyphStyle = PDFCheckSymbolStyle.Star;
							break;
					}
				}
				return glyphStyle;
			}
		
			set
			{
				// Custom means no glyph is stored: the branch below removes /CA and removes /MK
				// too if nothing else is left in it.
				if (value != PDFCheckSymbolStyle.Custom)
				{
					PDFDictionary mkDictionary = RawAnnotation.GetDictionary("/MK", null);

					if(mkDictionary == null)
					{
						mkDictionary = new PDFDictionary();
						RawAnnotation.SetDictionary("/MK", mkDictionary);
					}

					// Defaults to the Check character, although every other non-Custom value is
					// matched by a case.
					string newCaptionChar = "4";
					switch(value)
					{
						case PDFCheckSymbolStyle.Check:
							newCaptionChar = "4";
							break;
						case PDFCheckSymbolStyle.Circle:
							newCaptionChar = "l";
							break;
						case PDFCheckSymbolStyle.Cross:
							newCaptionChar = "8";
							break;
						case PDFCheckSymbolStyle.Cross2:
							newCaptionChar = "6";
							break;
						case PDFCheckSymbolStyle.Cross3:
							newCaptionChar = "7";
							break;
						case PDFCheckSymbolStyle.Diamond:
							newCaptionChar = "u";
							break;
						case PDFCheckSymbolStyle.Square:
							newCaptionChar = "n";
							break;
						case PDFCheckSymbolStyle.Star:
							newCaptionChar = "H";
							break;
					}
					mkDictionary.SetText("/CA", newCaptionChar);
				}
				else
				{
					PDFDictionary mkDictionary = RawAnnotation.GetDictionary("/MK", null);
					
					if(mkDictionary != null)
					{
						mkDictionary.RemoveItem("/CA");
						if(mkDictionary.Count == 0)
							RawAnnotation.RemoveItem("/MK");
					}
				}
				// Runs for either branch, so the drawn glyph always follows the new style.
				RebuildStandardAppearance();
			}
		}

		/// <summary>
		/// Gets or sets the export value for this form field.
		/// </summary>
		public string ExportValue
		{
			get
			{
				return exportValue;
			}
		
			set
			{
				// A null or empty value is rejected before anything is changed.
				if (value == null || value.Length == 0)
					throw new ArgumentException("ExportValue cannot be null or an empty string for a check widget.");

                // A null or empty value has already thrown. For an unbound widget the /AP /N entry
                // is moved to the new state name, so a checked stream keyed "/Yes" becomes "/No"
                // after setting "No". The field is assigned before /AP is checked, so the value
                // changes even when there is no appearance dictionary.
                if (associatedWidgetIndex == -1)
                {
                    // Update the AP dictionary also.
                    string oldAppStateName = "/" + StreamFilters.StreamDecoder.EncodeName(exportValue);
                    exportValue = value;
                    PDFDictionary apDictionary = RawAnnotation.GetDictionary("/AP", null);
                    if (apDictionary == null)
                        return;
                    PDFDictionary nDictionary = apDictionary.GetDictionary("/N", null);
                    if (nDictionary == null)
                        return;
                    // The stream stored under the old name is carried over to the new name, so the
                    // checked appearance survives the rename.
                    PDFObject cosObj = nDictionary.GetItem(oldAppStateName);
                    nDictionary.RemoveItem(oldAppStateName);
                    nDictionary.SetItem("/" + StreamFilters.StreamDecoder.EncodeName(exportValue), cosObj);
                }
                else
                {
                    // A bound widget keeps its "/index" state name, so only the parent's /Opt
                    // entry is replaced and /AP is left alone.
                    exportValue = value ; 
                    onValuesArray[associatedWidgetIndex] = new PDFString(value);
                }
		    }
		}
		
		/// <summary>
		/// Gets or sets a boolean value indicating whether this field is checked.
		/// </summary>
		public bool Checked
		{
			get
			{
                // Checked means /AS equals the on-state name that CheckedAppearanceName would
                // build, for example "/Yes" or "/1"; any other state, /Off included, counts as
                // unchecked.
                if (associatedWidgetIndex == -1)
				    return AppearanceState == "/" + StreamFilters.StreamDecoder.EncodeName(ExportValue);
                else 
                    return AppearanceState == "/" + associatedWidgetIndex;  
            }
		
			set
			{
				// When the widget dictionary has no /T it is only a kid of the field, so the
				// field's /V is looked up on its /Parent instead.
				PDFCosObject fieldValue = Field.FieldObject; 
				// The field object is contained within this widget object.
				if(fieldValue.Dictionary.GetText("/T", "") == "")
					fieldValue = fieldValue.Dictionary.GetCosObject("/Parent", null);

				if (value)
				{
					// /V is reset to /Off first, so it remains /Off if no widget matches.
					fieldValue.Dictionary.SetName("/V", "/Off");
					for (int i = 0; i < Field.Widgets.Count; i++)
					{
						PDFCheckWidget widget = Field.Widgets[i] as PDFCheckWidget;
						// All widgets sharing this export value are switched on together and every
						// other widget of the field is turned off. With widgets "A", "B" and "A",
						// checking an "A" widget turns on both "A" widgets and sets /V to their
						// state name.
						if(widget.ExportValue == ExportValue)
						{
							widget.AppearanceState = widget.CheckedAppearanceName;
							fieldValue.Dictionary.SetName("/V", widget.AppearanceState);
						}
						else
							widget.AppearanceState = "/Off";
					}
				}
				else
				{
					for (int i = 0; i < Field.Widgets.Count; i++)
					{
						PDFCheckWidget widget = Field.Widgets[i] as PDFCheckWidget;
						if(widget.ExportValue == ExportValue)
						{
							// Unchecking changes only widgets with this export value, and it
							// clears /V only when /V pointed at this widget's state, so another
							// selection in the field is kept.
							if(fieldValue.Dictionary.GetText("/V", "") == widget.AppearanceState)
								fieldValue.Dictionary.SetName("/V", "/Off");
							widget.AppearanceState = "/Off";
						}
					}
				}
			}
		}

		#region Checked Appearance Representation
	
		/// <summary>
		/// Gets or sets the On annotation appearance of this PDFCheckWidget.
		/// This is exactly the same as the <see cref="CheckedNormalAppearance" />.
		/// </summary>
		public override PDFAnnotationAppearance Appearance
		{
			get 
			{
				return appearance;
			}
			set 
			{
				// Setting Appearance goes through CheckedNormalAppearance so the /AP /N entry is
				// updated too; getting it returns the same stream.
				CheckedNormalAppearance = value;
			}
		}
		
		/// <summary>
		/// Gets or sets an appearance stream to be used in the normal appearance 
		/// of the widget when the associated field is checked.
		/// </summary>
		public PDFAnnotationAppearance CheckedNormalAppearance
		{
			get 
			{
				return appearance;
			}
			set 
			{
				// Assigning the same instance again does not rewrite the /AP dictionary; this
				// check is repeated in each appearance setter below.
				if(appearance != value)
				{
					appearance = value;
					// Checked streams are stored under CheckedAppearanceName, unchecked ones under
					// /Off, in the /N, /R or /D subdictionary the setter names.
					SetNormalAppearance("/N", CheckedAppearanceName, appearance);
				}
			}
		}

		/// <summary>
		/// Gets or sets an appearance stream to be used in the normal appearance 
		/// of the widget when the associated field is not checked.
		/// </summary>
		public PDFAnnotationAppearance UncheckedNormalAppearance
		{
			get
			{
				return uncheckedAppearance;
			}
			set
			{
				if(uncheckedAppearance != value)
				{
					uncheckedAppearance = value;
					SetNormalAppearance("/N", "/Off", uncheckedAppearance);
				}
			}
		}

		/// <summary>
		/// Gets or sets an appearance stream to be used in the rollover appearance 
		/// of the widget when the associated field is checked.
		/// </summary>
		public PDFAnnotationAppearance CheckedRolloverAppearance
		{
			get 
			{
				return checkedRolloverAppearance;
			}
			set 
			{
				if(checkedRolloverAppearance != value)
				{
					checkedRolloverAppearance = value;
					SetNormalAppearance("/R", CheckedAppearanceName, checkedRolloverAppearance);
				}
			}
		}

		/// <summary>
		/// Gets or sets an appearance stream to be used in the rollover appearance 
		/// of the widget when the associated field is not checked.
		/// </summary>
		public PDFAnnotationAppearance UncheckedRolloverAppearance
		{
			get
			{
				return uncheckedRolloverAppearance;
			}
			set
			{
				if(uncheckedRolloverAppearance != value)
				{
					uncheckedRolloverAppearance = value;
					SetNormalAppearance("/R", "/Off", uncheckedRolloverAppearance);
				}
			}
		}

		/// <summary>
		/// Gets or sets an appearance stream to be used in the down appearance 
		/// of the widget when the associated field is checked.
		/// </summary>
		public PDFAnnotationAppearance CheckedDownAppearance
		{
			get 
			{
				return checkedDownAppearance;
			}
			set 
			{
				if(checkedDownAppearance != value)
				{
					checkedDownAppearance = value;
					SetNormalAppearance("/D", CheckedAppearanceName, checkedDownAppearance);
				}
			}
		}

		/// <summary>
		/// Gets or sets an appearance stream to be used in the down appearance 
		/// of the widget when the associated field is not checked.
		/// </summary>
		public PDFAnnotationAppearance UncheckedDownAppearance
		{
			get
			{
				return uncheckedDownAppearance;
			}
			set
			{
				if(uncheckedDownAppearance != value)
				{
					uncheckedDownAppearance = value;
					SetNormalAppearance("/D", "/Off", uncheckedDownAppearance);
				}
			}
		}

		/// <summary>
		/// A non-null appearance is written into /AP under appearanceKey and the given state; a
		/// null appearance removes that entry and drops the subdictionary once it is empty.
		/// </summary>
		private void SetNormalAppearance(string appearanceKey, string appearanceState, PDFAnnotationAppearance annotationAppearance)
		{
			// Just make sure you got an appearance key in the AP dictionary.
			appearanceState = appearanceState.Substring(1);
			// The state name is split from its slash, encoded and reassembled, so the key written
			// to /AP follows the same name encoding as the rest of the class.
			appearanceState = StreamFilters.StreamDecoder.EncodeName(appearanceState);
			appearanceState = "/" + appearanceState;

			if(annotationAppearance != null)
			{
				// Add/Update the AP  dictionary entry.
				PDFDictionary apDictionary = RawAnnotation.GetDictionary("/AP", null);
				if(apDictionary == null)
				{
					apDictionary = new PDFDictionary();
					RawAnnotation.SetDictionary("/AP", apDictionary);
				}

				// Add/Update the given appearance type dictionary entry.
				PDFDictionary appearanceTypeDictionary = apDictionary.GetDictionary(appearanceKey, null);
				if(appearanceTypeDictionary == null)
				{
					appearanceTypeDictionary = new PDFDictionary();
					apDictionary.SetDictionary(appearanceKey, appearanceTypeDictionary);
				}
				
				// Add/Update the entry for the given appearance state.
				appearanceTypeDictionary.SetCosObject(appearanceState, annotationAppearance.GraphicsContainerObject);
			}
			else
			{
				// Just remove the given entry appearance.
				PDFDictionary apDictionary = RawAnnotation.GetDictionary("/AP", null);
				// With nothing to remove from, the removal path is a no-op.
				if(apDictionary != null)
				{
					PDFDictionary appearanceTypeDictionary = apDictionary.GetDictionary(appearanceKey, null);
					if(appearanceTypeDictionary != null)
					{
						appearanceTypeDictionary.RemoveItem(appearanceState);
						// An empty /N, /R or /D subdictionary is not kept.
						if(appearanceTypeDictionary.Count == 0)
							apDictionary.RemoveItem(appearanceKey);
					}
				}
			}
		}

		#endregion
		#endregion // Properties

		#region Other Methods

		internal override void LoadAppearance()
		{
			// Rebuilds the six cached appearance objects from an existing /AP dictionary; each
			// subdictionary is optional.
			PDFDictionary apDictionary = RawAnnotation.GetDictionary("/AP", null);

			if (apDictionary != null)
			{
				// Search in the normal appearance state.
				PDFDictionary nDictionary = apDictionary.GetDictionary("/N", null);
				if (nDictionary != null)
				{
					string[] keys = nDictionary.Keys;

					// Any key other than /Off is treated as the checked state; if a subdictionary
					// holds several, the last one in key order is the one kept.
					foreach (string key in keys)
					{
						if (key == "/Off")
						{
							PDFCosObject stream = nDictionary.GetCosObject(key, null);
							if (stream != null)
							{
								uncheckedAppearance = new PDFAnnotationAppearance(stream);
								// Resetting Modified means that merely loading the stream does not
								// flag it as changed.
								uncheckedAppearance.GraphicsContainerObject.Modified = false;
							}
						}
						else
						{
							PDFCosObject stream = nDictionary.GetCosObject(key, null);
							if (stream != null)
							{
								appearance = new PDFAnnotationAppearance(stream);
								appearance.GraphicsContainerObject.Modified = false;
							}
						}
					}
				}

				// Search in the rollover appearance state.
				PDFDictionary rollOverDictionary = apDictionary.GetDictionary("/R", null);
				if (rollOverDictionary != null)
				{
					// The /R and /D loops repeat the /N logic for the rollover and down
					// appearances.
					string[] keys = rollOverDictionary.Keys;

					foreach (string key in keys)
					{
						if (key == "/Off")
						{
							PDFCosObject stream = rollOverDictionary.GetCosObject(key, null);
							if (stream != null)
							{
								uncheckedRolloverAppearance = new PDFAnnotationAppearance(stream);
								uncheckedRolloverAppearance.GraphicsContainerObject.Modified = false;
							}
						}
						else
						{
							PDFCosObject stream = rollOverDictionary.GetCosObject(key, null);
							if (stream != null)
							{
								checkedRolloverAppearance = new PDFAnnotationAppearance(stream);
								checkedRolloverAppearance.GraphicsContainerObject.Modified = false;
							}
						}
					}
				}

				// Search in the down appearance state.
				PDFDictionary downDictionary = apDictionary.GetDictionary("/D", null);
				if (downDictionary != null)
				{
					string[] keys = downDictionary.Keys;

					foreach (string key in keys)
					{
						if (key == "/Off")
						{
							PDFCosObject stream = downDictionary.GetCosObject(key, null);
							if (stream != null)
							{
								uncheckedDownAppearance = new PDFAnnotationAppearance(stream);
								uncheckedDownAppearance.GraphicsContainerObject.Modified = false;
							}
						}
						else
						{
							PDFCosObject stream = downDictionary.GetCosObject(key, null);
							if (stream != null)
							{
								checkedDownAppearance = new PDFAnnotationAppearance(stream);
								checkedDownAppearance.GraphicsContainerObject.Modified = false;
							}
						}
					}
				}

			}
		}

		/// <summary>
		/// The checked normal appearance is created if missing, because it is the only one always
		/// drawn; the other five are redrawn only when present.
		/// </summary>
		internal override void RebuildStandardAppearance()
		{
			// Update the key N
			if (appearance == null)
				Appearance = new PDFAnnotationAppearance();

			// The true flag draws the glyph; unchecked streams are drawn without it.
			SetAppearance(appearance, "/N", true);

			// Update the key N in case of the case it is unchecked.
			if (uncheckedAppearance != null)
				SetAppearance(uncheckedAppearance, "/N", false);
			
			// Update the key R
			if (checkedRolloverAppearance != null)
				SetAppearance(checkedRolloverAppearance, "/R", true);

			// Update the key R in case of the case the widget is unchecked.
			if (uncheckedRolloverAppearance != null)
				SetAppearance(uncheckedRolloverAppearance, "/R", false);

			// Update the key D
			if (checkedDownAppearance != null)
				SetAppearance(checkedDownAppearance, "/D", true);

			// Update the key D in case of the case the widget is unchecked.
			if (uncheckedDownAppearance != null)
				SetAppearance(uncheckedDownAppearance, "/D", false);
			
		}

		/// <summary>
		/// Redraws one appearance stream from scratch: it is sized to the widget, given the
		/// appearance matrix, filled with background and border, and for checked states gets the
		/// glyph.
		/// </summary>
		private void SetAppearance(PDFAnnotationAppearance annAppearance, string appearanceType, bool isChecked)
		{
			// With an empty annotation rectangle nothing is drawn and the stream keeps its
			// previous content.
			if (this.PDFRectangle.IsEmpty)
				return;
			
			// A zero or negative width or height leaves that dimension of the appearance at its
			// earlier value.
			PDFRectangle rectangle = this.LogicalRectangle;

			if(rectangle.Width > 0)
				annAppearance.Width = rectangle.Width;
			if(rectangle.Height > 0)
				annAppearance.Height = rectangle.Height;


			// The content is cleared first; otherwise each rebuild would append new drawing to the
			// old.
			annAppearance.Canvas.ResetContentStream();

			// The Matrix for scaling the appearance conent.
			PDFArray matrix = GetAppearanceMatrix();
			annAppearance.GraphicsContainerObject.Dictionary.SetArray("/Matrix", matrix);
			DrawBackground(annAppearance);
			// Only the /D (down) appearance gets a pressed border. The rectangle returned is the
			// area inside the border where the glyph is placed.
			PDFRectangle boundingRectangle = DrawBorder(annAppearance, appearanceType == "/D");
			if (isChecked)
				CheckWidget(annAppearance, boundingRectangle);
            // The encoded stream replaces the raw one, and /Filter is then set to /FlateDecode;
            // both lines have to stay together so the stream data and its declared filter agree.
            annAppearance.Canvas.RawStream.Stream = CharacterMap.EncodeStream(annAppearance.Canvas.RawStream.Stream);
			annAppearance.Canvas.RawStream.Dictionary.SetName("/Filter", "/FlateDecode");
		}

		private void CheckWidget(PDFAnnotationAppearance appearance, PDFRectangle boundingRectangle)
		{
			// Write the glyph according to the specified check style.
			StringBuilder sb = new StringBuilder();
			
			// The glyph area is shrunk by 2 units on each side. Example: a box from (0,0) to
			// (20,20) becomes (2,2) to (18,18), which is 16 by 16.
			boundingRectangle.LLX = boundingRectangle.LLX + 2;
			boundingRectangle.LLY = boundingRectangle.LLY + 2;
			boundingRectangle.URX = boundingRectangle.URX - 2;
			boundingRectangle.URY = boundingRectangle.URY - 2;

			PDFDeviceColor col = TextColor;
			// With no text colour nothing is painted, so a checked state then shows only
			// background and border.
			if (col != null)
			{
				ColorSpaceInfo.SetNonStrokingColorSpace(appearance.Canvas.RawStream.InternalStream, col);
				ColorSpaceInfo.SetNonStrokingColor(appearance.Canvas.RawStream.InternalStream, col);
				ColorSpaceInfo.SetStrokingColorSpace(appearance.Canvas.RawStream.InternalStream, col);
				ColorSpaceInfo.SetStrokingColor(appearance.Canvas.RawStream.InternalStream, col);
				// Each glyph is drawn as vector path operators in the text colour, not through a
				// font.
				switch (CheckSymbolStyle)
				{
					case PDFCheckSymbolStyle.Check:
						// The first transform moves the origin to the top-left corner; the second
						// scales by the rectangle size over fixed divisors so the fixed path fits
						// the box.
						ColorSpaceInfo.ConcatenateTransform(appearance.Canvas.RawStream.InternalStream, 1, 0, 0, 1, boundingRectangle.LLX, boundingRectangle.URY);
						ColorSpaceInfo.ConcatenateTransform(appearance.Canvas.RawStream.InternalStream, boundingRectangle.Width/11.83, 0, 0, boundingRectangle.Height/11.426, 0, 0);
						ColorSpaceInfo.ConcatenateTransform(appearance.Canvas.RawStream.InternalStream, 1, 0, 0, 1, -1.3007813, 1.4000387);
						// The last transform flips the y axis, so the fixed path coordinates run
						// downward from that corner.
						ColorSpaceInfo.ConcatenateTransform(appearance.Canvas.RawStream.InternalStream, 1, 0, 0, -1, 0, 0);
						sb.Append("12.867188 1.4000387 m 13.130859 1.85707 l 11.414063 3.0699606 9.8232422 4.6051168 8.3583984 6.4625387 c 6.8935547 8.3199606 5.8359375 10.139297 5.1855469 11.920547 c 4.7988281 12.175429 l 4.4648438 12.392226 4.1777344 12.609023 3.9375 12.82582 c 3.8964844 12.614882 3.7822266 12.275039 3.5947266 11.806289 c 3.3925781 11.305312 l 2.953125 10.221328 2.5825195 9.4640036 2.2807617 9.0333395 c 1.9790039 8.6026754 1.6523438 8.3697653 1.3007813 8.334609 c 1.7753906 7.9010153 2.1884766 7.6842184 2.5400391 7.6842184 c 3.0263672 7.6842184 3.5595703 8.3375387 4.1396484 9.6441793 c 4.4560547 10.347304 l 5.4931641 8.4898825 6.7456055 6.778945 8.2133789 5.2144918 c 9.6811523 3.6500387 11.232422 2.3785543 12.867188 1.4000387 c f ");
						global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, sb.ToString());
						break;
					case PDFCheckSymbolStyle.Circle:
						ColorSpaceInfo.WriteEllipse(appearance.Canvas.RawStream.InternalStream, boundingRectangle.LLX, 
							boundingRectangle.LLY, 
							boundingRectangle.Width, 
							boundingRectangle.Height, 0);
						ColorSpaceInfo.Fill(appearance.Canvas.RawStream.InternalStream);
						break;
					case PDFCheckSymbolStyle.Cross:
					// The three cross styles share a single drawing: two 1-unit diagonals from
					// corner to corner, stroked.
					case PDFCheckSymbolStyle.Cross2:
					case PDFCheckSymbolStyle.Cross3:
						ColorSpaceInfo.SetLineWidth(appearance.Canvas.RawStream.InternalStream, 1);
						ColorSpaceInfo.WriteLine(appearance.Canvas.RawStream.InternalStream, boundingRectangle.LLX, boundingRectangle.LLY, boundingRectangle.URX, boundingRectangle.URY);
						ColorSpaceInfo.WriteLine(appearance.Canvas.RawStream.InternalStream, boundingRectangle.LLX, boundingRectangle.URY, boundingRectangle.URX, boundingRectangle.LLY);
						ColorSpaceInfo.Stroke(appearance.Canvas.RawStream.InternalStream);
						break;
					case PDFCheckSymbolStyle.Diamond:
						// The diamond connects the midpoints of the left, top, right and bottom
						// edges and is then filled.
						ColorSpaceInfo.MoveTo(appearance.Canvas.RawStream.InternalStream, boundingRectangle.LLX, 
							boundingRectangle.LLY + boundingRectangle.Height / 2);
						ColorSpaceInfo.LineTo(appearance.Canvas.RawStream.InternalStream, boundingRectangle.LLX + boundingRectangle.Width / 2, 
							boundingRectangle.URY);
						ColorSpaceInfo.LineTo(appearance.Canvas.RawStream.InternalStream, boundingRectangle.URX, 
							boundingRectangle.LLY + boundingRectangle.Height / 2);
						ColorSpaceInfo.LineTo(appearance.Canvas.RawStream.InternalStream, boundingRectangle.LLX + boundingRectangle.Width / 2, 
							boundingRectangle.LLY);
						ColorSpaceInfo.Fill(appearance.Canvas.RawStream.InternalStream);
						break;
					case PDFCheckSymbolStyle.Square:
						// The square fills the whole inset rectangle.
						ColorSpaceInfo.WriteRectangle(appearance.Canvas.RawStream.InternalStream, boundingRectangle.LLX, boundingRectangle.LLY, boundingRectangle.Width, boundingRectangle.Height, 0);
						ColorSpaceInfo.Fill(appearance.Canvas.RawStream.InternalStream);
						break;				
					case PDFCheckSymbolStyle.Star:
						ColorSpaceInfo.ConcatenateTransform(appearance.Canvas.RawStream.InternalStream, 1, 0, 0, 1, boundingRectangle.LLX, boundingRectangle.URY);
						ColorSpaceInfo.ConcatenateTransform(appearance.Canvas.RawStream.InternalStream, boundingRectangle.Width/11.9, 0, 0, boundingRectangle.Height/11.324, 0, 0);
						ColorSpaceInfo.ConcatenateTransform(appearance.Canvas.RawStream.InternalStream, 1, 0, 0, 1, -1.7688802, 3.052578);
						ColorSpaceInfo.ConcatenateTransform(appearance.Canvas.RawStream.InternalStream, 1, 0, 0, -1, 0, 0);
						sb.Append("7.71875 3.052578 m 9.1236982 7.3774481 l 13.66862 7.3774481 l 9.9954424 10.051928 l 11.400391 14.376797 l 7.71875 11.702318 l 4.0371094 14.376797 l 5.4420571 10.051928 l 1.7688802 7.3774481 l 6.3138022 7.3774481 l f");
						global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, sb.ToString());
						break;
					// Custom draws nothing, because no glyph is defined for it.
					case PDFCheckSymbolStyle.Custom:
					default:
						break;
				}
			}
		}
        /// <summary>
        /// When no font object is supplied, the base operators are prefixed with a ZapfDingbats
        /// selection at size 0; in PDF default appearance strings a size of 0 means the size is set
        /// automatically.
        /// </summary>
        internal override string BuildFontAndColorOperators(PDFFontBase font, string fontResourceID, PDFDeviceColor textColor)
        {
            string result = base.BuildFontAndColorOperators(font, fontResourceID, textColor);
            if (font == null)
                result = "/ZapfDingbats 0 Tf " + result;
            return result;
        }
		#endregion // Other Methods
	}
}
