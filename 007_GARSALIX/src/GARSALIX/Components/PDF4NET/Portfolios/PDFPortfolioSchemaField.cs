/*
 * Wraps a /CollectionField dictionary. Type maps the /Subtype name to PDFPortfolioSchemaFieldType
 * by its position in fieldTypeNames. Name, Order, Visible and Editable read and write /N, /O, /V
 * and /E, and each getter returns a fixed default when its entry is absent.
 */
namespace GARSALIX.Components.PDF4NET.Portfolios
{
    using GARSALIX.Components.PDF4NET.Cos;
    using System;

    public class PDFPortfolioSchemaField
    {
        private GARSALIX.Components.PDF4NET.Cos.PDFDictionary fieldDictionary;
        /// <summary>
        /// Type casts an index in this array to the enum and back, so each name's position is its
        /// enum value.
        /// </summary>
        private static string[] fieldTypeNames = new string[] { "/S", "/D", "/N", "/F", "/Desc", "/ModDate", "/CreationDate", "/Size" };

        public PDFPortfolioSchemaField()
        {
            this.fieldDictionary = new GARSALIX.Components.PDF4NET.Cos.PDFDictionary();
            this.fieldDictionary["/Type"] = new PDFName("/CollectionField");
        }

        internal PDFPortfolioSchemaField(GARSALIX.Components.PDF4NET.Cos.PDFDictionary portfolioSchemaFieldDictionary)
        {
            this.fieldDictionary = portfolioSchemaFieldDictionary;
        }

        internal GARSALIX.Components.PDF4NET.Cos.PDFDictionary Dictionary =>
            this.fieldDictionary;

        public PDFPortfolioSchemaFieldType Type
        {
            get
            {
                PDFPortfolioSchemaFieldType noType = PDFPortfolioSchemaFieldType.NoType;
                // A missing /Subtype gives NoType. Otherwise the name's index is cast, so "/D"
                // gives 1, and a name not in the list gives the enum value -1.
                string str = this.fieldDictionary.GetText("/Subtype", null);
                if (str != null)
                {
                    int index = Array.IndexOf<string>(fieldTypeNames, str);
                    noType = (PDFPortfolioSchemaFieldType) index;
                }
                return noType;
            }
            set
            {
                // Values below S are rejected here. A value above the array's last index makes the
                // lookup below throw IndexOutOfRangeException.
                if (value < PDFPortfolioSchemaFieldType.S)
                {
                    throw new ArgumentOutOfRangeException("Type", "Field type cannot be NoType or Unknown.");
                }
                string str = fieldTypeNames[(int) value];
                this.fieldDictionary["/Subtype"] = new PDFName(str);
            }
        }

        public string Name
        {
            // This returns null when /N is absent. The setter refuses null or empty names.
            get => 
                this.fieldDictionary.GetText("/N", null);
            set
            {
                if ((value == null) || (value.Length == 0))
                {
                    throw new ArgumentNullException("Name", "Field name cannot be null or empty.");
                }
                this.fieldDictionary["/N"] = new PDFString(value);
            }
        }

        public int Order
        {
            // The getter falls back to 0 when /O is absent. The setter stores the value as a
            // PDFNumber built from a double.
            get => 
                this.fieldDictionary.GetInt("/O", 0);
            set => 
                this.fieldDictionary["/O"] = new PDFNumber((double) value);
        }

        public bool Visible
        {
            // Visible and Editable both read as true when their entry is absent.
            get => 
                this.fieldDictionary.GetBoolean("/V", true);
            set => 
                this.fieldDictionary["/V"] = new PDFBoolean(value);
        }

        public bool Editable
        {
            get => 
                this.fieldDictionary.GetBoolean("/E", true);
            set => 
                this.fieldDictionary["/E"] = new PDFBoolean(value);
        }
    }
}
