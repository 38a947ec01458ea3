using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using PhotoSlideshow;

namespace App.Animation
{
	/// <summary>
	/// Plays a slide's items inside a box frame: lays their elements out in a grid of cells
	/// (stacked in rows when vertical, in columns otherwise, like the box's own grid) and advances
	/// them on a timer.
	/// </summary>
	internal class AnimationDriver
	{
		public Rect Area;
		public List<object> Items;
		public bool IsVertical;
		public Size CellSize;
		public int Columns;
		public double Padding;
		public double Scale;
		public DispatcherTimer Timer;

		public AnimationDriver(PhotoSlide slide, Rect area, List<object> items, bool vertical, Size cellSize, int columns, double padding, double scale)
		{
			Area = area;
			Items = items;
			IsVertical = vertical;
			CellSize = cellSize;
			Columns = columns;
			Padding = padding;
			Scale = scale;
			Timer = new DispatcherTimer();
			Timer.Interval = TimeSpan.FromMilliseconds(100);
			Timer.Tick += OnTick;
		}

		/// <summary>
		/// Places the elements in their cells, then starts advancing them.
		/// </summary>
		public void Begin()
		{
			Arrange();
			Start();
		}

		public void Start()
		{
			Timer.Start();
		}

		public void Stop()
		{
			Timer.Stop();
		}

		/// <summary>
		/// Stops and puts every element back in its cell.
		/// </summary>
		public void Reset()
		{
			Timer.Stop();
			Arrange();
		}

		/// <summary>
		/// Cell i sits in row i / Columns and column i % Columns when vertical (the other way round
		/// otherwise), offset by Padding inside Area and scaled by Scale (when set). A column count
		/// below one is taken as one.
		/// </summary>
		private void Arrange()
		{
			int columns = Columns < 1 ? 1 : Columns;
			int index = 0;
			foreach (object item in Items)
			{
				UIElement element = GetElement(item);
				if (element == null)
				{
					continue;
				}
				int row = IsVertical ? index / columns : index % columns;
				int column = IsVertical ? index % columns : index / columns;
				// The element keeps its own transform group (its animations and the editor work on it);
				// only its scale is set, and a slide without a scale (0) leaves the element's own.
				ScaleTransform scale = element.RenderTransform is TransformGroup ? (ScaleTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)element.RenderTransform, typeof(ScaleTransform)) : null;
				if (scale != null && Scale > 0)
				{
					scale.ScaleX = Scale;
					scale.ScaleY = Scale;
				}
				Canvas.SetLeft(element, Area.X + Padding + column * (CellSize.Width + Padding));
				Canvas.SetTop(element, Area.Y + Padding + row * (CellSize.Height + Padding));
				index++;
			}
		}

		private void OnTick(object sender, EventArgs e)
		{
			foreach (object item in Items)
			{
				if (item.GetType() == typeof(Disposables.ItemGroup) && !((Disposables.ItemGroup)item).IsStopped)
				{
					((Disposables.ItemGroup)item).Advance();
				}
				if (GetElement(item) == null)
				{
					continue;
				}
				if (item.GetType() == typeof(Handles.PhotoItem) && !((Handles.PhotoItem)item).IsStopped)
				{
					((Handles.PhotoItem)item).Advance();
				}
				if (item.GetType() == typeof(Overlays.OverlayItem) && !((Overlays.OverlayItem)item).IsStopped)
				{
					((Overlays.OverlayItem)item).Advance();
				}
				if (item.GetType() == typeof(Markers.ElementItem) && !((Markers.ElementItem)item).IsStopped)
				{
					((Markers.ElementItem)item).Advance();
				}
			}
		}

		private static UIElement GetElement(object item)
		{
			if (item.GetType() == typeof(Handles.PhotoItem))
			{
				return ((Handles.PhotoItem)item).Element;
			}
			if (item.GetType() == typeof(Overlays.OverlayItem))
			{
				return ((Overlays.OverlayItem)item).Element;
			}
			if (item.GetType() == typeof(Markers.ElementItem))
			{
				return ((Markers.ElementItem)item).Element;
			}
			return null;
		}
	}
}
