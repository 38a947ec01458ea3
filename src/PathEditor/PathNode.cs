/*
 * Wraps a WPF Path shape as an editable path element. The path-taking constructor cleans up the
 * first figure's points, shifts all geometry so its bounds start at (0,0), and moves the Canvas
 * position by the same amount before styling the stroke. ReadAttributes fills settings from an XML
 * node. BuildShape later uses those settings to rebuild the Path, pick Kind from Mode and fold the
 * angle variances into the overrides. SetValue and the Get*Value methods expose a few settings by
 * property key. Both constructors reset the fields and call InitializeDefaults before touching
 * geometry, and both clone methods start from the parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using PathElements;
using PathGeometries;

namespace PathEditor
{
    internal class PathNode : PathElement
    {
		public string Mode;
        public string Label;		
        
        public bool IsLocked;
        public System.Windows.Point[] Anchors;
        public int EndStyle;
        public bool IsDirty;
        public bool IsSelected;
        public bool IsDegenerate;
        public bool IsExpanded;
        public bool IsVisible;
        public bool IsFlipped;
        public bool IsGrouped;
        public System.Windows.Controls.TreeViewItem TreeItem;
        /// <summary>
        /// Both constructors start this at -1.
        /// </summary>
        public int SelectedIndex;
        private double offset;

		public System.Windows.Shapes.Path Shape;
        /// <summary>
        /// Null until GetPoints runs, which replaces the array on every call that does not return
        /// early.
        /// </summary>
        public System.Windows.Point[] FlattenedPoints;
        /// <summary>
        /// Defaults come from InitializeDefaults (5, 0.75, 0.2, 0.2). SetValue and GetDoubleValue
        /// read and write these four by property key.
        /// </summary>
        public double Padding;        
        public double Opacity;        
        public double Tolerance;        
        public double Tension;        

        public bool IsSmooth;
        public bool IsReadOnly;	

		/// <summary>
		/// Builds a placeholder node: its geometry is a figure with one line segment to (100,100)
		/// plus a 20-unit circle centred there, stroked black and filled red.
		/// </summary>
		public PathNode()
		{
			Label = null;
			IsLocked = false; 
			Anchors = null;
			EndStyle = 0;   
			IsDirty = false; IsSelected = false; IsDegenerate = false; IsExpanded = false; IsVisible = false; IsFlipped = false; IsGrouped = false; TreeItem = null;
			SelectedIndex = -1;
			offset = 0;
 			IsReadOnly = false;

            // Runs after the flag resets and before the Shape is built. It creates the Segments
            // list and sets the numeric defaults, so anything that reads them must come after this
            // call.
            InitializeDefaults();  
			Shape = new System.Windows.Shapes.Path();
 			PathData = new System.Windows.Media.PathGeometry();
 			// Shape.Data and PathData refer to the same geometry, so figures added below appear in
 			// the shape.
 			Shape.Data = PathData;   
            System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
 			figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(100, 100), true));
			PathData.Figures.Add(figure);
            System.Windows.Media.EllipseGeometry ellipse = new System.Windows.Media.EllipseGeometry(new System.Windows.Point(100, 100), 20, 20);
            PathData.AddGeometry(ellipse);	          
			Shape.Stroke = System.Windows.Media.Brushes.Black;
			Shape.Fill = System.Windows.Media.Brushes.Red;
		}


		/// <summary>
		/// Adopts an existing Path and normalizes its geometry for Curve and Polyline kinds. It
		/// then moves the geometry to the origin, shifts the Canvas position to compensate and
		/// applies the dashed editor stroke. Any early return marks the node degenerate and leaves
		/// the tag, transform and styling unset.
		/// </summary>
		public PathNode(PathElement.ReportField kind, System.Windows.Shapes.Path path)
		{
			Label = null;
			IsLocked = false; 
			Anchors = null;
			EndStyle = 0;   
			IsDirty = false; IsSelected = false; IsDegenerate = false; IsExpanded = false; IsVisible = false; IsFlipped = false; IsGrouped = false; TreeItem = null;
			SelectedIndex = -1;
			offset = 0;
			IsReadOnly = false;

            InitializeDefaults();    
			Kind = kind;
			Shape = path;
 			// The cast requires path.Data to be a PathGeometry; any other geometry type throws
 			// here.
 			PathData = (System.Windows.Media.PathGeometry)path.Data;

			// Empty bounds mean there is nothing to edit, so the node is flagged and every later
			// step is skipped.
			if (PathData.Bounds.IsEmpty) { IsDegenerate = true; return; }

			if (kind == PathElement.ReportField.Curve)
			{
				// Walks backwards so RemoveAt does not shift figures that have not been checked
				// yet. Only figures with zero or one segment remain, and the code below reads
				// Figures[0].
				for (int index = PathData.Figures.Count - 1; index >= 0; index--)
				{
					if (PathData.Figures[index].Segments.Count > 1)
					{
						PathData.Figures.RemoveAt(index);						
					}
				}	
				System.Windows.Media.PolyQuadraticBezierSegment bezier  =  null;		
				foreach (System.Windows.Media.PathSegment segment in PathData.Figures[0].Segments)
				{
					// remove duplicate points
					if (segment.GetType() == typeof(System.Windows.Media.PolyQuadraticBezierSegment))
					{
                        bezier = (System.Windows.Media.PolyQuadraticBezierSegment)segment;
						System.Windows.Media.PointCollection points = new System.Windows.Media.PointCollection();
						// Seeds the list with the first point, so the loop's first comparison
						// matches and skips it. Each later point is kept only if it differs from
						// the last kept point, so (1,1),(1,1),(2,2) becomes (1,1),(2,2).
						points.Add(bezier.Points[0]);
						foreach (System.Windows.Point point in bezier.Points)
						{
							if ((point.X != points[points.Count - 1].X) || (point.Y != points[points.Count - 1].Y))
							{
								points.Add(point);
							}
						}
						// Drops every leading point equal to the figure's start point. For
						// example, with start (0,0), the points (0,0),(5,5) become (5,5).
						while (points.Count > 0)
						{
							// remove leading segment that connects to bezier start point
							if (points[0] == PathData.Figures[0].StartPoint)
							{
								points.RemoveAt(0);
							}
							else
							{
								break;
							}
						}

						if (points.Count < 1) { IsDegenerate = true; return; }

						// A PolyQuadraticBezierSegment reads its points as control/end pairs. An
						// odd count gets the figure's start point appended, so (5,5),(9,9),(12,0)
						// gains (0,0) as the end of a second curve.
						if (points.Count % 2 != 0)
						{
							points.Add(PathData.Figures[0].StartPoint);  
						}

						bezier.Points = points;
					}
				}
			}
			// Applies the same duplicate and leading-point cleanup to PolyLineSegments. No
			// even-count padding is needed, since each polyline point is its own vertex.
			if (kind == PathElement.ReportField.Polyline)
			{
				foreach (System.Windows.Media.PathSegment segment in PathData.Figures[0].Segments)
				{
					// remove duplicate points
					if (segment.GetType() == typeof(System.Windows.Media.PolyLineSegment))
					{
                        System.Windows.Media.PolyLineSegment polyLine = (System.Windows.Media.PolyLineSegment)segment;
						System.Windows.Media.PointCollection points = new System.Windows.Media.PointCollection();
						points.Add(polyLine.Points[0]);
						foreach (System.Windows.Point point in polyLine.Points)
						{
							if ((point.X != points[points.Count - 1].X) || (point.Y != points[points.Count - 1].Y))
							{
								points.Add(point);
							}
						}
						while (points.Count > 0)
						{
							// remove leading segment that connects to bezier start point
							if (points[0] == PathData.Figures[0].StartPoint)
							{
								points.RemoveAt(0);
							}
							else
							{
								break;
							}
						}

						if (points.Count < 1) { IsDegenerate = true; return; }

						polyLine.Points = points;
					}
				}
			}

			// The Tag links the WPF shape back to this node.
			path.Tag = this;
			path.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
			// RenderTransformOrigin (0.5,0.5) makes scales and rotations in the new transform
			// group act about the shape's centre.
			path.RenderTransform = AnimationTimelines.LayoutHelper.CreateTransformGroup();

			if ((PathData.Bounds.X == 0) && (PathData.Bounds.Y == 0))
			{
				// don't do anything with Canvas Coordinates because nothing has moved
			}
			else
			{
				// Polyline nodes keep their current Canvas position and add the shift on top.
				// Other kinds get the shift itself as their Canvas position. For example, bounds
				// at (30,40) with Left 10 give Left 40 for a polyline and Left 30 otherwise.
				if (kind == PathElement.ReportField.Polyline)
				{
                    double left = System.Windows.Controls.Canvas.GetLeft(path);
                    double top = System.Windows.Controls.Canvas.GetTop(path);

                    System.Windows.Point shift = TranslateToOrigin();
 
                    System.Windows.Controls.Canvas.SetLeft(path, left + shift.X);
                    System.Windows.Controls.Canvas.SetTop(path, top + shift.Y);					
				}
				else
				{
                    System.Windows.Point shift = TranslateToOrigin();

                    System.Windows.Controls.Canvas.SetLeft(path, shift.X);
                    System.Windows.Controls.Canvas.SetTop(path, shift.Y);				
				}
			}

			// The translation does not change the bounds' size, so the shape is sized to the
			// geometry's width and height after the shift.
			path.Width = PathData.Bounds.Width;
			path.Height = PathData.Bounds.Height;
			path.Stroke = new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor);
            path.StrokeThickness = 2;
            path.StrokeDashCap = System.Windows.Media.PenLineCap.Round;
            // A 2,2 dash array with round caps draws the outline as an evenly dashed line in the
            // editor's icon colour.
            System.Windows.Media.DoubleCollection dashes = new System.Windows.Media.DoubleCollection();
			dashes.Add(2);
			dashes.Add(2);
			path.StrokeDashArray = dashes;

			// erase any ellipse figures
            System.Windows.Media.PathFigure figure;
			// The loop stops above index 0, so the first figure is never removed even if it is
			// filled and starts with a BezierSegment.
			for (int index = PathData.Figures.Count - 1; index > 0; index--)
			{
				figure = PathData.Figures[index];
				if ((figure.IsFilled) && (figure.Segments.Count > 0) && (figure.Segments[0].GetType() == typeof(System.Windows.Media.BezierSegment)))
				{					
					PathData.Figures.Remove(figure);					
				}
			}
		}

		/// <summary>
		/// Shared setup for both constructors: it gives every node a fresh Segments list, a sample
		/// count of 20, the padding/opacity/tolerance/tension defaults, no smoothing, no angle
		/// override and the default style key.
		/// </summary>
		void InitializeDefaults()
		{
            Segments = new System.Collections.Generic.List<SegmentRecord>();

            SampleCount = 20;
            Padding = 5;
            Opacity = 0.75;
            Tolerance = 0.2;
            Tension = 0.2;

            IsSmooth = false;
            HasAngleOverride = false;
 			StyleKey = App.Strings.AttributeNames.DefaultStyle;
		}

		/// <summary>
		/// Copies recognised XML attributes into node settings. Unrecognised names are ignored, and
		/// a name that appears twice takes its last value.
		/// </summary>
		public void ReadAttributes(System.Xml.XmlNode node)
		{
			foreach (System.Xml.XmlAttribute attribute in node.Attributes)
			{
 				if(attribute.Name == App.Strings.AttributeNames.SampleCount)
 				{
 					SampleCount = AnimationTimelines.LayoutHelper.ParseInt(attribute.Value); 
				}
 				if(attribute.Name == App.Strings.AttributeNames.Angle1)
 				{
 					Angle1 = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}
 				if(attribute.Name == App.Strings.AttributeNames.Angle2)
 				{
 					Angle2 = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}
 				if(attribute.Name == App.Strings.AttributeNames.Angle1Variance)
 				{
 					Angle1Variance = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}			
 				if(attribute.Name == App.Strings.AttributeNames.Angle2Variance)
 				{
 					Angle2Variance = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}		

 				if(attribute.Name == App.Strings.AttributeNames.Radius)
 				{
 					Radius = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}	

 				if(attribute.Name == App.Strings.AttributeNames.RadiusX)
 				{
 					RadiusX = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}	
 				if(attribute.Name == App.Strings.AttributeNames.RadiusY)
 				{
 					RadiusY = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}	
 				if(attribute.Name == App.Strings.AttributeNames.Blue)
 				{
 					Blue = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}			
				if(attribute.Name == App.Strings.AttributeNames.Calibration)
 				{
 					Calibration = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}		

 				if(attribute.Name == App.Strings.AttributeNames.ReducedOrder)
 				{
 					ReducedOrder = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}		
 				if(attribute.Name == App.Strings.AttributeNames.Red)
 				{
 					Red = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}	

 				// Setting either override also sets HasAngleOverride, which makes BuildShape
 				// subtract the matching variance later.
 				if(attribute.Name == App.Strings.AttributeNames.Angle1Override)
 				{
 					Angle1Override = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
 					HasAngleOverride = true;
				}		
 				if(attribute.Name == App.Strings.AttributeNames.Angle2Override)
 				{
 					Angle2Override = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
 					HasAngleOverride = true;
				}		
 				if(attribute.Name == App.Strings.AttributeNames.PivotX)
 				{
 					PivotPoint.X = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}	
 				if(attribute.Name == App.Strings.AttributeNames.PivotY)
 				{
 					PivotPoint.Y = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}		
 				if(attribute.Name == App.Strings.AttributeNames.LocusX)
 				{
 					LocusPoint.X = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}	
 				if(attribute.Name == App.Strings.AttributeNames.LocusY)
 				{
 					LocusPoint.Y = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}		
 				if(attribute.Name == App.Strings.AttributeNames.OriginX)
 				{
 					OriginPoint.X = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}	
 				if(attribute.Name == App.Strings.AttributeNames.OriginY)
 				{
 					OriginPoint.Y = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}		
 				if(attribute.Name == App.Strings.AttributeNames.ExtentX)
 				{
 					ExtentPoint.X = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}	
 				if(attribute.Name == App.Strings.AttributeNames.ExtentY)
 				{
 					ExtentPoint.Y = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value); 
				}		

 				if(attribute.Name == App.Strings.AttributeNames.RowCount)
 				{
 					RowCount = AnimationTimelines.LayoutHelper.ParseInt(attribute.Value); 
				}	
 				if(attribute.Name == App.Strings.AttributeNames.ColumnCount)
 				{
 					ColumnCount = AnimationTimelines.LayoutHelper.ParseInt(attribute.Value); 
				}
 				if(attribute.Name == App.Strings.AttributeNames.LayerIndex)
 				{
 					LayerIndex = AnimationTimelines.LayoutHelper.ParseInt(attribute.Value);
				}

 				if(attribute.Name == App.Strings.AttributeNames.Title)
 				{
 					Title = AnimationTimelines.LayoutHelper.ParseText(attribute.Value); 
				}
 				if(attribute.Name == App.Strings.AttributeNames.Caption)
 				{
 					Caption = AnimationTimelines.LayoutHelper.ParseText(attribute.Value);
				}
 				if(attribute.Name == App.Strings.AttributeNames.Category)
 				{
 					Category = AnimationTimelines.LayoutHelper.ParseText(attribute.Value);
				}
 				if(attribute.Name == App.Strings.AttributeNames.Notes)
 				{
 					Notes = AnimationTimelines.LayoutHelper.ParseText(attribute.Value);
				}
 				if(attribute.Name == App.Strings.AttributeNames.Group)
 				{
 					Group = AnimationTimelines.LayoutHelper.ParseText(attribute.Value);
				}

 				// Long and short spellings map to the same mode. A value matching none of the
 				// names leaves LineMode as it was.
 				if(attribute.Name == App.Strings.AttributeNames.LineMode)
 				{
 					if(attribute.Value == App.Strings.AttributeNames.LineSolid)
 					{
						LineMode = App.Tree.ItemKind.ItemMode.Solid;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.LineDashed)
 					{
						LineMode = App.Tree.ItemKind.ItemMode.Dashed;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.LineDotted)
 					{
						LineMode = App.Tree.ItemKind.ItemMode.Dotted;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.LineCustom)
 					{
						LineMode = App.Tree.ItemKind.ItemMode.Custom;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.LineSolidShort)
 					{
						LineMode = App.Tree.ItemKind.ItemMode.Solid;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.LineDashedShort)
 					{
						LineMode = App.Tree.ItemKind.ItemMode.Dashed;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.LineDottedShort)
 					{
						LineMode = App.Tree.ItemKind.ItemMode.Dotted;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.Caption)
 					{
						LineMode = App.Tree.ItemKind.ItemMode.Custom;
					}
				}

 				// A value matching none of the listed names leaves FillStyle unchanged.
 				if(attribute.Name == App.Strings.AttributeNames.FillStyle)
 				{
 					if(attribute.Value == App.Strings.AttributeNames.FillNone)
 					{
						FillStyle = App.Tree.ItemKind.FillMode.None;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.FillPattern)
 					{
						FillStyle = App.Tree.ItemKind.FillMode.Pattern;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.FillGradient)
 					{
						FillStyle = App.Tree.ItemKind.FillMode.Gradient;
 					}
 					if(attribute.Value == App.Strings.AttributeNames.Caption)
 					{ 
						FillStyle = App.Tree.ItemKind.FillMode.Solid;
					}
				}
				if(attribute.Name == App.Strings.AttributeNames.EndStyle)
 				{
					EndStyle = AnimationTimelines.LayoutHelper.ParseInt(attribute.Value);
				}
 				if(attribute.Name == App.Strings.AttributeNames.GroupIndex)
 				{
 					GroupIndex = AnimationTimelines.LayoutHelper.ParseInt(attribute.Value); 
				}		

				// Mode is stored as raw text. BuildShape turns it into a Kind, and a node without
				// this attribute keeps Mode null.
				if(attribute.Name == App.Strings.AttributeNames.Mode)
 				{
 					Mode = attribute.Value;
				}			
			}
		}

		/// <summary>
		/// Rebuilds the Shape from the stored PathData, position and transform markup, then derives
		/// Kind from Mode. The new Shape is built even when Mode is null; only the Kind mapping and
		/// angle handling are skipped in that case, and the method returns false.
		/// </summary>
		public bool BuildShape()
		{
            ResetParameters();

            object parsed;

			if (PathData != null)
			{
				// A new Path replaces the old one, so any element still holding the previous Shape
				// no longer reflects this node.
				Shape = new System.Windows.Shapes.Path();
				Shape.Tag = this;
				Shape.Data = PathData;
				Shape.Stroke = new System.Windows.Media.SolidColorBrush(App.Tree.ItemKind.IconColor);
				Shape.StrokeThickness = 2;
				Shape.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
				// A NaN coordinate leaves that Canvas attached property unset on the new shape.
				if (!double.IsNaN(Position.X)) { System.Windows.Controls.Canvas.SetLeft(Shape, Position.X); }
				if (!double.IsNaN(Position.Y)) { System.Windows.Controls.Canvas.SetTop(Shape, Position.Y); }
				
				// The markup is parsed only if IsTransformMarkup accepts it. Even then, only a
				// TransformGroup result is applied; any other parsed type leaves the default
				// render transform.
				if ((TransformXaml != null) && IsTransformMarkup(TransformXaml))
				{
                    parsed = System.Windows.Markup.XamlReader.Parse(TransformXaml);

					if ((parsed != null) && (parsed.GetType() == typeof(System.Windows.Media.TransformGroup)))
					{
                        System.Windows.Media.TransformGroup transformGroup = (System.Windows.Media.TransformGroup)parsed;
                        Shape.RenderTransform = transformGroup;
                    }
				}
                Shape.Width = PathData.Bounds.Width;
				Shape.Height = PathData.Bounds.Height;
			}

			if (Mode == null)
			{
				return false;
			}

			// The Mode checks are independent ifs, not else-ifs, so a later match overrides an
			// earlier one. A circle copies Radius into both RadiusX and RadiusY.
			if (Mode == App.Strings.AttributeNames.Circle) { Kind = PathElement.ReportField.Ellipse; RadiusX = Radius; RadiusY = Radius; }
			if (Mode == App.Strings.AttributeNames.EllipseShape) { Kind = PathElement.ReportField.Ellipse; }
			if (Mode == App.Strings.AttributeNames.LineShape) { Kind = PathElement.ReportField.Line; }
			if ((Mode == App.Strings.AttributeNames.PolygonShape) || (Mode == TextCatalog.GetString(39846))) { Kind = PathElement.ReportField.Polygon; }
			if (Mode == App.Strings.AttributeNames.ArcShape) { Kind = PathElement.ReportField.Arc; }
			if (Mode == App.Strings.AttributeNames.RectangleShape) { Kind = PathElement.ReportField.Rectangle; }
			if (Mode == App.Strings.AttributeNames.EllipseShape2) { Kind = PathElement.ReportField.Ellipse; }
			if (Mode == App.Strings.AttributeNames.LineShape2) { Kind = PathElement.ReportField.Line; }
			if ((Mode == App.Strings.AttributeNames.PolygonShape2)) { Kind = PathElement.ReportField.Polygon; }
			if (Mode == App.Strings.AttributeNames.ArcShape2) { Kind = PathElement.ReportField.Arc; }
			if (Mode == App.Strings.AttributeNames.RectangleShape2) { Kind = PathElement.ReportField.Rectangle; }

			// For example, Angle1Override 90 with Angle1Variance 10 becomes 80. The variances are
			// then zeroed, so a second BuildShape call subtracts nothing more.
			if (HasAngleOverride) // translate because we overrode angle parameters
			{
				Angle1Override -= Angle1Variance;
				Angle2Override -= Angle2Variance;
			}
			Angle1Variance = 0;
			Angle2Variance = 0;

			Smoothing = 0;								
			Inset = 0;	
			return true;
		}

		/// <summary>
		/// Walks the XAML node stream with WPF's schema context and rejects the markup as soon as
		/// any object element has an unresolved type, or a type that is neither a Transform
		/// subclass nor a TransformCollection. TransformGroup derives from Transform, so group
		/// markup passes. Members and values are not checked; only object types are.
		/// </summary>
		private static bool IsTransformMarkup(string xaml)
		{
			System.Xaml.XamlSchemaContext context = System.Windows.Markup.XamlReader.GetWpfSchemaContext();
			using (System.Xaml.XamlXmlReader reader = new System.Xaml.XamlXmlReader(new System.IO.StringReader(xaml), context))
			{
				while (reader.Read())
				{
					if (reader.NodeType == System.Xaml.XamlNodeType.StartObject)
					{
						Type type = (reader.Type != null) ? reader.Type.UnderlyingType : null;
						if ((type == null) || !(typeof(System.Windows.Media.Transform).IsAssignableFrom(type) || (type == typeof(System.Windows.Media.TransformCollection))))
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		///
		///    translate a locus pack to origin
		///
		System.Windows.Point TranslateToOrigin()
		{
			// The offsets are captured before any point moves, because moving points changes
			// PathData.Bounds.
			double offsetX = PathData.Bounds.X; 
			double offsetY = PathData.Bounds.Y;

			foreach (System.Windows.Media.PathFigure figure in PathData.Figures)
			{
                figure.StartPoint = new System.Windows.Point(figure.StartPoint.X - offsetX, figure.StartPoint.Y - offsetY);
                // Only PolyLine, PolyQuadraticBezier, Line, QuadraticBezier and Bezier segments
                // are shifted; other segment types keep their coordinates.
                foreach (System.Windows.Media.PathSegment segment in figure.Segments)
				{
					if (segment.GetType() == typeof(System.Windows.Media.PolyLineSegment))
					{
                        System.Windows.Media.PolyLineSegment polyLine = (System.Windows.Media.PolyLineSegment)segment;
						for (int index = 0; index < polyLine.Points.Count; index++)
						{
							// The point collection is rewritten in place. For example, with bounds
							// at (30,40), the point (35,50) becomes (5,10).
							polyLine.Points[index] = new System.Windows.Point(polyLine.Points[index].X - offsetX, polyLine.Points[index].Y - offsetY);
						}
					}
					if (segment.GetType() == typeof(System.Windows.Media.PolyQuadraticBezierSegment))
					{
                        System.Windows.Media.PolyQuadraticBezierSegment polyBezier = (System.Windows.Media.PolyQuadraticBezierSegment)segment;
						for (int index = 0; index < polyBezier.Points.Count; index++)
						{
							polyBezier.Points[index] = new System.Windows.Point(polyBezier.Points[index].X - offsetX, polyBezier.Points[index].Y - offsetY);
						}
					}
					if (segment.GetType() == typeof(System.Windows.Media.LineSegment))
					{
                        System.Windows.Media.LineSegment line = (System.Windows.Media.LineSegment)segment;						
						line.Point = new System.Windows.Point(line.Point.X - offsetX, line.Point.Y - offsetY);
					}
					if (segment.GetType() == typeof(System.Windows.Media.QuadraticBezierSegment))
					{
                        System.Windows.Media.QuadraticBezierSegment quadratic = (System.Windows.Media.QuadraticBezierSegment)segment;
                        quadratic.Point1 = new System.Windows.Point(quadratic.Point1.X - offsetX, quadratic.Point1.Y - offsetY);
						quadratic.Point2 = new System.Windows.Point(quadratic.Point2.X - offsetX, quadratic.Point2.Y - offsetY);
					}
					if (segment.GetType() == typeof(System.Windows.Media.BezierSegment))
					{
                        System.Windows.Media.BezierSegment cubic = (System.Windows.Media.BezierSegment)segment;
                        cubic.Point1 = new System.Windows.Point(cubic.Point1.X - offsetX, cubic.Point1.Y - offsetY);
						cubic.Point2 = new System.Windows.Point(cubic.Point2.X - offsetX, cubic.Point2.Y - offsetY);
						cubic.Point3 = new System.Windows.Point(cubic.Point3.X - offsetX, cubic.Point3.Y - offsetY);
					}
				}
			}

            // Returns the amount subtracted, (30,40) in the example above, so the caller can move
            // the Canvas position by the same distance.
            return new System.Windows.Point(offsetX, offsetY);
 		}

		public System.Windows.Point[] GetPoints()
		{
			// A sample count below 1 returns null and leaves FlattenedPoints as it was.
			if (SampleCount < 1) { return null; }

            PathGeometry2 sampler = new PathGeometry2(this);
			FlattenedPoints = sampler.SampledPoints.ToArray();

			return FlattenedPoints;
		}

 		/// <summary>
 		/// Dispatches on the runtime type of value: bool, string and double are handled, and values
 		/// of any other type, such as an int, are ignored. A key that does not match the value's
 		/// type also does nothing.
 		/// </summary>
 		public void SetValue(App.Tree.ItemKind.ClipDirection property, object value)  
		{
			if (value == null) { return; }

			if (value.GetType() == typeof(bool))
			{
                bool flag = (bool)value;
				if (property == App.Tree.ItemKind.ClipDirection.Smooth) { IsSmooth = flag; }
			}
			if (value.GetType() == typeof(string))
			{
                string text = (string)value;
				if (property == App.Tree.ItemKind.ClipDirection.Mode)
				{					
					// The text is compared with the lookup result for each mode name; text that
					// matches none of them leaves LineMode unchanged.
					if ((text == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.LineNone))) { LineMode = App.Tree.ItemKind.ItemMode.None; }
					if ((text == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.LineCustom))) { LineMode = App.Tree.ItemKind.ItemMode.Custom; }
					if ((text == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.LineSolid))) { LineMode = App.Tree.ItemKind.ItemMode.Solid; }
				}
				if (property == App.Tree.ItemKind.ClipDirection.Style) { StyleKey = text; }
			}

			if (value.GetType() == typeof(double))
			{
                double number = (double)value;
				// The cast truncates, so 20.9 sets SampleCount to 20.
				if (property == App.Tree.ItemKind.ClipDirection.SampleCount) { SampleCount = (int)number; }

				if (property == App.Tree.ItemKind.ClipDirection.Padding) { Padding = number; }
				if (property == App.Tree.ItemKind.ClipDirection.Opacity) { Opacity = number; }
				if (property == App.Tree.ItemKind.ClipDirection.Tolerance) { Tolerance = number; }
				if (property == App.Tree.ItemKind.ClipDirection.Tension) { Tension = number; }
			}
		}

		/// <summary>
		/// Smooth is the only boolean key; every other key returns false.
		/// </summary>
		public bool GetBoolValue(App.Tree.ItemKind.ClipDirection property)
		{
			if (property == App.Tree.ItemKind.ClipDirection.Smooth) { return IsSmooth; }
			return false;
		}

		/// <summary>
		/// Unknown keys return 0, which cannot be told apart from a setting that is actually 0.
		/// </summary>
		public double GetDoubleValue(App.Tree.ItemKind.ClipDirection property)
		{
			if (property == App.Tree.ItemKind.ClipDirection.SampleCount) { return SampleCount; }

			if (property == App.Tree.ItemKind.ClipDirection.Padding) { return Padding; }
			if (property == App.Tree.ItemKind.ClipDirection.Tolerance) { return Tolerance; }
			if (property == App.Tree.ItemKind.ClipDirection.Tension) { return Tension; }
			if (property == App.Tree.ItemKind.ClipDirection.Opacity) { return Opacity; }

			return 0;
		}

		public string GetStringValue(App.Tree.ItemKind.ClipDirection property)
		{
			// Only None, Custom and Solid line modes have a string form. Other modes, and keys
			// other than Mode and Style, return null.
			if (property == App.Tree.ItemKind.ClipDirection.Mode)
			{
				if (LineMode == App.Tree.ItemKind.ItemMode.None) { return SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.LineNone); }
				if (LineMode == App.Tree.ItemKind.ItemMode.Custom) { return SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.LineCustom); }
				if (LineMode == App.Tree.ItemKind.ItemMode.Solid) { return SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.LineSolid); }
			}
			if (property == App.Tree.ItemKind.ClipDirection.Style) { return StyleKey; }

			return null;
		}

		public double ReadDoubleProperty(System.Windows.DependencyProperty property)
		{
			double value = 0;
			return value; // always 0
		}

		/// <summary>
		/// Starts from the parameterless constructor, so the placeholder geometry and default
		/// settings are built and then partly overwritten. Among the node's settings, only Key and
		/// Position are copied here.
		/// </summary>
		public PathNode CloneDeep()
		{
			PathNode copy = new PathNode();

            copy.Key = Key;
            copy.Position = Position;
            copy.Shape = new System.Windows.Shapes.Path();
			if (PathData != null && Shape != null)
			{
				// The source's RenderTransform becomes the new geometry's Transform, while the
				// copy's shape gets a fresh transform group.
				copy.PathData = new System.Windows.Media.PathGeometry(PathData.Figures, System.Windows.Media.FillRule.EvenOdd, Shape.RenderTransform);				
                copy.Shape.RenderTransform = AnimationTimelines.LayoutHelper.CreateTransformGroup();
                copy.Shape.RenderTransformOrigin = new System.Windows.Point(Shape.RenderTransformOrigin.X, Shape.RenderTransformOrigin.Y);
				// Freezable Clone gives the copy its own stroke brush and dash array, so later
				// changes to either shape's stroke do not affect the other.
				copy.Shape.Stroke = Shape.Stroke.Clone();				
				copy.Shape.StrokeDashArray = Shape.StrokeDashArray.Clone();
				copy.Shape.StrokeThickness = Shape.StrokeThickness;
				copy.Shape.Data = copy.PathData;				
			}
			else
			{
				// When the source has no geometry or shape, the copy's shape shows an empty
				// PathGeometry.
				copy.Shape.Data = new System.Windows.Media.PathGeometry();
			}
			return copy;
		}

		/// <summary>
		/// Copies the geometry and stroke like CloneDeep, but keeps a clone of the source's render
		/// transform on the shape. It also copies Kind, SampleCount, LineMode, Key and Radius,
		/// though not Position.
		/// </summary>
		public PathNode CloneShallow()
		{
			PathNode copy = new PathNode();

			copy.Shape = new System.Windows.Shapes.Path();
			if (PathData != null && Shape != null)
			{
				copy.PathData = new System.Windows.Media.PathGeometry(PathData.Figures, System.Windows.Media.FillRule.EvenOdd, Shape.RenderTransform);				
				// The render transform is cloned so that editing the copy's transform does not
				// move the source shape.
				copy.Shape.RenderTransform = Shape.RenderTransform.Clone();
				copy.Shape.RenderTransformOrigin = Shape.RenderTransformOrigin;
				copy.Shape.Stroke = Shape.Stroke.Clone();				
				copy.Shape.StrokeDashArray = Shape.StrokeDashArray.Clone();
				copy.Shape.StrokeThickness = Shape.StrokeThickness;
				copy.Shape.Data = copy.PathData;				
			}
			else
			{
				copy.Shape.Data = new System.Windows.Media.PathGeometry();
			}
			copy.Kind = Kind;
            copy.SampleCount = SampleCount;
            copy.LineMode = LineMode;
            copy.Key = Key;
			copy.Radius = Radius;
			return copy;
        }
    }
}
