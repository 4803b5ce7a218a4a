// Stand-in for the dms.net contract's object property (stubs/cyravik.Contract): a plain data class.
using System;

namespace cyravik.Contract.Common
{
    public class dvObjectProperty
    {
        public int FieldId { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string FieldValueString { get; set; }
        public bool? FieldValueBool { get; set; }
        public decimal? FieldValueNumeric { get; set; }
        public decimal? FieldValueCurrency { get; set; }
        public DateTime? FieldValueDateTime { get; set; }
    }
}
