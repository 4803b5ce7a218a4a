using System;
using System.Text;
using System.Windows.Forms;
using Fonts;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Forms;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AnnotationPopups
{
	/// <summary>
	/// Base class for FormAcroField controls
	/// </summary>
	internal class FormFieldControl : Control
	{
		private PdfFont _formFont;
		private bool _isHighlighted;

		private PDFFieldWidget _fieldWidget;
		private double _scale;
		private int _startAngle;
		private int _endAngle;
		private double _fontSize;
		private Matrix _rotationMatrix;
		private SizeF _dimensions;
		private double _borderWidth;
		private Color _borderColor;
		private double _spacing;
		private PDFPageView _pageView;

		internal PdfFont FormFont
		{
			get => _formFont;
			set => _formFont = value;
		}

		public bool IsHighlighted
		{
			get => _isHighlighted;
			set => _isHighlighted = value;
		}

		/// <summary>
		/// A read-only field takes no input: the control is disabled.
		/// </summary>
		public void SetReadOnly(bool value)
		{
			Enabled = !value;
		}

		/// <summary>
		/// The value of the edited field as text; null when there is no field.
		/// </summary>
		public string GetValue()
		{
			return _fieldWidget != null && _fieldWidget.Field != null && _fieldWidget.Field.Value != null ? _fieldWidget.Field.Value.ToString() : null;
		}

		/// <summary>
		/// Gets or sets FormField
		/// </summary>
		public PDFFieldWidget FieldWidget
		{
			get => _fieldWidget;
			set
			{
				_fieldWidget = value;
				OnFieldWidgetChanged();
			}
		}

		public double Scale
		{
			get => _scale;
			set => _scale = value;
		}

		public int StartAngle
		{
			get => _startAngle;
			set => _startAngle = value;
		}

		public int EndAngle
		{
			set => _endAngle = value;
		}

		/// <summary>
		/// Gets sweeping angle
		/// </summary>
		public int SweepAngle
		{
			get
			{
				// A negative difference wraps around, e.g. start 300 and end 30 give a sweep of
				// 90.
				if (_endAngle - _startAngle < 0)
					return 360 + (_endAngle - _startAngle);
				return _endAngle - _startAngle;
			}
		}

		/// <summary>
		/// Gets or sets font size
		/// </summary>
		public double FontSize
		{
			get => _fontSize;
			set => _fontSize = value;
		}

		public Matrix RotationMatrix
		{
			set => _rotationMatrix = value;
		}

		/// <summary>
		/// Gets or sets field size
		/// </summary>
		public SizeF Dimensions
		{
			get => _dimensions;
			set => _dimensions = value;
		}

		/// <summary>
		/// Gets or sets border width
		/// </summary>
		public double BorderWidth
		{
			get => _borderWidth;
			set => _borderWidth = value;
		}

		/// <summary>
		/// Gets or sets border color
		/// </summary>
		public Color BorderColor
		{
			get => _borderColor;
			set => _borderColor = value;
		}

		public double Spacing
		{
			get => _spacing;
			set => _spacing = value;
		}

		/// <summary>
		/// Gets or sets page view
		/// </summary>
		internal PDFPageView PageView
		{
			get => _pageView;
			set => _pageView = value;
		}

		/// <summary>
		/// Creates new instance of AcroFieldControl
		/// </summary>
		public FormFieldControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			_scale = 1;
			_fontSize = 10;
			_rotationMatrix = new Matrix();
		}

		#region "Override methods"

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Tab)
			{
				OnTabPressed(e.Shift);
				// Tab is marked as an input key so the control handles it instead of focus moving
				// to the next control.
				e.IsInputKey = true;
				return;
			}
			base.OnPreviewKeyDown(e);
		}

		#endregion

		#region "Methods"

		protected virtual void OnTabPressed(bool shift)
		{
		}

		protected virtual void OnFieldWidgetChanged()
		{
		}

		protected PdfFont ResolveFont(PdfStreamObject field)
		{
			PdfFont result = null;

			// get default appearance string
			PdfStreamObject tmp = field;
			string da = "";
			// Walks up the /Parent chain until a non-empty /DA is found or there are no more
			// parents.
			while (da == "")
			{
				da = tmp.GetDictionary().GetObjectText("/DA", "");
				tmp = tmp.GetDictionary().GetStreamObject("/Parent", null);
				if (tmp == null)
				{
					break;
				}
			}

			// parse default appearance string
			double daFontSize = 0;
			string daFontName = "";
			if (da != "")
			{
				string[] parameters = da.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// Searches from the end so the last "Tf" operator wins; its two operands are the
				// font name and the size.
				for (int i = parameters.Length - 1; i >= 0; i--)
					if (parameters[i] == "Tf")
					{
						if (i >= 2)
							daFontName = parameters[i - 2];
						if (i < 1)
						{
							break;
						}
						// The invariant culture keeps "." as the decimal separator whatever the
						// system locale; a failed parse leaves the size at 0.
						double.TryParse(parameters[i - 1], System.Globalization.NumberStyles.Float,
								System.Globalization.CultureInfo.InvariantCulture, out daFontSize);
						break;
					}
			}

			// find default font by font name
			PdfStreamObject fontObject = null;
			tmp = field;
			// Looks up the named font in /DR resources, starting at the field and then moving to
			// each parent.
			while (daFontName.Length > 0)
			{
				PdfDictionary defaultResDict = tmp.GetDictionary().GetSubDictionary("/DR", null);
				if (defaultResDict != null)
				{
					PdfDictionary fontsDict = defaultResDict.GetSubDictionary("/Font", null);
					if (fontsDict != null)
						fontObject = fontsDict.GetStreamObject(daFontName, null);
				}
				if (fontObject != null)
				{
					break;
				}
				tmp = tmp.GetDictionary().GetStreamObject("/Parent", null);
				if (tmp == null)
				{
					break;
				}
			}
			// if default font is not found then just create common font dictionary
			if (fontObject == null)
			{
				// Falls back to Helvetica with WinAnsi encoding when no /DA name or matching
				// resource is found.
				fontObject = new PdfStreamObject();
				fontObject.GetDictionary().SetName("/Type", "/Font");
				fontObject.GetDictionary().SetName("/Subtype", "/Type1");
				fontObject.GetDictionary().SetName("/BaseFont", "/Helvetica");
				fontObject.GetDictionary().SetName("/Encoding", "/WinAnsiEncoding");
			}

			// create font
			long fontId = fontObject.GetObjectId();
			string key = fontId.ToString();
			// An id of 0 means the object is not in the document, so the cache is skipped and the
			// font is loaded directly.
			if (key != "0")
				result = _fieldWidget.Page.Document.GetObjectCache()[key] as PdfFont;
			if (result == null)
				result = PdfFont.Load(fontObject.GetDictionary(), true);

			return result;
		}
		#endregion

	}
}
