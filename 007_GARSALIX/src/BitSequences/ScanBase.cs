/*
 * Builds chains of pass-through stages. Each virtual forwards its arguments unchanged to Source
 * and returns the result, so a call on the outermost stage walks inward until some stage overrides
 * that member. Source is set only by the constructor. If it is null, every member that is not
 * overridden throws NullReferenceException. Derived filters override only the members they
 * transform and inherit the rest.
 */
namespace BitSequences
{
	using App.Buffering;
	
	/// <summary>
	/// A stage of the image pipeline: every IPointCalculator member is answered by the stage it
	/// reads from (Source) unless a derived stage changes it.
	/// </summary>
	internal abstract class ScanBase : IPointCalculator
	{
		/// <summary>
		/// Not readonly, so code with internal access can relink a stage to a different source
		/// after construction.
		/// </summary>
		internal IPointCalculator Source;
		internal int Position;
		public virtual int SetHeight(int param0) { return Source.SetHeight(param0); }
		public virtual Bookmarks.DataBlock Project(Bookmarks.DataBlock param0, int param1) { return Source.Project(param0, param1); }
		public virtual Bookmarks.DataBlock Unproject(Bookmarks.DataBlock param0, int param1) { return Source.Unproject(param0, param1); }
		protected internal ScanBase(IPointCalculator param0)
		{
			Source = param0;
		}

		public virtual int PointX() { return Source.PointX(); }
		public virtual int PointY() { return Source.PointY(); }
		public virtual int Width() { return Source.Width(); }
		public virtual int Height() { return Source.Height(); }
		public virtual int Left() { return Source.Left(); }
		public virtual int Top() { return Source.Top(); }
		public virtual int Scale(int value) { return Source.Scale(value); }
		public virtual int Offset(int value) { return Source.Offset(value); }
		/// <summary>
		/// These two-argument overloads are separate virtuals, so overriding the one-argument Scale
		/// or Offset does not change them.
		/// </summary>
		public virtual int Scale(int x, int y) { return Source.Scale(x, y); }
		public virtual int Offset(int x, int y) { return Source.Offset(x, y); }
		public virtual int SetPointX(int value) { return Source.SetPointX(value); }
		/// <summary>
		/// The only forwarding member with no result; it relies solely on the side effect in
		/// Source.
		/// </summary>
		public virtual void SetPoint(int x, int y) { Source.SetPoint(x, y); }
		public virtual int SetPointY(int value) { return Source.SetPointY(value); }
		public virtual int SetWidth(int value) { return Source.SetWidth(value); }
		public virtual Bookmarks.IntPair Transform(Bookmarks.IntPair target) { return Source.Transform(target); }
	}
}
