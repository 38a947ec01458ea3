/*
 * Holds scroll position, viewport height, bounds and the item list for one layout, starting
 * expanded and loaded.
 */
using System.Collections.Generic;
using System.Windows;


namespace App.Layout
{
	internal class LayoutState
	{
		public LayoutState()
		{
			this.IsCollapsed = false;
			this.IsLoaded = true;
		}

		public double ScrollOffset;

		public double ViewportHeight;

		public bool IsCollapsed;

		public bool IsLoaded;

		public Rect Bounds;

		/// <summary>
		/// The constructor never assigns Items, so the list is null until a caller sets it.
		/// </summary>
		public List<ItemModel> Items;
	}
}
