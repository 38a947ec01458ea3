/*
 * Holds the settings for laying out one chart: sizes, angles, insets, weights, counts, a brush, a
 * pen and a set of lists. Every constructor runs InitializeDefaults, which gives the general
 * defaults. Only the two constructors that take a size then run ApplyPresetDefaults, which
 * overrides chosen fields by FilterMode preset and, for Fish, by ThemeName. Preset, ThemeName and
 * Bounds must be assigned before those passes, because both passes read them. Duplicate builds a
 * separate instance and clones its array, brush and pen, so changing the copy does not touch the
 * source.
 */
namespace Charting
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Media;
	using System.Runtime.CompilerServices;
	
	internal class ChartLayout
	{
		/// <summary>
		/// Preset keeps the enum's zero value and Bounds is still default(Rect), so
		/// InitializeDefaults sets a 100 by 100 Bounds and ContentSize.
		/// </summary>
		public ChartLayout()
		{
			this.InitializeDefaults();
		}
	
		/// <summary>
		/// Only the general defaults apply here, because this constructor never calls
		/// ApplyPresetDefaults; Preset is stored but changes no other field.
		/// </summary>
		public ChartLayout(Presentation.Filters.FilterMode preset)
		{
			this.Preset = preset;
			this.InitializeDefaults();
		}
	
		public ChartLayout(Presentation.Filters.FilterMode preset, Size size)
		{
			this.Preset = preset;
			this.Bounds = new Rect(0.0, 0.0, size.Width, size.Height);
			// Bounds must be set before InitializeDefaults, which replaces it only when it reports
			// IsEmpty or is still the zero-size default. The preset pass runs last so its values override the general defaults.
			this.InitializeDefaults();
			this.ApplyPresetDefaults(preset);
		}
	
		/// <summary>
		/// ThemeName is set before ApplyPresetDefaults, so with the Fish preset it picks the style;
		/// if themeName is null, that pass replaces it with FishStyleDefault.
		/// </summary>
		public ChartLayout(Presentation.Filters.FilterMode preset, Size size, string themeName)
		{
			this.Preset = preset;
			this.ThemeName = themeName;
			this.Bounds = new Rect(0.0, 0.0, size.Width, size.Height);
			this.InitializeDefaults();
			this.ApplyPresetDefaults(preset);
		}
	
		private void InitializeDefaults()
		{
			this.ScaleX = 1.0;
			this.ScaleY = 1.0;
			this.OffsetX = 0.0;
			this.Opacity = 0.0;
			this.Baseline = 0.0;
			this.Columns = 5;
			this.Rows = 5;
			this.IsAnimated = false;
			this.IsVisible = true;
			// A new pen and brush are made for each instance, so instances never share one unless
			// a caller assigns it.
			this.StrokePen = new Pen(new SolidColorBrush(Colors.White), 1.0);
			this.FillBrush = new SolidColorBrush(Colors.Black);
			// A size of 0 by 0 gives Rect(0,0,0,0), which equals default(Rect), so it is replaced
			// by 100 by 100. ContentSize is set only in that case; a caller-supplied Bounds leaves
			// ContentSize at 0 by 0.
			bool flag = !this.Bounds.IsEmpty && this.Bounds != default(Rect);
			if (!flag)
			{
				this.Bounds = new Rect(0.0, 0.0, 100.0, 100.0);
				this.ContentSize = new Size(100.0, 100.0);
			}
			this.Alpha = 0.2;
			this.Beta = 0.3;
			this.Stride = 3;
			this.Depth = 5;
			this.Precision = 5;
			this.Capacity = 25;
			this.Margin = 5;
			this.Limit = 25;
			// Weights is filled once from the current Alpha and Beta; later changes to Alpha or
			// Beta do not update it.
			ChartLayout target = this;
			// The layout is (Alpha, 1-Alpha), (Beta, 1-Beta), then the same pairs reversed, so
			// each pair sums to 1. With Alpha 0.2 and Beta 0.3 this gives [0.2, 0.8, 0.3, 0.7,
			// 0.8, 0.2, 0.7, 0.3].
			double[] weights = new double[8];
			weights[0] = this.Alpha;
			weights[1] = 1.0 - this.Alpha;
			weights[2] = this.Beta;
			weights[3] = 1.0 - this.Beta;
			weights[4] = 1.0 - this.Alpha;
			weights[5] = this.Alpha;
			weights[6] = 1.0 - this.Beta;
			weights[7] = this.Beta;
			target.Weights = weights;
			this.MarkerSize = new Size(0.3, 0.3);
			this.Ratio = 0.5;
			this.TickLength = 0.3;
			this.TickGap = 0.3;
			this.StartAngle = 0.33;
			this.StartOffset = 0.0;
			this.EndAngle = 0.66;
			this.SweepScale = 1.0;
			this.PrimaryWeight = 0.5;
			this.MinValue = 0.5;
			this.MaxValue = 0.5;
			this.Jitter = 0.1;
			this.Smoothing = 0.1;
			this.Damping = 0.5;
			this.Friction = 0.5;
			this.Tolerance = 0.1;
			this.Epsilon = 0.005;
		}
	
		/// <summary>
		/// Each check is a separate if on the same preset, and at most one can match. Fields that
		/// no branch names keep the values InitializeDefaults gave them.
		/// </summary>
		private void ApplyPresetDefaults(Presentation.Filters.FilterMode preset)
		{
			// These three piece presets raise Opacity from its default 0.0 to 1.0.
			bool flag = preset == Presentation.Filters.FilterMode.Pieces || preset == Presentation.Filters.FilterMode.C5eMPiecePie || preset == Presentation.Filters.FilterMode.C5eMVPiecePie;
			if (flag)
			{
				this.Opacity = 1.0;
			}
			bool flag2 = preset == Presentation.Filters.FilterMode.ChainLinks;
			if (flag2)
			{
				this.Tolerance = 0.1;
				this.Epsilon = 0.005;
			}
			// YingyangLinks lowers Tolerance from 0.1 to 0.02 and raises Epsilon from 0.005 to
			// 0.03.
			bool flag3 = preset == Presentation.Filters.FilterMode.YingyangLinks;
			if (flag3)
			{
				this.Tolerance = 0.02;
				this.Epsilon = 0.03;
			}
			bool flag4 = preset == Presentation.Filters.FilterMode.vLinks;
			if (flag4)
			{
				this.Tolerance = 0.1;
				this.Epsilon = 0.05;
			}
			// Linear sets the angle, radius, inset and gap fields. Several of them are negative,
			// for example BottomInset -0.3 and GapWidth -0.36.
			bool flag5 = preset == Presentation.Filters.FilterMode.Linear;
			if (flag5)
			{
				this.StartAngle = -0.2;
				this.StartOffset = -0.3;
				this.EndAngle = 0.36;
				this.SweepScale = 0.05;
				this.InnerRadius = 0.0;
				this.OuterRadius = 0.35;
				this.LeftInset = 0.0;
				this.RightInset = 0.0;
				this.TopInset = 0.2;
				this.BottomInset = -0.3;
				this.GapWidth = -0.36;
				this.GapOffset = 0.05;
			}
			bool flag6 = preset == Presentation.Filters.FilterMode.Fish;
			if (flag6)
			{
				// A null theme is replaced before the comparisons, so a Fish layout always takes
				// the default style unless another name was given. A name that matches none of the
				// three styles leaves the fields unchanged.
				bool flag7 = this.ThemeName == null;
				if (flag7)
				{
					this.ThemeName = App.Strings.AttributeNames.FishStyleDefault;
				}
				bool flag8 = this.ThemeName == App.Strings.AttributeNames.FishStyleDefault;
				if (flag8)
				{
					this.PrimaryWeight = 0.3;
					this.SecondaryWeight = 0.3;
					this.LeftSkew = -0.2;
					this.RightSkew = -0.2;
					this.Tilt = 0.2;
				}
				bool flag9 = this.ThemeName == App.Strings.AttributeNames.FishStyleOpposed;
				if (flag9)
				{
					this.PrimaryWeight = 0.3;
					this.SecondaryWeight = 0.3;
					this.LeftSkew = -0.2;
					this.RightSkew = 0.2;
					this.Tilt = 0.2;
				}
				// The flat style changes StartAngle and EndAngle instead of the two weights, so
				// PrimaryWeight keeps its default 0.5.
				bool flag10 = this.ThemeName == App.Strings.AttributeNames.FishStyleFlat;
				if (flag10)
				{
					this.StartAngle = 0.1;
					this.EndAngle = 0.1;
					this.LeftSkew = 0.0;
					this.RightSkew = -0.2;
					this.Tilt = 0.2;
				}
			}
		}
	
		/// <summary>
		/// Starts from the parameterless constructor. Fields not assigned below, such as Title,
		/// ContentSize, Baseline, the lists and arrays other than Weights, keep what that
		/// constructor gave them.
		/// </summary>
		public ChartLayout Duplicate()
		{
			ChartLayout copy = new ChartLayout();
			copy.Preset = this.Preset;
			copy.ThemeName = this.ThemeName;
			copy.ScaleX = this.ScaleX;
			copy.ScaleY = this.ScaleY;
			copy.OffsetX = this.OffsetX;
			copy.Opacity = this.Opacity;
			copy.Columns = this.Columns;
			copy.Rows = this.Rows;
			copy.IsAnimated = this.IsAnimated;
			copy.IsVisible = this.IsVisible;
			copy.Bounds = this.Bounds;
			copy.Alpha = this.Alpha;
			copy.Beta = this.Beta;
			copy.Stride = this.Stride;
			copy.Depth = this.Depth;
			copy.Precision = this.Precision;
			copy.Capacity = this.Capacity;
			copy.Margin = this.Margin;
			copy.Limit = this.Limit;
			copy.MarkerSize = this.MarkerSize;
			copy.Ratio = this.Ratio;
			copy.TickLength = this.TickLength;
			copy.TickGap = this.TickGap;
			copy.LeftSkew = this.LeftSkew;
			copy.PrimaryWeight = this.PrimaryWeight;
			copy.SecondaryWeight = this.SecondaryWeight;
			copy.StartAngle = this.StartAngle;
			copy.StartOffset = this.StartOffset;
			copy.EndAngle = this.EndAngle;
			copy.SweepScale = this.SweepScale;
			copy.InnerRadius = this.InnerRadius;
			copy.OuterRadius = this.OuterRadius;
			copy.LeftInset = this.LeftInset;
			copy.RightInset = this.RightInset;
			copy.TopInset = this.TopInset;
			copy.BottomInset = this.BottomInset;
			copy.GapWidth = this.GapWidth;
			copy.GapOffset = this.GapOffset;
			copy.MinValue = this.MinValue;
			copy.MaxValue = this.MaxValue;
			copy.RightSkew = this.RightSkew;
			copy.Tilt = this.Tilt;
			copy.Jitter = this.Jitter;
			copy.Smoothing = this.Smoothing;
			copy.Damping = this.Damping;
			copy.Friction = this.Friction;
			copy.Tolerance = this.Tolerance;
			copy.Epsilon = this.Epsilon;
			// When the source Weights is null, the copy keeps its freshly computed default weights
			// rather than null.
			bool flag = this.Weights != null;
			if (flag)
			{
				copy.Weights = (double[])this.Weights.Clone();
			}
			bool flag2 = this.FillBrush != null;
			if (flag2)
			{
				// Brush and Pen are WPF Freezables, so Clone gives an independent copy that can be
				// changed without affecting the source.
				copy.FillBrush = this.FillBrush.Clone();
			}
			else
			{
				copy.FillBrush = null;
			}
			bool flag3 = this.StrokePen != null;
			if (flag3)
			{
				copy.StrokePen = this.StrokePen.Clone();
			}
			else
			{
				copy.StrokePen = null;
			}
			return copy;
		}
	
		public Routing.RouteProfile Origin;
	
		/// <summary>
		/// Read by ApplyPresetDefaults only during construction; changing it afterwards does not
		/// reapply any preset values.
		/// </summary>
		public Presentation.Filters.FilterMode Preset;
	
		public List<BoardLayout.ClipControl> Labels;
	
		public List<Rendering.Brushes.BrushHolder> Segments;
	
		public List<Rendering.Brushes.BrushHolder> SecondarySegments;
	
		public List<BoardLayout.ClipControl> SecondaryLabels;
	
		/// <summary>
		/// Compared by string equality with the Fish style names in ApplyPresetDefaults.
		/// </summary>
		public string ThemeName;
	
		public string Title;
	
		public Brush FillBrush;
	
		public Pen StrokePen;
	
		public Size ContentSize;
	
		/// <summary>
		/// The constructors that take a size set it to start at 0,0 with that width and height.
		/// </summary>
		public Rect Bounds;
	
		public bool IsAnimated;
	
		public bool IsVisible;
	
		public Point Offset;
	
		public Size MarkerSize;
	
		public double RowHeight;
	
		public double TickLength;
	
		public double TickGap;
	
		public double StartAngle;
	
		public double StartOffset;
	
		public double EndAngle;
	
		public double SweepScale;
	
		public double InnerRadius;
	
		public double OuterRadius;
	
		public double LeftInset;
	
		public double RightInset;
	
		public double TopInset;
	
		public double BottomInset;
	
		public double GapWidth;
	
		public double GapOffset;
	
		public double PrimaryWeight;
	
		public double SecondaryWeight;
	
		public double MinValue;
	
		public double MaxValue;
	
		public bool HasLegend;
	
		public bool ShowGrid;
	
		public double LeftSkew;
	
		public double RightSkew;
	
		public double Tilt;
	
		public double Baseline;
	
		public double Opacity;
	
		public int Rows;
	
		public int Columns;
	
		public int MaxRows;
	
		public double Ratio;
	
		public double Threshold;
	
		public double Shift;
	
		public double Scale;
	
		public double Jitter;
	
		public double Smoothing;
	
		public double Damping;
	
		public double Friction;
	
		/// <summary>
		/// Default 0.1; the ChainLinks, YingyangLinks and vLinks presets each assign their own
		/// value.
		/// </summary>
		public double Tolerance;
	
		/// <summary>
		/// Default 0.005; the link presets override it together with Tolerance.
		/// </summary>
		public double Epsilon;
	
		public double Curvature;
	
		public double Bias;
	
		public double Sharpness;
	
		public double Falloff;
	
		public double Ripple;
	
		public double Wobble;
	
		public int Lanes;
	
		public double Ceiling;
	
		public double Floor;
	
		public bool IsReversed;
	
		public double ScaleX;
	
		public double ScaleY;
	
		public double OffsetX;
	
		/// <summary>
		/// Eight entries as built in InitializeDefaults. Duplicate clones the array, so the copy
		/// and the source never share it.
		/// </summary>
		public double[] Weights;
	
		public List<Point> Vertices;
	
		public int Density;
	
		public int Repeats;
	
		public int Stride;
	
		public int Depth;
	
		public int Sections;
	
		public int Cursor;
	
		public int Ordinal;
	
		public int Rank;
	
		public int Gutter;
	
		public int Padding;
	
		public bool IsLocked;
	
		public bool IsSelected;
	
		public int Precision;
	
		public int Capacity;
	
		public int Margin;
	
		public int Limit;
	
		public double Alpha;
	
		public double Beta;
	
		public double Gamma;
	
		public Motion.Interpolation Interpolator;
	
		public bool[] Flags;
	
		public string[] Captions;
	
		public string[] Keys;
	
		public int[] Counts;
	
		public List<IntPtr> Handles;
	
		public List<Brush> Brushes;
	
		public List<Pen> Pens;
	}
}
