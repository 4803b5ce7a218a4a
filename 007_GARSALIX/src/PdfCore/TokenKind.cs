/*
 * Token kinds of a PDF tokenizer; Ev_Not_Intialized, zero, is the value of an unset kind.
 */
namespace PdfCore
{
	internal enum TokenKind
	{
		Ev_Not_Intialized = 0,
		Ev_End_Of_Data = 1,
		Ev_Comment_EOL = 2,
		Ev_Literal_Name = 3,
		Ev_Literal_Open = 4,
		Ev_Double_Less_Than = 5,
		Ev_Literal_String = 6,
		Ev_PostScript_Open = 7,
		Ev_Numerical_Value = 8,
		Ev_Indirect_Reference_Object = 9,
		Ev_Start_Of_Object = 10,
		Ev_End_Of_Object = 11,
		Ev_Null_Value = 12,
		Ev_Boolean_Value = 13,
		Ev_Trailer = 14,
		Ev_Keyword = 15,
		Span16 = 16,
	}
}
