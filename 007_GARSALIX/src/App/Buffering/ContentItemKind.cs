namespace App.Buffering
{
	/// <summary>
	/// What a recorded content item holds: a path filled by the even-odd rule, or an image.
	/// </summary>
	internal enum ContentItemKind
	{
		EvenOddPath,
		Image,
	}
}
