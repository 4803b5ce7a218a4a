namespace BitSequences 
{
	using System;
	using System.Collections;
	
	internal partial class CacheBase : IDisposable
	{
		#region Fields (7) 

		/// <summary>
		/// Cache and Aliases stay null until a derived class assigns them, as StreamCache does.
		/// </summary>
		protected Hashtable Cache;
		protected Hashtable Aliases;
		protected bool IsReady;
		private string name;
		protected Annotations.ContentRendererGraphicsState reader;
		protected double Scale = 1;
		protected App.Forms.GraphicsMatrix context;

		#endregion Fields 

		#region Constructors (1) 

		// Constructor.
		internal CacheBase() {}

		#endregion Constructors 

		#region Methods (1) 

		// Public Methods (1) 

		public void Dispose()
		{ 
			// Dispose passes true to Dispose(bool), so every disposal goes through that one call.
			Dispose(true);
		}

		/// <summary>
		/// Clears the glyph caches once; a later call does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && Cache != null)
			{
				Cache.Clear();
				Cache = null;
			}
		}

		#endregion Methods 
	}
}
