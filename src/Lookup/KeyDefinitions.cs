using System.Collections.Generic;

namespace Lookup
{
	/// <summary>
	/// The keyed pages that ObjectFinder searches.
	/// </summary>
	internal static class KeyDefinitions
	{
		public static List<BoardPage> Pages;
	}
}
