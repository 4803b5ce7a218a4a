using System.ComponentModel;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace OptionalContentModel
{
    /// <summary>
    /// Represents the optional content group.
    /// </summary>
    internal class OptionalContentGroup : INotifyPropertyChanged
    {
        #region Private Members

        PdfStreamObject groupObject;
        OcgIntent intent;
        bool locked;
        bool visible;

        #endregion

        #region Constructors

        internal OptionalContentGroup()
        {
            this.groupObject = new PdfStreamObject();

            // constructor for dynamically created ocg
            this.groupObject.GetDictionary()["/Type"] = new PdfName("/OCG");
            // A newly created group starts with View intent; a group read from a file starts with
            // All.
            this.intent = OcgIntent.View;
            this.locked = false;
        }

        internal OptionalContentGroup(PdfStreamObject ocgIndirectObject)
        {
            this.groupObject = ocgIndirectObject;
            this.intent = OcgIntent.All;
        }

        #endregion

        #region Internal Methods

        internal PdfStreamObject GetGroupDictionary()
        {
            return this.groupObject;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the intent of the optional content group.
        /// </summary>
        /// <returns>The intent of the optional content group.</returns>
        public OcgIntent GetIntent()
        {
            return this.intent;
        }

        /// <summary>
        /// Sets the intent of the optional content group.
        /// </summary>
        /// <param name="value">Specifies the intent of the optional content group.</param>
        public void SetIntent(OcgIntent value)
        {
            this.intent = value;
        }

        internal void SetLocked(bool value)
        {
            this.locked = value;
        }

        /// <summary>
        /// Sets the visibility status.
        /// </summary>
        public void SetVisible(bool value)
        {
            // Setting the same value again does nothing and raises no notification.
            if (this.visible != value)
            {
                this.visible = value;
                // Visible groups get a /Visible true entry, and hidden ones get the entry set to
                // null in the dictionary.
                if (this.visible)
                    this.groupObject.GetDictionary()["/Visible"] = new PdfBoolean(true);
                else this.groupObject.GetDictionary()["/Visible"] = null;

                this.NotifyPropertyChanged("Visible");
            }
        }

        /// <summary>
        /// Gets the default view state.
        /// </summary>
        public OcgViewState GetViewState()
        {
            // Without /Usage /View /ViewState, or with any value other than /ON or /OFF, the
            // result is Unchanged.
            OcgViewState retval = OcgViewState.Unchanged;
            PdfDictionary usageDict = this.groupObject.GetDictionary().GetSubDictionary("/Usage", null);

            if (usageDict != null)
            {
                PdfDictionary viewDict = usageDict.GetSubDictionary("/View", null);
                if (viewDict != null)
                {
                    string viewState = viewDict.GetObjectText("/ViewState", "");
                    if (viewState == "/ON")
                        retval = OcgViewState.On;
                    else if (viewState == "/OFF")
                        retval = OcgViewState.Off;
                }
            }

            return retval;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private methods

        internal void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
