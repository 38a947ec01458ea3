using System.Collections.Generic;

namespace Lookup
{
	/// <summary>
	/// A page of named elements, found by its Key.
	/// </summary>
	internal class BoardPage
	{
		public string Key;
		public List<object> Elements = new List<object>();
	}
}
