/*
 * Holds the drawing settings for a loading indicator, with gray strokes, a track, a faint shadow
 * and a default label. The constructor gives every field a fixed default except IsHighlighted,
 * which stays false. Callers can change any field afterward, because all of them are public.
 */
using System.Windows;
using System.Windows.Media;
using App.Strings;


namespace App.Styling
{
	internal class LoaderStyle
	{
		public LoaderStyle()
		{
			// An alpha of 5 out of 255 makes the shadow black at about 2 percent opacity.
			// GlowColor uses the same value.
			this.ShadowColor = Color.FromArgb(5, 0, 0, 0);
			this.BorderColor = Colors.DarkGray;
			// The Thickness order is left, top, right, bottom, so the padding is 1 on the left and
			// top and 2 on the right and bottom.
			this.BorderPadding = new Thickness(1.0, 1.0, 2.0, 2.0);
			this.StrokeWidth = 10.0;
			this.TrackLength = 80.0;
			this.BackgroundColor = Colors.Transparent;
			// The RGB value 169,169,169 is the same gray as Colors.DarkGray. The track draws it at
			// alpha 100, about 39 percent, and the stroke draws it fully opaque.
			this.TrackColor = Color.FromArgb(100, 169, 169, 169);
			this.StrokeColor = Color.FromArgb(255, 169, 169, 169);
			this.TrailWidth = 3.0;
			this.IndicatorSize = new System.Windows.Size(70.0, 70.0);
			this.GlowColor = Color.FromArgb(5, 0, 0, 0);
			this.AccentBorderColor = Colors.DarkGray;
			this.AccentBorderPadding = new Thickness(1.0, 1.0, 2.0, 2.0);
			this.DotSpacing = 2.0;
			this.DotSize = new System.Windows.Size(24.0, 12.0);
			this.SpeedFactor = 2.0;
			this.ArcWidth = 2.0;
			this.IsVisible = true;
			this.IsAnimated = true;
			this.IsEnabled = true;
			this.ShowTrack = true;
			this.ShowShadow = true;
			this.LabelText = AttributeNames.DefaultLabelText;
		}

		public bool IsAnimated;

		public bool IsVisible;

		public bool IsEnabled;

		public System.Windows.Size IndicatorSize;

		public Thickness AccentBorderPadding;

		public Color AccentBorderColor;

		public double TrackLength;

		public Color BackgroundColor;

		public Color ShadowColor;

		public Color BorderColor;

		public Thickness BorderPadding;

		public bool IsHighlighted;

		public Color TrackColor;

		public Color StrokeColor;

		public double TrailWidth;

		public System.Windows.Size DotSize;

		public double SpeedFactor;

		public double ArcWidth;

		public double StrokeWidth;

		public double DotSpacing;

		public Color GlowColor;

		public bool ShowTrack;

		public bool ShowShadow;

		public string LabelText;
	}
}
