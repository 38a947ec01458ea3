using System.Windows;

namespace Lookup
{
	/// <summary>
	/// A named clip of a page: its place, and whether it is hidden. A hidden clip cannot be
	/// prepared.
	/// </summary>
	internal class Clip
	{
		public string Name;
		public Rect Bounds;
		public bool IsHidden;

		public Clip Clone()
		{
			return (Clip)MemberwiseClone();
		}

		public bool Prepare()
		{
			return !IsHidden;
		}
	}
}
