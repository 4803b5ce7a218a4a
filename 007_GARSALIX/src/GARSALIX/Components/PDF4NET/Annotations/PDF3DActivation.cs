/*
 * Maps the activation and deactivation settings of a 3D annotation onto entries of the dictionary
 * held by the base class's EntityObject, so every property reads or writes that dictionary
 * directly and nothing is cached. The four enum properties convert between enum values and name
 * strings (/A, /AIS, /D, /DIS), and the two flags are plain booleans (/TB, /NP). The public
 * constructor assigns defaults through the setters, so a new instance writes all six entries at
 * once. The internal constructor wraps an existing object and writes nothing, so its getters fall
 * back to their own defaults for missing keys.
 */
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// This class represents 3D Activation entry used in PDF 3DAnnotation. Via this additional properties users can control 3D Annotations.
    /// </summary>
    public class PDF3DActivation : PDF3DEntity
    {
        #region Constructors
        /// <summary>
        /// Initialize a new instance of this class and set the default values.
        /// </summary>
        public PDF3DActivation()
        {
            // These assignments go through the setters, so a new dictionary holds /A /XA, /AIS /L,
            // /D /PI, /DIS /U, /TB true and /NP false; the getters' fallbacks only matter for
            // wrapped dictionaries that lack a key.
            ActivationMode = PDF3DActivationMode.ExplicitActivation;
            ActivationState = PDF3DActivationState.Live;
            DeactivationMode = PDF3DDeactivationMode.PageInvisible;
            DeactivationState = PDF3DDeactivationState.Uninstantiated;
            ShowToolbar = true;
            ShowUI = false;
        }

        /// <summary>
        /// Initialize a new instance of this class using a given PDFCosObject
        /// </summary>
        /// <param name="entityObject">PDFCosObject to be mapped this class object.</param>
        internal PDF3DActivation(PDFCosObject entityObject)
            : base(entityObject)
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the activation mode value of 3D annotation.
        /// </summary>
        public PDF3DActivationMode ActivationMode
        {
            get
            {
                // A missing /A reads back as an empty string, and it falls through the switch like
                // any unrecognized name, so both return ExplicitActivation.
                PDF3DActivationMode mode = PDF3DActivationMode.ExplicitActivation;
                string modeString = EntityObject.Dictionary.GetText("/A", "");
                switch (modeString)
                {
                    case "/PO":
                        mode = PDF3DActivationMode.PageOpen;
                        break;
                    case "/PV":
                        mode = PDF3DActivationMode.PageVisible;
                        break;
                    case "/XA":
                        mode = PDF3DActivationMode.ExplicitActivation;
                        break;
                }
                return mode;
            }
            set
            {
                // This starting value is what gets written for any enum value not matched by a
                // case below.
                string mode = "/XA";
                switch (value)
                {
                    case PDF3DActivationMode.PageOpen:
                        mode = "/PO";
                        break;
                    case PDF3DActivationMode.PageVisible:
                        mode = "/PV";
                        break;
                    case PDF3DActivationMode.ExplicitActivation:
                        mode = "/XA";
                        break;
                }
                EntityObject.Dictionary.SetName("/A", mode);
            }
        }
        /// <summary>
        /// Gets or sets the activation state value of 3D annotation.
        /// </summary>
        public PDF3DActivationState ActivationState
        {
            get
            {
                PDF3DActivationState state = PDF3DActivationState.Live;
                // The fallback here is "/L", so a missing /AIS reads as Live. Only an exact "/L"
                // gives Live; "/I" or any other name gives Invisible.
                string stateString = EntityObject.Dictionary.GetText("/AIS", "/L");
                if (stateString == "/L")
                    state = PDF3DActivationState.Live;
                else
                    state = PDF3DActivationState.Invisible;
                return state;
            }
            set
            {
                string state = "/L";
                // Every value other than Live is written as "/I".
                if (value == PDF3DActivationState.Live)
                    state = "/L";
                else
                    state = "/I";
                EntityObject.Dictionary.SetName("/AIS", state);
            }
        }
        /// <summary>
        /// Gets or sets the deactivation mode value of 3D annotation.
        /// </summary>
        public PDF3DDeactivationMode DeactivationMode
        {
            get
            {
                // ExplicitDeactivation covers "/XD", a missing /D and any unrecognized name. A new
                // instance still reads PageInvisible, because its constructor has already written
                // "/PI".
                PDF3DDeactivationMode mode = PDF3DDeactivationMode.ExplicitDeactivation;
                string modeString = EntityObject.Dictionary.GetText("/D", "");
                switch (modeString)
                {
                    case "/PC":
                        mode = PDF3DDeactivationMode.PageClose;
                        break;
                    case "/PI":
                        mode = PDF3DDeactivationMode.PageInvisible;
                        break;
                }
                return mode;
            }
            set
            {
                // Used for ExplicitDeactivation and for any unmatched enum value.
                string mode = "/XD";
                switch (value)
                {
                    case PDF3DDeactivationMode.PageClose:
                        mode = "/PC";
                        break;
                    case PDF3DDeactivationMode.PageInvisible:
                        mode = "/PI";
                        break;
                    case PDF3DDeactivationMode.ExplicitDeactivation:
                        mode = "/XD";
                        break;
                }
                EntityObject.Dictionary.SetName("/D", mode);
            }
        }

        /// <summary>
        /// Gets or sets the deactivation state value of 3D annotation.
        /// </summary>
        public PDF3DDeactivationState DeactivationState
        {
            get
            {
                // Only "/L" and "/I" are recognized here. "/U", a missing /DIS and any other name
                // all read as Uninstantiated.
                PDF3DDeactivationState state = PDF3DDeactivationState.Uninstantiated;
                string stateString = EntityObject.Dictionary.GetText("/DIS", "");
                switch(stateString)
                {
                    case "/L":
                        state = PDF3DDeactivationState.Live;
                        break;
                    case "/I":
                        state = PDF3DDeactivationState.Instantiated;
                        break;
                }
                return state;
            }
            set
            {
                // Uninstantiated has no case below, so it and any unmatched value are written as
                // "/U".
                string mode = "/U";
                switch (value)
                {
                    case PDF3DDeactivationState.Live:
                        mode = "/L";
                        break;
                    case PDF3DDeactivationState.Instantiated:
                        mode = "/I";
                        break;
                }
                EntityObject.Dictionary.SetName("/DIS", mode);
            } 
        }
        /// <summary>
        /// Gets or sets the showToolbar flag of 3D annotation.
        /// </summary>
        public bool ShowToolbar
        {
            get
            {
                // A dictionary without /TB reads as true, which matches the constructor default.
                return EntityObject.Dictionary.GetBoolean("/TB", true);
            }
            set
            {
                EntityObject.Dictionary.SetBoolean("/TB", value);
            }
        }

        /// <summary>
        /// Gets or sets the ShowUI flag of 3D annotation.
        /// </summary>
        public bool ShowUI
        {
            get
            {
                // A missing /NP reads as true. A new instance reads false, because its constructor
                // writes false; a wrapped dictionary without /NP reads true.
                return EntityObject.Dictionary.GetBoolean("/NP", true);
            }
            set
            {
                EntityObject.Dictionary.SetBoolean("/NP", value);
            }
        }
        
        #endregion
    }
}
