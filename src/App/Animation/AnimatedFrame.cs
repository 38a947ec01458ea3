/*
 * Captures one animation frame for a PhotoSlide, LabelItem or FrameItem source. It checks whether
 * the item is ready, copies its bounds, image and frame delay, and for a PhotoSlide may also build
 * an AnimationDriver and move the slide to new bounds. An item that fails its readiness check, or
 * a null source, only sets HasError, and the other fields keep their defaults. Each of the three
 * checks compares the exact runtime type, so a subclass of these types matches none of them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using App.Strings;
using App.Tree;
using MediaViewer;
using PhotoSlideshow;
using LabelItems;
using FrameItems;


namespace App.Animation
{
	internal class AnimatedFrame
	{
		/// <summary>
		/// Both flags start true so a source that matches no type, or fails a check, still reads as
		/// running and settled. Source is set for any non-null input, including one whose check
		/// then fails.
		/// </summary>
		public AnimatedFrame(object source, BoxItem box, Rect area)
		{
			this.IsRunning = true;
			this.IsSettled = true;
			bool flag = source == null;
			if (flag)
			{
				this.HasError = true;
			}
			else
			{
				this.Source = source;
				flag = (source.GetType() == typeof(PhotoSlide));
				if (flag)
				{
					PhotoSlide photoSlide = (PhotoSlide)source;
					// A slide that is loaded, zoomed, or has no clock or an empty clock is
					// rejected, so later code can call Clock.GetFrameDelay without checks.
					flag = (photoSlide.isLoaded || photoSlide.isZoomed || photoSlide.Clock == null || photoSlide.Clock.IsEmpty);
					if (flag)
					{
						this.HasError = true;
					}
					else
					{
						// Bounds are read here, before SetBounds below, so FrameBounds keeps the
						// slide's bounds from before this frame changed them.
						this.FrameBounds = photoSlide.Bounds;
						// Only PhotoSlide sets a tint, and only when IsSmooth is true; otherwise
						// the tint is transparent.
						this.TintColor = (photoSlide.IsSmooth ? photoSlide.AccentColor : Colors.Transparent);
						this.IsSettled = photoSlide.IsEnabled;
						this.IsRunning = photoSlide.IsHitTestVisible;
						flag = (photoSlide.previewImage != null);
						if (flag)
						{
							// UseCustomImage is set only here, so it stays false for label and
							// frame items even when they have a preview image.
							this.UseCustomImage = true;
							this.FrameImage = photoSlide.previewImage;
						}
						else
						{
							this.FrameImage = photoSlide.RenderToImage();
						}
						this.FrameDelay = photoSlide.Clock.GetFrameDelay();
						flag = (photoSlide.Mode == PhotoSlide.DisplayMode.Slideshow);
						if (flag)
						{
							// In slideshow mode a driver is built only when the slide is not
							// enabled. Its geometry comes from the slide's own properties.
							flag = !this.IsSettled;
							if (flag)
							{
								// The cast to int truncates: a collapsed slide with LeftPadding
								// 3.7 passes 3 to the driver.
								double num = photoSlide.IsCollapsed ? photoSlide.LeftPadding : photoSlide.SkewY;
								this.CurrentLayout = new AnimationDriver(photoSlide, area, photoSlide.Animations, photoSlide.IsCollapsed, new System.Windows.Size(photoSlide.BorderWidth, photoSlide.BorderRadius), (int)num, photoSlide.Offset, photoSlide.ScaleY);
								flag = photoSlide.IsLocked;
								if (flag)
								{
									// A locked slide returns to Bounds2, and an unlocked one takes
									// the box's ItemBounds.
									photoSlide.SetBounds(photoSlide.Bounds2);
								}
								else
								{
									photoSlide.SetBounds(box.ItemBounds);
								}
							}
							// Slideshow mode always reports running, whatever IsHitTestVisible
							// held.
							this.IsRunning = true;
						}
						else
						{
							flag = this.IsRunning;
							if (flag)
							{
								List<object> list = photoSlide.GetAnimationItems();
								// Outside slideshow mode the driver takes its size and count from
								// the box, not the slide. For example, a collapsed box with
								// SpreadColumns 4.9 passes 4.
								double num2 = box.IsCollapsed ? box.SpreadColumns : box.Duration;
								this.CurrentLayout = new AnimationDriver(photoSlide, area, list, box.IsCollapsed, new System.Windows.Size(box.ViewWidth, box.Brightness), (int)num2, photoSlide.Offset, photoSlide.ScaleY);
								flag = photoSlide.IsLocked;
								if (flag)
								{
									photoSlide.SetBounds(photoSlide.Bounds2);
								}
								else
								{
									photoSlide.SetBounds(box.ItemBounds);
								}
							}
						}
					}
				}

				flag = (source.GetType() == typeof(LabelItem));
				if (flag)
				{
					LabelItem labelItem = (LabelItem)source;
					// Label items apply the same readiness check as slides, but use HasFailed in
					// place of the zoom test.
					flag = (labelItem.IsLoaded || labelItem.HasFailed || labelItem.Clock == null || labelItem.Clock.IsEmpty);
					if (flag)
					{
						this.HasError = true;
					}
					else
					{
						this.FrameBounds = labelItem.Bounds;
						this.IsSettled = labelItem.IsEnabled;
						this.IsRunning = labelItem.IsHitTestVisible;
						flag = (labelItem.PreviewImage != null);
						if (flag)
						{
							this.FrameImage = labelItem.PreviewImage;
						}
						else
						{
							// Without a preview, a fresh image is built from the label image
							// attribute.
							this.FrameImage = ItemKind.CreateImage(AttributeNames.LabelImage);
						}
						this.FrameDelay = labelItem.Clock.GetFrameDelay();
					}
				}

				flag = (source.GetType() == typeof(FrameItem));
				if (flag)
				{
					FrameItem frameItem = (FrameItem)source;
					flag = (frameItem.IsLoaded || frameItem.HasFailed || frameItem.Clock == null || frameItem.Clock.IsEmpty);
					if (flag)
					{
						this.HasError = true;
					}
					else
					{
						this.FrameBounds = frameItem.Bounds;
						this.IsSettled = frameItem.IsEnabled;
						this.IsRunning = frameItem.IsHitTestVisible;
						flag = (frameItem.PreviewImage != null);
						if (flag)
						{
							this.FrameImage = frameItem.PreviewImage;
						}
						else
						{
							this.FrameImage = ItemKind.CreateImage(AttributeNames.FrameImage);
						}
						this.FrameDelay = frameItem.Clock.GetFrameDelay();
					}
				}
			}
		}

		public AnimationDriver CurrentLayout;

		public object Source;

		public TimeSpan FrameDelay;

		public TimeSpan ElapsedTime;

		/// <summary>
		/// The constructor never assigns FrameTimer or ElapsedTime, so they start null and zero.
		/// </summary>
		public DispatcherTimer FrameTimer;

		public bool IsRunning;

		public bool IsSettled;

		public bool HasError;

		public bool UseCustomImage;

		public Color TintColor;

		public Image FrameImage;

		public Rect FrameBounds;
	}
}
