namespace App.Layout
{
	/// <summary>
	/// One media file of a LayoutState: its kind, where it lies, and its timing and height.
	/// </summary>
	internal class ItemModel
	{
		public enum SourceKind
		{
			Image,
			Video,
			Audio
		}

		public SourceKind Kind;

		public string Folder;

		public string FilePath;

		public double Duration;

		public double Offset;

		public double Height;
	}
}
