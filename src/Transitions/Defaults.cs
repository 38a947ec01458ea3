using System;

namespace Transitions
{
	internal static class Defaults
	{
		/// <summary>
		/// Display time of an animated element that has none of its own.
		/// </summary>
		public static TimeSpan RkwD2fSSqW = TimeSpan.FromSeconds(5);
	}
}
