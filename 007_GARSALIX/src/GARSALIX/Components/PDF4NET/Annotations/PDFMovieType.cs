namespace GARSALIX.Components.PDF4NET.Annotations
{
	/// <summary>
	/// Movie MIME types: the name in lower case, with "video_" as "video/" and "_" as "-".
	/// </summary>
	public enum PDFMovieType
	{
		Video_Flc = 1,
		Video_Mp4 = 2,
		Video_Mpeg = 3,
		Video_Mpg = 4,
		Video_MsVideo = 5,
		Video_QuickTime = 6,
		Video_X_Dv = 7,
		Video_X_Ivf = 8,
		Video_X_Mpeg = 9,
		Video_X_Mpg = 10,
		Video_X_Ms_Asf = 11,
		Video_X_Ms_Asx = 12,
		Video_X_Ms_Wm = 13,
		Video_X_Ms_Wmp = 14,
		Video_X_Ms_Wmv = 15,
		Video_X_Ms_Wmx = 16,
		Video_X_Ms_Wvx = 17,
		Video_X_MsVideo = 18
	}
}
