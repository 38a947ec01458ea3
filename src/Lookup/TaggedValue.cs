namespace Lookup
{
	/// <summary>
	/// A named value of a page.
	/// </summary>
	internal class TaggedValue
	{
		public string Name;

		public TaggedValue Clone()
		{
			return (TaggedValue)MemberwiseClone();
		}
	}
}
