/*
 * Builds a fixed catalog of WPF gradient shape definitions, each made of a primary and a secondary
 * pen-and-brush pair, numbered 1 to 43 under the Gradient category. InitializeShapes fills
 * BaseShapes in index order through helpers that build gradient stop collections, wrap them in
 * diagonal or radial brushes and attach tag arrays. It then builds RenderedShapes with one Render
 * result per base shape. GetVisibleShapes and GetShapesByTag read only RenderedShapes, so
 * InitializeShapes must run first. Calling it again replaces both static lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using App.Strings;
using Rendering.PenStyles;

namespace GradientPalette
{
    internal class ShapeCatalog
    {
        /// <summary>
        /// Shared catalog state; the Add helpers append here, so it must be assigned before they
        /// run.
        /// </summary>
        public static List<ShapeDefinition> BaseShapes;
        public static List<ShapeDefinition> RenderedShapes;

        /// <summary>
        /// Indexes are unique across the catalog: 1 to 3 direct, 4 to 11 glow, 12 to 21 shaded, 22
        /// to 31 layered, 32 to 37 spots, 38 to 43 lines.
        /// </summary>
        public static void InitializeShapes()
        {
            // A null pen is passed wherever an entry carries only a fill brush.
            Pen noPen = null;
            BaseShapes = new List<ShapeDefinition>();

            // Shapes 1 to 3 are built directly rather than through CreateTaggedShape, so this
            // method assigns no Tags to them.
            BaseShapes.Add(new ShapeDefinition(AttributeNames.Gradient, 1,
                new PenDescriptor(new Pen(Brushes.Black, 2d), new SolidColorBrush(Colors.Yellow)),
                new PenDescriptor(new Pen(Brushes.White, 2d), new SolidColorBrush(Colors.Green))));
            BaseShapes.Add(new ShapeDefinition(AttributeNames.Gradient, 2,
                new PenDescriptor(noPen, new LinearGradientBrush(Colors.Black, Colors.White, new Point(0d, 0d), new Point(1d, 1d))),
                new PenDescriptor(noPen, new LinearGradientBrush(Colors.Black, Colors.Red, new Point(0d, 0d), new Point(1d, 1d)))));
            BaseShapes.Add(new ShapeDefinition(AttributeNames.Gradient, 3,
                new PenDescriptor(noPen, new RadialGradientBrush(Colors.Black, Colors.White)),
                new PenDescriptor(noPen, new RadialGradientBrush(Colors.White, Colors.Blue))));

            // Each call adds two shapes, at the given index and the next one, which is why the
            // indexes step by 2. Only the call for 6 passes true, so only shape 7's radial
            // secondary carries its own Glow tag.
            AddGlowPair(4, Colors.Firebrick, Color.FromArgb(150, 200, 0, 0), Color.FromArgb(255, 255, 0, 0), Color.FromArgb(100, 255, 100, 100), false);
            AddGlowPair(6, Colors.Black, Color.FromArgb(150, 0, 0, 200), Color.FromArgb(255, 0, 0, 255), Color.FromArgb(100, 100, 100, 255), true);
            AddGlowPair(8, Colors.ForestGreen, Color.FromArgb(100, 0, 200, 0), Color.FromArgb(255, 0, 200, 0), Color.FromArgb(150, 100, 255, 100), false);
            AddGlowPair(10, Colors.OrangeRed, Color.FromArgb(100, 200, 200, 0), Colors.Gold, Color.FromArgb(150, 255, 255, 100), false);

            // One light pen and one dark pen instance are shared by every shaded and layered
            // shape.
            Pen lightPen = new Pen(new SolidColorBrush(Colors.White), 0.1);
            Pen darkPen = new Pen(new SolidColorBrush(Colors.Black), 1d);

            AddShadedPair(12, Color.FromRgb(127, 127, 127), lightPen, darkPen);
            AddShadedPair(14, Color.FromRgb(255, 127, 127), lightPen, darkPen);
            AddShadedPair(16, Color.FromRgb(127, 255, 127), lightPen, darkPen);
            AddShadedPair(18, Color.FromRgb(127, 127, 255), lightPen, darkPen);
            AddShadedPair(20, Color.FromRgb(255, 255, 127), lightPen, darkPen);

            // One array is passed to all five layered pairs. CreateTaggedShape clones it per
            // shape, so editing one shape's Tags leaves the others alone.
            string[] layeredTags =
            {
                AttributeNames.Halo,
                AttributeNames.Ring,
                AttributeNames.Flare,
                AttributeNames.Burst,
                AttributeNames.Beam,
                AttributeNames.Spark,
                AttributeNames.Aura,
                AttributeNames.Layer
            };
            AddLayeredPair(22, Colors.Black, Color.FromRgb(200, 0, 0), Color.FromArgb(255, 100, 0, 0), Color.FromRgb(255, 100, 100), lightPen, darkPen, layeredTags);
            AddLayeredPair(24, Colors.Black, Color.FromRgb(0, 0, 200), Color.FromArgb(255, 0, 0, 100), Color.FromRgb(100, 100, 255), lightPen, darkPen, layeredTags);
            AddLayeredPair(26, Colors.Black, Color.FromRgb(0, 200, 0), Color.FromArgb(255, 0, 100, 0), Color.FromRgb(100, 255, 100), lightPen, darkPen, layeredTags);
            AddLayeredPair(28, Colors.OrangeRed, Color.FromRgb(200, 200, 0), Colors.Gold, Color.FromRgb(255, 255, 100), lightPen, darkPen, layeredTags);
            AddLayeredPair(30, Colors.SpringGreen, Color.FromRgb(0, 200, 200), Colors.SteelBlue, Color.FromRgb(100, 255, 255), lightPen, darkPen, layeredTags);

            // Each spot and line call passes one opaque colour plus a single index, adding one
            // shape rather than a pair.
            BaseShapes.Add(CreateSpotShape(255, 0, 0, 32));
            BaseShapes.Add(CreateSpotShape(0, 255, 0, 33));
            BaseShapes.Add(CreateSpotShape(0, 0, 255, 34));
            BaseShapes.Add(CreateSpotShape(255, 255, 0, 35));
            BaseShapes.Add(CreateSpotShape(255, 0, 255, 36));
            BaseShapes.Add(CreateSpotShape(0, 255, 255, 37));
            BaseShapes.Add(CreateLineShape(255, 0, 0, 38));
            BaseShapes.Add(CreateLineShape(0, 255, 0, 39));
            BaseShapes.Add(CreateLineShape(0, 0, 255, 40));
            BaseShapes.Add(CreateLineShape(255, 255, 0, 41));
            BaseShapes.Add(CreateLineShape(255, 0, 255, 42));
            BaseShapes.Add(CreateLineShape(0, 255, 255, 43));

            // Must run last so that RenderedShapes matches the complete BaseShapes list, one entry
            // per base shape in the same order.
            BuildRenderedShapes();
        }

        private static void BuildRenderedShapes()
        {
            // The list is rebuilt from scratch rather than appended to, so repeated initialization
            // does not duplicate entries.
            RenderedShapes = new List<ShapeDefinition>();
            foreach (ShapeDefinition shape in BaseShapes)
            {
                RenderedShapes.Add(shape.Render());
            }
        }

        /// <summary>
        /// Linear search that returns the first shape matching both category and index, or null.
        /// Because indexes are unique here, at most one shape can match.
        /// </summary>
        private static ShapeDefinition FindBaseShape(string category, int index)
        {
            foreach (ShapeDefinition shape in BaseShapes)
            {
                if (shape.Category == category && shape.Index == index)
                {
                    return shape;
                }
            }
            return null;
        }

        /// <summary>
        /// A rendered shape is kept when its base exists and IsUnchangedFrom reports a difference,
        /// or when no base matches and it is not IsDefault. Each lookup scans BaseShapes, so the
        /// cost grows with the square of the catalog size. The result is empty when nothing
        /// qualifies.
        /// </summary>
        public static List<ShapeDefinition> GetVisibleShapes()
        {
            List<ShapeDefinition> visible = new List<ShapeDefinition>();
            foreach (ShapeDefinition shape in RenderedShapes)
            {
                ShapeDefinition baseShape = FindBaseShape(shape.Category, shape.Index);
                if (baseShape != null)
                {
                    if (!shape.IsUnchangedFrom(baseShape))
                    {
                        visible.Add(shape);
                    }
                }
                else if (!shape.IsDefault)
                {
                    visible.Add(shape);
                }
            }
            return visible;
        }

        /// <summary>
        /// Radial spot: the given colour is fully opaque at the centre and fades to transparent
        /// white at the rim. The secondary uses the same falloff in mid grey (127, 127, 127).
        /// </summary>
        private static ShapeDefinition CreateSpotShape(byte red, byte green, byte blue, int index)
        {
            Pen noPen = null;
            GradientStopCollection stops = new GradientStopCollection();
            stops.Add(new GradientStop(Color.FromArgb(255, red, green, blue), 0d));
            stops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 1d));
            PenDescriptor primary = new PenDescriptor(noPen, new RadialGradientBrush(stops));
            // A new collection is created rather than clearing the first one, which the primary
            // brush still holds.
            stops = new GradientStopCollection();
            stops.Add(new GradientStop(Color.FromArgb(255, 127, 127, 127), 0d));
            stops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 1d));
            PenDescriptor secondary = new PenDescriptor(noPen, new RadialGradientBrush(stops));
            return CreateTaggedShape(index, primary, secondary, new[] { AttributeNames.Line });
        }

        /// <summary>
        /// The brush runs vertically from (0.5, 0) to (0.5, 1). Only the stops at 0.49, 0.5 and
        /// 0.51 are non-transparent, so the result is a thin horizontal band of colour across the
        /// middle.
        /// </summary>
        private static ShapeDefinition CreateLineShape(byte red, byte green, byte blue, int index)
        {
            Pen noPen = null;
            GradientStopCollection stops = new GradientStopCollection();
            stops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 0.49));
            stops.Add(new GradientStop(Color.FromArgb(255, red, green, blue), 0.5));
            stops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 0.51));
            PenDescriptor primary = new PenDescriptor(noPen, new LinearGradientBrush(stops, new Point(0.5, 0d), new Point(0.5, 1d)));
            // The secondary widens the same band into a grey ramp, peaking opaque at 0.5 and
            // reaching transparent at both edges.
            stops = new GradientStopCollection();
            stops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 0d));
            stops.Add(new GradientStop(Color.FromArgb(255, 127, 127, 127), 0.5));
            stops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 1d));
            PenDescriptor secondary = new PenDescriptor(noPen, new LinearGradientBrush(stops, new Point(0.5, 0d), new Point(0.5, 1d)));
            return CreateTaggedShape(index, primary, secondary, new[] { AttributeNames.Line });
        }

        /// <summary>
        /// Matches by exact string equality against each rendered shape's Tags array. Results keep
        /// RenderedShapes order, and an unknown tag yields an empty list.
        /// </summary>
        public static List<ShapeDefinition> GetShapesByTag(string tag)
        {
            List<ShapeDefinition> matches = new List<ShapeDefinition>();
            for (int i = 0; i < RenderedShapes.Count; i++)
            {
                ShapeDefinition shape = RenderedShapes[i];
                if (shape.Tags.Contains(tag))
                {
                    matches.Add(shape);
                }
            }
            return matches;
        }

        /// <summary>
        /// The primary runs from start to tint at 0.1, then fades to transparent black. The
        /// secondary runs from highlightStart to highlight at 0.6, ending in faint white with alpha
        /// 30. The same stop collection object is handed to both the diagonal brush and the radial
        /// brush.
        /// </summary>
        private static void AddGlowPair(int index, Color start, Color tint, Color highlightStart, Color highlight, bool tagRadialHighlight)
        {
            Pen noPen = null;
            GradientStopCollection primary = new GradientStopCollection();
            primary.Add(new GradientStop(start, 0d));
            primary.Add(new GradientStop(tint, 0.1));
            primary.Add(new GradientStop(Color.FromArgb(0, 0, 0, 0), 1d));
            GradientStopCollection secondary = new GradientStopCollection();
            secondary.Add(new GradientStop(highlightStart, 0d));
            secondary.Add(new GradientStop(highlight, 0.6));
            secondary.Add(new GradientStop(Color.FromArgb(30, 255, 255, 255), 1d));

            // When tagRadialHighlight is true, this PenDescriptor gets its own Glow tag in
            // addition to the shape-level Glow tag applied by AddPair.
            PenDescriptor radialSecondary = tagRadialHighlight
                ? new PenDescriptor(noPen, new RadialGradientBrush(secondary), new[] { AttributeNames.Glow })
                : new PenDescriptor(noPen, new RadialGradientBrush(secondary));
            AddPair(index,
                new PenDescriptor(noPen, Diagonal(primary)),
                new PenDescriptor(noPen, Diagonal(secondary)),
                new PenDescriptor(noPen, new RadialGradientBrush(primary)),
                radialSecondary,
                new[] { AttributeNames.Glow });
        }

        /// <summary>
        /// The tint is faded to alpha 100 in the middle of the primary and to alpha 200 in the
        /// middle of the secondary. The primary goes transparent to black, and the secondary runs
        /// the same way reversed. For example, tint (255, 127, 127) becomes ARGB (100, 255, 127,
        /// 127) in the primary.
        /// </summary>
        private static void AddShadedPair(int index, Color tint, Pen lightPen, Pen darkPen)
        {
            GradientStopCollection primary = new GradientStopCollection();
            primary.Add(new GradientStop(Colors.Transparent, 0d));
            primary.Add(new GradientStop(Fade(tint, 100), 0.5));
            primary.Add(new GradientStop(Colors.Black, 1d));
            GradientStopCollection secondary = new GradientStopCollection();
            secondary.Add(new GradientStop(Colors.Black, 0d));
            secondary.Add(new GradientStop(Fade(tint, 200), 0.5));
            secondary.Add(new GradientStop(Colors.Transparent, 1d));

            // The light pen always pairs with the primary brush and the dark pen with the
            // secondary brush.
            AddPair(index,
                new PenDescriptor(lightPen, Diagonal(primary)),
                new PenDescriptor(darkPen, Diagonal(secondary)),
                new PenDescriptor(lightPen, new RadialGradientBrush(primary)),
                new PenDescriptor(darkPen, new RadialGradientBrush(secondary)),
                new[] { AttributeNames.Shadow, AttributeNames.Outline });
        }

        /// <summary>
        /// The primary steps the tint's alpha down to 150, 100 and 50 at offsets 0.1, 0.2 and 0.3
        /// before fading out. The secondary keeps highlight near full strength from 0.4 to 0.6, at
        /// alpha 255, 220 and 120.
        /// </summary>
        private static void AddLayeredPair(int index, Color start, Color tint, Color highlightStart, Color highlight, Pen lightPen, Pen darkPen, string[] tags)
        {
            GradientStopCollection primary = new GradientStopCollection();
            primary.Add(new GradientStop(start, 0d));
            primary.Add(new GradientStop(Fade(tint, 150), 0.1));
            primary.Add(new GradientStop(Fade(tint, 100), 0.2));
            primary.Add(new GradientStop(Fade(tint, 50), 0.3));
            primary.Add(new GradientStop(Color.FromArgb(0, 0, 0, 0), 1d));
            GradientStopCollection secondary = new GradientStopCollection();
            secondary.Add(new GradientStop(highlightStart, 0d));
            secondary.Add(new GradientStop(Fade(highlight, 255), 0.4));
            secondary.Add(new GradientStop(Fade(highlight, 220), 0.5));
            secondary.Add(new GradientStop(Fade(highlight, 120), 0.6));
            secondary.Add(new GradientStop(Color.FromArgb(30, 255, 255, 255), 1d));

            AddPair(index,
                new PenDescriptor(lightPen, Diagonal(primary)),
                new PenDescriptor(darkPen, Diagonal(secondary)),
                new PenDescriptor(lightPen, new RadialGradientBrush(primary)),
                new PenDescriptor(darkPen, new RadialGradientBrush(secondary)),
                tags);
        }

        /// <summary>
        /// The linear pair goes at index and the radial pair at index + 1. For example,
        /// AddGlowPair(4, ...) yields shape 4 as diagonal and shape 5 as radial, both with the same
        /// tags.
        /// </summary>
        private static void AddPair(int index, PenDescriptor linearPrimary, PenDescriptor linearSecondary, PenDescriptor radialPrimary, PenDescriptor radialSecondary, string[] tags)
        {
            BaseShapes.Add(CreateTaggedShape(index, linearPrimary, linearSecondary, tags));
            BaseShapes.Add(CreateTaggedShape(index + 1, radialPrimary, radialSecondary, tags));
        }

        private static ShapeDefinition CreateTaggedShape(int index, PenDescriptor primary, PenDescriptor secondary, string[] tags)
        {
            ShapeDefinition shape = new ShapeDefinition(AttributeNames.Gradient, index, primary, secondary);
            // Cloning gives each shape its own tag array, even when callers reuse one array for
            // many shapes.
            shape.Tags = (string[])tags.Clone();
            return shape;
        }

        /// <summary>
        /// Runs top-left to bottom-right in the brush's default relative coordinates.
        /// </summary>
        private static LinearGradientBrush Diagonal(GradientStopCollection stops)
        {
            return new LinearGradientBrush(stops, new Point(0d, 0d), new Point(1d, 1d));
        }

        /// <summary>
        /// Replaces only the alpha channel and keeps the RGB values. For example, Fade(ARGB 255,
        /// 200, 0, 0 with alpha 150) gives ARGB (150, 200, 0, 0).
        /// </summary>
        private static Color Fade(Color color, byte alpha)
        {
            return Color.FromArgb(alpha, color.R, color.G, color.B);
        }
    }
}
