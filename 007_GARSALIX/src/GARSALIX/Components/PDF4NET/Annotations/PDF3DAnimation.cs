using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Represents a 3DAnimantion entry used in PDF 3DAnnotation. Via this additional properties users can control the static or interactive presentation of 3D Annotations.
    /// </summary>
    public class PDF3DAnimation : PDF3DEntity
    {
        #region Constructor

        /// <summary>
        /// Initialize a new instance of this class and set the default values.
        /// </summary>
        public PDF3DAnimation()
        {
            // The public constructor marks the dictionary as an animation style and stores the
            // None subtype and a multiplier of 1 as explicit entries.
            this.EntityObject.Dictionary.SetName("/Type", "/3DAnimationStyle");
            this.Type = PDF3DAnimationType.None;
            this.TimeMultiplier = 1.0F;
        }

        /// <summary>
        /// Initialize a new instance of this class and set the default values using a given type.
        /// </summary>
        /// <param name="type">Animation type to be set</param>
        public PDF3DAnimation(PDF3DAnimationType type)
            : this()
        {
            Type = type;
        }

        /// <summary>
        /// Initialize a new instance of this class using a given PDFCosObject
        /// </summary>
        /// <param name="entityObject">PDFCosObject to be mapped this class object.</param>
        internal PDF3DAnimation(PDFCosObject entityObject)
            : base(entityObject)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the animation type value of 3D annotation.
        /// </summary>
        public PDF3DAnimationType Type
        {
            get
            {
                string type = EntityObject.Dictionary.GetText("/Subtype", "/None"); ;
                // The leading slash is dropped and the rest is parsed case-insensitively into the
                // enum; a subtype name with no matching member makes Enum.Parse throw.
                return (PDF3DAnimationType)Enum.Parse(typeof(PDF3DAnimationType), type.Substring(1),true);
            }
            set 
            {
                // The enum member name becomes the PDF name, so renaming a member changes what is
                // written and what can be read back.
                EntityObject.Dictionary.SetName("/Subtype", "/" + value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the count of plays.
        /// </summary>
        public int PlayCount
        {
            get
            {
                // A missing /PC reads as 0.
                return EntityObject.Dictionary.GetInt("/PC", 0);
            }
            set
            {
                EntityObject.Dictionary.SetInteger("/PC", value);
            }
        }
        
        /// <summary>
        /// Gets or sets the duration of the animation of the animation with in seconds. Default value is 1.
        /// </summary>
        public double TimeMultiplier
        {
            get
            {
                return EntityObject.Dictionary.GetDouble("/TM", 1.0);
            }
            set
            {
                // Zero or negative multipliers are stored as 1; for example, -2 is saved as 1.
                if (value <= 0)
                    value = 1;
                EntityObject.Dictionary.SetNumber("/TM", value);
            }
        }
        #endregion
    }
}
