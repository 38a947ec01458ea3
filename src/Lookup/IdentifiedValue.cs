namespace Lookup
{
	/// <summary>
	/// A named value of a page.
	/// </summary>
	internal class IdentifiedValue
	{
		public string Name;

		public IdentifiedValue Clone()
		{
			return (IdentifiedValue)MemberwiseClone();
		}
	}
}
