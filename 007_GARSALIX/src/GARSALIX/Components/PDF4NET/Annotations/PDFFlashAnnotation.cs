/*
 * Wraps a rich-media annotation that embeds a flash file and an optional poster image. The public
 * constructor builds new content and settings objects, while the internal constructor reads them
 * back from an existing dictionary and falls back to a /Params dictionary. FlashFile reads a file
 * from disk and hands its bytes to FlashData, which creates any missing level of the asset chain
 * on demand. Poster stores a form XObject under /MK /I and sets isStandardAppearance.
 * RebuildStandardAppearance reads that flag to decide whether to redraw the poster or only refresh
 * the appearance matrix.
 */
using System;
using System.Collections.Generic;
using App.Buffers;
using App.Digest;
using CharacterSets;
using Cloning;
using Grouping;
using PdfWriting;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.Annotations.RichMedia;
using System.IO;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// The class represents the flash file annotation.
	/// </summary>
	public class PDFFlashAnnotation : PDFAnnotation
	{
		/// <summary>
		/// Stays null when a loaded dictionary has neither /RichMediaSettings nor /Params. The
		/// condition getters then return their explicit defaults, and the setters create the object
		/// on demand.
		/// </summary>
		RichMediaSettings m_richMediaSetting;
		/// <summary>
		/// Can be null after loading from a dictionary; the FlashData setter creates it when
		/// needed.
		/// </summary>
		RichMediaContent m_richMediaContent;
		
		/// <summary>
		/// Mirrors the /MK /I entry: the loading constructor reads it from there, and the Poster
		/// setter writes it back.
		/// </summary>
		PDFFormXObject m_poster;
		
		/// <summary>
		/// Initializes a new instance of the PDFFlashAnnotation class.
		/// </summary>
		public PDFFlashAnnotation()
			: base()
		{
			RawAnnotation.SetName("/Subtype", "/RichMedia");
			annotationType = PDFAnnotationType.Flash;
			
			// initialize rich media
			m_richMediaContent = new RichMediaContent();
			// Both entries are stored as soon as the object is built, so a new annotation carries
			// content and settings before any property is set.
			RawAnnotation["/RichMediaContent"] = m_richMediaContent.RichMediaContentObject;

			m_richMediaSetting = new RichMediaSettings();
            RawAnnotation["/RichMediaSettings"] = m_richMediaSetting.RichMediaSettingsObject;
		}

		/// <summary>
		/// Initializes a new instance of the PDFFlashAnnotation class.
		/// </summary>
		/// <param name="flashFile">The flash file.</param>
		/// <param name="poster">The poster file to be displayed in place of the file if not activated.</param>
		public PDFFlashAnnotation(string flashFile, PDFFormXObject poster)
			: this()
		{
			FlashFile = flashFile;
			Poster = poster;
		}

		/// <summary>
		/// Initializes a new instance of the PDFFlashAnnotation class, which is derived from specified raw dictionary.
		/// </summary>
		/// <param name="rawAnnotation">The raw dictionary describing the raw annotation.</param>
		internal PDFFlashAnnotation(PDFCosObject rawAnnotation)
			: base(rawAnnotation)
		{

			// The "as" cast yields null when the entry is missing or is not a PDFCosObject, and in
			// either case /Params is tried instead.
			PDFCosObject configuration = RawAnnotation["/RichMediaSettings"] as PDFCosObject;
			if (configuration == null)
			{
				var paramDictionary = RawAnnotation["/Params"] as PDFDictionary;
				if (paramDictionary != null)
					configuration = new PDFCosObject(paramDictionary);
			}

			if (configuration != null)
				m_richMediaSetting = new RichMediaSettings(configuration);


			// Uses the same /Params fallback as the settings, so both wrappers may be built over
			// one /Params dictionary.
			PDFCosObject dataContainer = RawAnnotation["/RichMediaContent"] as PDFCosObject;
			if (dataContainer == null)
			{
				var paramDictionary = RawAnnotation["/Params"] as PDFDictionary;
				if (paramDictionary != null)
					dataContainer = new PDFCosObject(paramDictionary);
			}

			if (dataContainer != null)
				m_richMediaContent = new RichMediaContent(dataContainer);


			PDFDictionary appearanceCharacteristics = rawAnnotation.Dictionary.GetDictionary("/MK", (PDFDictionary)null);
			if (appearanceCharacteristics != null)
			{
				PDFCosObject posterFormObject = appearanceCharacteristics.GetCosObject("/I", (PDFCosObject)null);
				if (posterFormObject != null)
					m_poster = new PDFFormXObject(posterFormObject);
			}

			// An appearance loaded with the dictionary is treated as custom, so a later rebuild
			// only rewrites its /Matrix and leaves its drawing alone.
			if (appearance != null)
				isStandardAppearance = false;
		}

		/// <summary>
		/// Gets or sets the source flash file.
		/// </summary>
		public string FlashFile
		{
			get
			{
				string flashFile = "";
				if (m_richMediaContent != null && m_richMediaContent.Assets!= null && m_richMediaContent.Assets.FileAsset != null && m_richMediaContent.Assets.FileAsset.EmbeddedFile != null)
					flashFile = m_richMediaContent.Assets.FileAsset.FileName;
				return flashFile;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					throw new ArgumentNullException("FlashFile", "FlashFile cannot be null or empty.");
				
				// The file is loaded only while no flash data exists. Once data is present,
				// assigning another path changes neither the data nor the names.
				if (FlashData == null)
				{
					Stream inputStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
					// The buffer is sized from the stream length, and a single Read call fills it.
					byte[] bytesData = new byte[inputStream.Length];
					inputStream.Read(bytesData, 0, bytesData.Length);
					inputStream.Close();
					// Setting FlashData first creates the content, asset set and file
					// specification. That is why the two name assignments below need no null
					// checks.
					FlashData = bytesData;
					m_richMediaContent.Assets.FileAsset.FileName = Path.GetFileName(value);
					m_richMediaContent.Assets.AssetName = Path.GetFileName(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets binary data of the source flash file.
		/// </summary>
		public byte[] FlashData
		{
			get
			{
				byte[] flashFile = null;
				// Returns null unless every link in the chain exists. The FlashFile setter relies
				// on this null to decide whether to load the file.
				if (m_richMediaContent != null && m_richMediaContent.Assets != null && m_richMediaContent.Assets.FileAsset != null && m_richMediaContent.Assets.FileAsset.EmbeddedFile != null)
					flashFile = m_richMediaContent.Assets.FileAsset.EmbeddedFile.FileData;
				return flashFile;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("FlashData", "FlashData data cannot be null.");

				// Each missing level is created from parent to child, so every following line can
				// dereference the level made before it.
				if (m_richMediaContent == null)
				{
					m_richMediaContent = new RichMediaContent();
					RawAnnotation["/RichMediaContent"] = m_richMediaContent.RichMediaContentObject;
				}

				if (m_richMediaContent.Assets == null)
					m_richMediaContent.Assets = new RichMediaAssetSet();
				if (m_richMediaContent.Assets.FileAsset == null)
					m_richMediaContent.Assets.FileAsset = new FileSpecification();
				if (m_richMediaContent.Assets.FileAsset.EmbeddedFile == null)
					m_richMediaContent.Assets.FileAsset.EmbeddedFile = new CosObjectWrapper();

				if (m_richMediaContent.Configuration == null)
					m_richMediaContent.Configuration = new RichMediaConfiguration();
				if (m_richMediaContent.Configuration.Instance == null)
					m_richMediaContent.Configuration.Instance = new global::Buffers.RichMediaInstance();
				m_richMediaContent.Assets.FileAsset.EmbeddedFile.FileData = value;
				// The configuration instance is pointed at the same file specification that holds
				// the embedded bytes.
				m_richMediaContent.Configuration.Instance.Asset = m_richMediaContent.Assets.FileAsset;
			}
		}

		/// <summary>
		/// Gets or sets the flash file activation condition.
		/// </summary>
		public PDFRichMediaActivationCondition ActivationCondition
		{
			get
			{
				PDFRichMediaActivationCondition result = PDFRichMediaActivationCondition.ExplicitActivation;
				if (m_richMediaSetting != null)
					result = m_richMediaSetting.ActivationCondition;
				return result;
			}
			set
			{
				// The comparison runs against the getter's default. For example, setting
				// ExplicitActivation on an annotation without settings creates and writes nothing.
				if (ActivationCondition != value)
				{
					if (m_richMediaSetting == null)
					{
						m_richMediaSetting = new RichMediaSettings();
						RawAnnotation["/RichMediaSettings"] = m_richMediaSetting.RichMediaSettingsObject;
					}
					m_richMediaSetting.ActivationCondition = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the flash file deactivation condition.
		/// </summary>
		public PDFRichMediaDeactivationCondition DeactivationCondition
		{
			get
			{
				PDFRichMediaDeactivationCondition deactivationCondition = PDFRichMediaDeactivationCondition.ExplicitDeactivation;
				if (m_richMediaSetting != null)
					deactivationCondition = m_richMediaSetting.DeactivationCondition;
				return deactivationCondition;
			}
			set
			{
				if (DeactivationCondition != value)
				{
					if (m_richMediaSetting == null)
					{
						m_richMediaSetting = new RichMediaSettings();
						RawAnnotation["/RichMediaSettings"] = m_richMediaSetting.RichMediaSettingsObject;
					}
					m_richMediaSetting.DeactivationCondition = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the flash file poster image.
		/// </summary>
		public PDFFormXObject Poster
		{
			get { return m_poster; }
			set
			{
				if (m_poster != value)
				{
					m_poster = value;
					if (m_poster != null)
					{
						// set appearance characteristics
						PDFDictionary appearanceCharacteristics = RawAnnotation.GetDictionary("/MK", (PDFDictionary)null);
						if (appearanceCharacteristics == null)
						{
							appearanceCharacteristics = new PDFDictionary();
							RawAnnotation.SetDictionary("/MK", appearanceCharacteristics);
						}
						appearanceCharacteristics.SetCosObject("/I", m_poster.GraphicsContainerObject);
						// The new appearance wraps the poster's own graphics container instead of
						// a redrawn copy.
						appearance = new PDFAnnotationAppearance(m_poster.RawGraphicsContainer as PDFCosObject);
					}
					else
					{
						PDFDictionary appearanceCharacteristics = RawAnnotation.GetDictionary("/MK", (PDFDictionary)null);
						if (appearanceCharacteristics != null)
						{
							appearanceCharacteristics.RemoveItem("/I");
							// /MK is dropped when /I was its only entry, so no empty dictionary is
							// left behind.
							if (appearanceCharacteristics.Count == 0)
								RawAnnotation.RemoveItem("/MK");
						}
						Appearance = null;
					}
					// Setting a poster marks the appearance as custom, so a later rebuild only
					// updates the matrix; removing it returns to the standard appearance.
					isStandardAppearance = m_poster == null;
				}
			}
		}

		internal override void RebuildStandardAppearance()
		{
			// For a standard appearance, a poster is drawn into a fresh appearance, and without a
			// poster the appearance is cleared.
			if (isStandardAppearance)
			{
				if (m_poster != null)
				{
					PDFAnnotationAppearance appearance = new PDFAnnotationAppearance();
					// The appearance size comes from PDFRectangle and falls back to
					// DisplayRectangle. If both are null, the new appearance keeps its default
					// size.
					if (PDFRectangle != null)
					{
						appearance.Width = PDFRectangle.Width;
						appearance.Height = PDFRectangle.Height;
					}
					else if (DisplayRectangle != null)
					{
						appearance.Width = DisplayRectangle.Width;
						appearance.Height = DisplayRectangle.Height;
					}
					// The poster is stretched to fill the whole appearance. With a 200 by 100
					// rectangle, it is drawn at the origin at 200 by 100.
					appearance.Canvas.DrawFormXObject(m_poster, 0, 0, appearance.Width, appearance.Height, 0, PDFContentMirroring.NoMirroring);
					Appearance = appearance;
				}
				else
				{
					Appearance = null;
				}
			}
			else
			{
				// A custom appearance keeps its content, and only its /Matrix is replaced with the
				// one computed from the annotation's current state.
				PDFArray matrix = GetAppearanceMatrix();
				appearance.GraphicsContainerObject.Dictionary["/Matrix"] = matrix;
			}
		}

		internal override void UpdateAppearanceSize(double width, double height)
		{
			// A resize simply re-runs the rebuild, which takes its size from PDFRectangle or
			// DisplayRectangle.
			RebuildStandardAppearance();
		}
	}
}
