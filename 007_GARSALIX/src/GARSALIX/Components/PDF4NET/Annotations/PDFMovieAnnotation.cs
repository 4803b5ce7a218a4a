/*
 * Wraps a /Screen annotation that embeds a movie file and plays it through a rendition action
 * stored under /A. The action holds a chain of rendition, media clip, file specification and
 * embedded file. Each movie property reads or writes one link of that chain and falls back to a
 * default when no action was loaded. A poster form under /MK /I drives the standard appearance:
 * RebuildStandardAppearance draws it over the annotation size, or only refreshes the matrix of a
 * loaded custom appearance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using App.Utilities;
using Cloning;
using Code16KSymbols;
using Grouping;
using Layout;

namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Wrapper class for movie annotations.
	/// </summary>
	public class PDFMovieAnnotation : PDFAnnotation
	{
		#region Private Members

		private RenditionAction rendition;
		private PDFFormXObject posterForm;

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFMovieAnnotation"/> class.
		/// </summary>
		public PDFMovieAnnotation()
		{
			this.RawAnnotation.SetName("/Subtype", "/Screen");
			this.annotationType = PDFAnnotationType.Movie;

			// Builds the whole chain down to an empty embedded file, so the movie properties can
			// reach every level without null checks. The annotation keeps the action, and /A holds
			// its dictionary wrapped in an object.
			this.rendition = new RenditionAction();
			this.rendition.Annotation = this;
			this.rendition.Rendition = new MediaRendition();
			this.rendition.Rendition.MediaClip = new MediaClip();
			this.rendition.Rendition.MediaClip.FileSpecification = new FileSpecification();
			this.rendition.Rendition.MediaClip.FileSpecification.EmbeddedFile = new CosObjectWrapper();
			this.RawAnnotation["/A"] = new PDFCosObject(rendition.Dictionary);
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFMovieAnnotation"/> class.
        /// </summary>
        /// <param name="movieFile">The movie file.</param>
        /// <param name="movieType">Type of the movie.</param>
        /// <param name="poster">The poster.</param>
        public PDFMovieAnnotation(string movieFile, PDFMovieType movieType, PDFFormXObject poster)
            : this()
        {
            // MovieFile reads the file at once and throws if it cannot be opened; Poster then
            // rebuilds the appearance from the given form.
            this.MovieFile = movieFile;
            this.MovieType = movieType;
            this.Poster = poster;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFMovieAnnotation"/> class.
        /// </summary>
        /// <param name="rawAnnotation">The raw annotation.</param>
        internal PDFMovieAnnotation(PDFCosObject rawAnnotation)
            : base(rawAnnotation)
        {
            // Only a dictionary under /A creates the rendition. Otherwise rendition stays null,
            // and the movie properties return their defaults and ignore writes.
            PDFDictionary actionDictionary = rawAnnotation.Dictionary.GetDictionary("/A", null);
            if (actionDictionary != null)
            {
                rendition = new RenditionAction(actionDictionary);
                rendition.Annotation = this;
            }

            PDFDictionary mkDictionary = rawAnnotation.Dictionary.GetDictionary("/MK", null);
            if (mkDictionary != null)
            {
                PDFCosObject posterObject = mkDictionary.GetCosObject("/I", null);
                if (posterObject != null)
                    posterForm = new PDFFormXObject(posterObject);
            }

            // A loaded appearance is kept as custom, so RebuildStandardAppearance only updates its
            // matrix until a poster is set.
            if (this.appearance != null)
                this.isStandardAppearance = false;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the movie file title.
        /// </summary>
        public string Title
        {
            get
            {
                return this.RawAnnotation.GetText("/T", "");
            }

            set
            {
                // Null removes /T rather than storing an empty string.
                if (value != null)
                    this.RawAnnotation.SetText("/T", value);
                else
                    this.RawAnnotation.RemoveItem("/T");
            }
        }

        /// <summary>
        /// Gets or sets the movie's file name.
        /// </summary>
        public string MovieFile
        {
            get
            {
                string movieFile = "";
                // Returns the stored file name only, since the setter strips the directory.
                if (rendition != null)
                    movieFile = rendition.Rendition.MediaClip.FileSpecification.FileName;

                return movieFile;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("MovieFile", "MovieFile cannot be null or empty.");

                // read the movie file
                FileStream fileStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The array is sized to the file length and filled from the stream. The bytes are
                // then stored through MovieData, which rejects null.
                byte[] movieData = new byte[fileStream.Length];
                fileStream.Read(movieData, 0, movieData.Length);
                fileStream.Close();

                this.MovieData = movieData;

                if (rendition != null)
                {
                    // Only the file name is kept, so clips/intro.mp4 gives intro.mp4. The same
                    // name is written to the file specification, the rendition and the media clip.
                    string flashName = Path.GetFileName(value);
                    rendition.Rendition.MediaClip.FileSpecification.FileName = flashName;
                    rendition.Rendition.Name = flashName;
                    rendition.Rendition.MediaClip.Name = flashName;
                }
            }
        }

        /// <summary>
        /// Gets or sets the movie file data.
        /// </summary>
        public byte[] MovieData
        {
            get
            {
                byte[] movieData = null;
                if (rendition != null)
                    movieData = rendition.Rendition.MediaClip.FileSpecification.EmbeddedFile.FileData;

                return movieData;
            }

            set
            {
                // Null is rejected even without a rendition; an empty array is accepted.
                if (value == null)
                    throw new ArgumentNullException("MovieData", "Movie data cannot be null.");

                if (rendition != null)
                    rendition.Rendition.MediaClip.FileSpecification.EmbeddedFile.FileData = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the movie.
        /// </summary>
        /// <value>The type of the movie.</value>
        public PDFMovieType MovieType
        {
            get
            {
                // Video_Mpeg is returned both when there is no rendition and when the stored MIME
                // type matches no listed value.
                PDFMovieType movieType = PDFMovieType.Video_Mpeg;
                if (rendition != null)
                {
                    string mimeType = rendition.Rendition.MediaClip.FileSpecification.EmbeddedFile.MimeType;
                    movieType = this.parseMovieType(mimeType);
                }
                return movieType;
            }

            set
            {
                if (rendition != null)
                {
                    // The unescaped MIME string goes to both the media clip and the embedded file,
                    // so the getter can parse it back.
                    string mimeType = this.movieTypeToString(value, false);
                    rendition.Rendition.MediaClip.MediaType = mimeType;
                    rendition.Rendition.MediaClip.FileSpecification.EmbeddedFile.MimeType = mimeType;
                }
            }
        }

        /// <summary>
        /// Gets or sets the poster.
        /// </summary>
        /// <value>The poster.</value>
        public PDFFormXObject Poster
        {
            get { return posterForm; }
            set
            {
                // Compares references; only a real change touches /MK and the appearance.
                if (posterForm != value)
                {
                    posterForm = value;

                    if (posterForm != null)
                    {
                        PDFDictionary mkDictionary = this.RawAnnotation.GetDictionary("/MK", null);
                        if (mkDictionary == null)
                        {
                            mkDictionary = new PDFDictionary();
                            this.RawAnnotation.SetDictionary("/MK", mkDictionary);
                        }
                        // /MK /I points at the poster's graphics container object, the same entry
                        // the loading constructor reads back.
                        mkDictionary.SetCosObject("/I", this.posterForm.GraphicsContainerObject);
                    }
                    else
                    {
                        PDFDictionary mkDictionary = this.RawAnnotation.GetDictionary("/MK", null);
                        if (mkDictionary != null)
                        {
                            mkDictionary.RemoveItem("/I");

                            // /MK is removed once it has no other entries.
                            if (mkDictionary.Count == 0)
                                this.RawAnnotation.RemoveItem("/MK");
                        }
                    }

                    // Any poster change drops a custom appearance: the standard one is rebuilt
                    // from the new poster, or cleared when the poster is null.
                    this.isStandardAppearance = true;
                    this.RebuildStandardAppearance();
                }
            }
        }

        public bool ShowPlayerControls
        {
            get
            {
                bool show = false;
                if (rendition != null)
                    show = rendition.Rendition.ShowPlayerControls;

                return show;
            }

            set
            {
                if (rendition != null)
                    rendition.Rendition.ShowPlayerControls = value;
            }
        }

        public double Duration
        {
            get
            {
                // -1 is returned when no rendition was loaded.
                double duration = -1;
                if (rendition != null)
                    duration = rendition.Rendition.Duration;

                return duration;
            }

            set
            {
                if (rendition != null)
                    rendition.Rendition.Duration = value;
            }
        }
		
		#endregion

		#region Private Methods
		private string movieTypeToString(PDFMovieType movieType, bool escape)
		{
			// Turns an enum name into a MIME type. Example: Video_X_Ms_Wmv becomes video_x_ms_wmv,
			// then video/x_ms_wmv, then video/x-ms-wmv. video_ must be replaced first so the slash
			// lands after video. With escape, the slash becomes #2F, giving video#2Fx-ms-wmv.
			StringBuilder builder = new StringBuilder(movieType.ToString().ToLower());
			builder.Replace("video_", "video/");
			builder.Replace("_", "-");
			if (escape)
			{
				builder.Replace("/", "#2F");
			}
			return builder.ToString();
		}

		private PDFMovieType parseMovieType(string movieType)
		{
			PDFMovieType[] enumValues = 
            new PDFMovieType[] { 
                default(PDFMovieType), 
                PDFMovieType.Video_Flc, 
                PDFMovieType.Video_Mp4, 
                PDFMovieType.Video_Mpeg, 
                PDFMovieType.Video_Mpg, 
                PDFMovieType.Video_MsVideo, 
                PDFMovieType.Video_QuickTime, 
                PDFMovieType.Video_X_Dv, 
                PDFMovieType.Video_X_Ivf, 
                PDFMovieType.Video_X_Mpeg, 
                PDFMovieType.Video_X_Mpg, 
                PDFMovieType.Video_X_Mpg, 
                PDFMovieType.Video_X_Ms_Asf, 
                PDFMovieType.Video_X_Ms_Asx, 
                PDFMovieType.Video_X_Ms_Wm, 
                PDFMovieType.Video_X_Ms_Wmp, 
                PDFMovieType.Video_X_Ms_Wmv, 
                PDFMovieType.Video_X_Ms_Wmx, 
                PDFMovieType.Video_X_Ms_Wvx, 
                PDFMovieType.Video_X_MsVideo
            };

			// Matches the string against each listed value's MIME form and returns the first hit;
			// a null or unknown string falls through to Video_Mpeg.
			foreach (PDFMovieType enumValue in enumValues)
			{
				if (movieType == this.movieTypeToString(enumValue, false))
					return enumValue;
			}

			return PDFMovieType.Video_Mpeg;
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Create a standard apperance from display attributes.
		/// </summary>
		internal override void RebuildStandardAppearance()
		{
			if (this.isStandardAppearance)
			{
				if (posterForm != null)
				{
					PDFAnnotationAppearance newAppearanceStream = new PDFAnnotationAppearance();
					// The appearance takes the size of PDFRectangle, else DisplayRectangle; with
					// neither, its size is not set here.
					if (this.PDFRectangle != null)
					{
						newAppearanceStream.Width = this.PDFRectangle.Width;
						newAppearanceStream.Height = this.PDFRectangle.Height;
					}
					else
						if (this.DisplayRectangle != null)
						{
							newAppearanceStream.Width = this.DisplayRectangle.Width;
							newAppearanceStream.Height = this.DisplayRectangle.Height;
						}

					// The poster is scaled to fill the appearance from the origin, with mirroring
					// off.
					newAppearanceStream.Canvas.DrawFormXObject(this.posterForm, 0, 0, newAppearanceStream.Width, newAppearanceStream.Height, 0, PDFContentMirroring.NoMirroring);
					this.Appearance = newAppearanceStream;
				}
				else
					this.Appearance = null;
			}
			else
			{
				// A custom appearance is not redrawn; only its /Matrix is replaced. This branch
				// expects an appearance to exist, as in the loading constructor, which clears the
				// flag only when one exists.
				PDFArray matrixArray = this.GetAppearanceMatrix();
				this.appearance.GraphicsContainerObject.Dictionary["/Matrix"] = matrixArray;
			}
		}

		internal override void UpdateAppearanceSize(double width, double height)
		{
			// The width and height arguments are not used; the rebuild takes the size from the
			// annotation rectangles.
			this.RebuildStandardAppearance();
		}

		#endregion
	}
}
