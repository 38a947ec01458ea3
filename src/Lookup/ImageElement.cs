using System.Windows;

namespace Lookup
{
	/// <summary>
	/// A named image of a page: its place, and whether it is hidden. A hidden image cannot be
	/// prepared.
	/// </summary>
	internal class ImageElement
	{
		public string Name;
		public Rect Bounds;
		public bool IsHidden;

		public ImageElement Clone()
		{
			return (ImageElement)MemberwiseClone();
		}

		public bool Prepare()
		{
			return !IsHidden;
		}
	}
}
