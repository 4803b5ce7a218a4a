/*
 * Event data holding a pointer's visibility, enabled state and location, set once in the
 * constructor, with both flags readable through properties.
 */
using System;

namespace AnnotationPopups
{
	class PointerStateEventArgs : EventArgs
	{
		bool _isVisible;
		bool _isEnabled;
		System.Drawing.Point _location;

		public PointerStateEventArgs(bool isVisible, bool isEnabled, System.Drawing.Point location)
		{
			_isVisible = isVisible;
			_isEnabled = isEnabled;
			_location = location;
		}

		public bool IsVisible => _isVisible;

		public bool IsEnabled => _isEnabled;
	}
}
