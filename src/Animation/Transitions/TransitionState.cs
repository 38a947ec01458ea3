/*
 * Holds every setting for one animated transition as public fields and fills them from one of
 * three starting points: fixed numeric ranges only, a numbered preset, or a kind and variant name
 * pair. The int constructor writes shared defaults and then ApplyPreset overwrites part of them
 * for presets 1 to 10, building segment groups and name arrays. The string constructor writes
 * defaults and then ApplyKindDefaults tunes layout, easing and four name tables by kind and
 * variant. ApplyTransits later overlays named values and flag arrays from a list of PageLayout
 * entries, then clears effect names whose Use flag is off. Clone copies a chosen subset of fields
 * onto a new instance, mapping opacity and angle fields across.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Shapes;
using Transits;
using Coloring;
using Gradients;
using App.Strings;

namespace Animation.Transitions
{

    internal class TransitionState
    {

        /// <summary>
        /// Created empty only by the parameterless constructor; the int and string constructors
        /// leave it null, and a Clone copy always gets a fresh empty list.
        /// </summary>
        public ArrayList Markers;

        /// <summary>
        /// Set to null by the constructors and nulled again by ApplyTransits whenever UseStroke
        /// ends up false.
        /// </summary>
        public String StrokeName;

        /// <summary>
        /// Defaults to 0, with MaxAngle at 360; Clone fills this pair from BaseAngle and
        /// TotalAngle, not from the source's own MinAngle and MaxAngle.
        /// </summary>
        public double MinAngle;

        public double MaxAngle;

        /// <summary>
        /// Zeroed together with OffsetY by every constructor and by ResetOffsets.
        /// </summary>
        public double OffsetX;

        /// <summary>
        /// Only the Shape kind with the Filled variant gives it a value,
        /// AttributeNames.DefaultFill; ApplyTransits nulls it when UseFill is false.
        /// </summary>
        public String FillName;

        /// <summary>
        /// Starts at 0, with EndOpacity at 255, in every constructor; Clone writes BaseOpacity and
        /// MaxOpacity into this pair.
        /// </summary>
        public double StartOpacity;

        public double EndOpacity;

        public double OffsetY;

        public String ShadowName;

        /// <summary>
        /// Default range 0.1 to 2.5, the same numbers used for the delay range and for MinSpeed and
        /// MaxSpeed.
        /// </summary>
        public double MinDuration;

        public double MaxDuration;

        public double MinDelay;

        public double MaxDelay;

        public String GlowName;

        /// <summary>
        /// Tilt and pitch default to -85 to 85, the same bounds as MinSkew and MaxSkew; roll uses
        /// -45 to 45.
        /// </summary>
        public double MinTilt;

        public double MaxTilt;

        public double MinPitch;

        public double MaxPitch;

        public String PathName;

        /// <summary>
        /// No constructor or method of this class assigns the four color lists, so they start null.
        /// </summary>
        public List<System.Windows.Media.Color> StartColors;

        public List<System.Windows.Media.Color> EndColors;

        public List<System.Windows.Media.Color> MidColors;

        public List<System.Windows.Media.Color> EdgeColors;

        /// <summary>
        /// The parameterless constructor sets it to (0,0); the other constructors leave the struct
        /// default, which is also (0,0).
        /// </summary>
        public Point StartPoint;

        public Point EndPoint;

        /// <summary>
        /// Selects the branch taken in ApplyKindDefaults; comes from the string constructor
        /// argument or is set by ApplyPreset.
        /// </summary>
        public String Kind;

        public String Variant;

        /// <summary>
        /// Allocated empty only by the int constructor.
        /// </summary>
        public ArrayList Keys;

        /// <summary>
        /// Holds WeightedColor entries in preset 2; presets 1 and 5 to 10 and the Line, Shape and
        /// Plain kinds replace it with a new empty list.
        /// </summary>
        public ArrayList Weights;

        /// <summary>
        /// Holds ColorStop entries in preset 2 and is emptied under the same conditions as Weights.
        /// </summary>
        public ArrayList Swatches;

        /// <summary>
        /// Defaults to 1 in the int and string constructors; the Line kind with the Wide variant
        /// sets both spans to 2, and ApplyTransits can overwrite them.
        /// </summary>
        public int LeftSpan;

        public int RightSpan;

        /// <summary>
        /// Presets pair Steps and Repeats as 50/90 (1 and 2), 5/20 (3 and 4), 0/5 (5 to 9) and
        /// 20/70 (10); without a preset both stay 0.
        /// </summary>
        public int Steps;

        public int Repeats;

        public int Direction;

        /// <summary>
        /// Takes the values 0, 1 or 3 in the code shown; ApplyTransits can store any int.
        /// </summary>
        public int Easing;

        public int Mode;

        /// <summary>
        /// Set to 0, 1, 2 or 3 by constructors and presets.
        /// </summary>
        public int Layout;

        /// <summary>
        /// BaseOpacity and MaxOpacity default to 0 and 255 in the int and string constructors;
        /// Clone copies them into StartOpacity and EndOpacity.
        /// </summary>
        public int BaseOpacity;

        public int MaxOpacity;

        /// <summary>
        /// BaseAngle and TotalAngle default to 0 and 360; Clone copies them both to themselves and
        /// to MinAngle and MaxAngle.
        /// </summary>
        public int BaseAngle;

        public int TotalAngle;

        public double MinSpeed;

        public double MaxSpeed;

        /// <summary>
        /// Only preset 3 sets zoom and scale, all four to 0.5; otherwise they remain 0 unless
        /// ApplyTransits supplies them.
        /// </summary>
        public double MinZoom;

        public double MaxZoom;

        public double ScaleX;

        public double ScaleY;

        public int MinSkew;

        public int MaxSkew;

        public int Reserved;

        /// <summary>
        /// False after the int constructor and true after the string constructor; presets 4 and 10
        /// turn it on, and ApplyTransits decides whether FillName survives.
        /// </summary>
        public bool UseFill;

        public bool UseStroke;

        public bool UseShadow;

        public bool UseGlow;

        public bool IsHorizontal;

        public bool AllowRotation;

        public bool IsMirrored;

        public bool IsLooping;

        public bool IsReversed;

        public bool IsPaused;

        public bool IsEnabled;

        /// <summary>
        /// Three flags; the int constructor creates {false, true, true}, the string constructor all
        /// true, and the Line Single and Shape Paired defaults clear entry 0 in place.
        /// </summary>
        public bool[] AxisMask;

        /// <summary>
        /// Four flags; the int constructor sets only entry 0, the string constructor sets all of
        /// them.
        /// </summary>
        public bool[] EdgeMask;

        /// <summary>
        /// Three flags, laid out like AxisMask and defaulted like EdgeMask.
        /// </summary>
        public bool[] CornerMask;

        /// <summary>
        /// Top, right, bottom and left masks each hold four flags, all true by default; preset 10
        /// clears the last entry of Top and Right, and Line Single clears the first three of Top.
        /// </summary>
        public bool[] TopMask;

        public bool[] RightMask;

        public bool[] BottomMask;

        public bool[] LeftMask;

        public int MinRoll;

        public int MaxRoll;

        public int MinCount;

        public int MaxCount;

        public bool AllowNegative;

        public bool AllowMirror;

        public bool AllowRepeat;

        public bool AllowReverse;

        /// <summary>
        /// The four name tables are filled only by ApplyKindDefaults and their lengths vary by
        /// variant, for example 2, 5, 5 and 8 entries for Line Paired.
        /// </summary>
        public String[] FirstNames;

        public String[] SecondNames;

        public String[] ThirdNames;

        public String[] FourthNames;

        /// <summary>
        /// Each element is a List&lt;PathSegment2&gt; group; presets build groups of one or two
        /// segments whose end points lie on the unit square.
        /// </summary>
        public ArrayList Segments;

        /// <summary>
        /// Created empty by presets 1 and 5 to 10 and by the Plain kind defaults; otherwise null.
        /// </summary>
        public PathFigureCollection Figures;

        public bool IsLocked;

        public bool IsBlended;

        public bool IsSmooth;

        public bool IsClipped;

        public bool IsAnchored;

        public bool IsSnapped;

        public bool IsActive;

        /// <summary>
        /// One flag per segment group; ApplyTransits overwrites its entries in place but never
        /// changes its length.
        /// </summary>
        public bool[] SegmentMask;

        /// <summary>
        /// Each preset that builds Segments also gives StartNames and EndNames one entry per group.
        /// </summary>
        public String[] StartNames;

        public String[] EndNames;

        /// <summary>
        /// Presets create it empty.
        /// </summary>
        public List<IntPtr> Handles;

        /// <summary>
        /// The number passed to the int constructor; stays 0 for the other constructors and for
        /// Clone.
        /// </summary>
        public int Preset;

        /// <summary>
        /// Sets only the fixed numeric ranges, the Allow flags and IsLocked, so Kind, Variant,
        /// spans, Steps, Repeats, all mask arrays, Swatches, Weights and Segments stay null or
        /// zero; Clone builds on this constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransitionState()
        {
            this.MinAngle = 0;
            this.MaxAngle = 360;
            this.OffsetX = 0;
            this.StartOpacity = 0;
            this.EndOpacity = 255;
            this.OffsetY = 0;
            this.MinDuration = 0.1;
            this.MaxDuration = 2.5;
            this.MinDelay = 0.1;
            this.MaxDelay = 2.5;
            this.MinTilt = -85;
            this.MaxTilt = 85;
            this.MinPitch = -85;
            this.MaxPitch = 85;
            this.MinRoll = -45;
            this.MaxRoll = 45;
            this.MinCount = 10;
            this.MaxCount = 20;
            this.AllowNegative = true;
            this.AllowMirror = true;
            this.AllowRepeat = true;
            this.AllowReverse = true;
            this.IsLocked = false;

            // The only constructor that allocates Markers, so a caller needing it must use this
            // overload or Clone.
            this.Markers = new ArrayList();
            this.StrokeName = null;
            this.FillName = null;
            this.ShadowName = null;
            this.GlowName = null;
            this.StartPoint = new Point();
            // OffsetX and OffsetY are already 0 here, so this call leaves them as they are.
            this.ResetOffsets();
        }

        /// <summary>
        /// Writes the full set of int defaults and mask arrays, then lets ApplyPreset override
        /// them; a preset number outside 1 to 10 keeps these defaults with Segments, Figures and
        /// the name arrays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransitionState(int preset)
        {
            this.MinAngle = 0;
            this.MaxAngle = 360;
            this.OffsetX = 0;
            this.StartOpacity = 0;
            this.EndOpacity = 255;
            this.OffsetY = 0;
            this.MinDuration = 0.1;
            this.MaxDuration = 2.5;
            this.MinDelay = 0.1;
            this.MaxDelay = 2.5;
            this.MinTilt = -85;
            this.MaxTilt = 85;
            this.MinPitch = -85;
            this.MaxPitch = 85;
            this.MinRoll = -45;
            this.MaxRoll = 45;
            this.MinCount = 10;
            this.MaxCount = 20;
            this.AllowNegative = true;
            this.AllowMirror = true;
            this.AllowRepeat = true;
            this.AllowReverse = true;
            this.IsLocked = false;
            this.LeftSpan = 1;
            this.RightSpan = 1;
            this.Mode = 0;
            this.Layout = 1;
            this.Direction = 1;
            this.Easing = 1;
            this.BaseOpacity = 0;
            this.MaxOpacity = 255;
            this.BaseAngle = 0;
            this.TotalAngle = 360;
            this.MinSpeed = 0.1;
            this.MaxSpeed = 2.5;
            this.MinSkew = -85;
            this.MaxSkew = 85;
            this.StrokeName = null;
            this.ShadowName = null;
            this.GlowName = null;
            this.UseFill = false;
            this.UseStroke = false;
            this.UseShadow = false;
            this.UseGlow = false;
            // Entry 0 is off here, while the string constructor turns all three on.
            this.AxisMask = new bool[] { false, true, true };
            this.EdgeMask = new bool[] { true, false, false, false };
            this.CornerMask = new bool[] { true, false, false };
            this.TopMask = new bool[] { true, true, true, true };
            this.RightMask = new bool[] { true, true, true, true };
            this.BottomMask = new bool[] { true, true, true, true };
            this.LeftMask = new bool[] { true, true, true, true };
            this.IsHorizontal = false;
            this.AllowRotation = true;
            this.IsMirrored = false;
            this.IsLooping = false;
            this.IsReversed = false;
            this.IsPaused = false;
            this.IsEnabled = true;
            this.IsActive = true;
            // These lists must exist before ApplyPreset runs, because preset 2 adds a weight and a
            // swatch to them instead of replacing them.
            this.Swatches = new ArrayList();
            this.Weights = new ArrayList();
            this.Keys = new ArrayList();

            // Must come last so each preset branch wins over the defaults written above.
            this.ApplyPreset(preset);
        }

        /// <summary>
        /// Same numeric defaults as the int constructor but with fill and stroke on and every mask
        /// entry true; Markers, Keys, Swatches and Weights stay null unless ApplyKindDefaults
        /// creates the last two.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransitionState(String kind, String variant)
        {
            this.MinAngle = 0;
            this.MaxAngle = 360;
            this.OffsetX = 0;
            this.StartOpacity = 0;
            this.EndOpacity = 255;
            this.OffsetY = 0;
            this.MinDuration = 0.1;
            this.MaxDuration = 2.5;
            this.MinDelay = 0.1;
            this.MaxDelay = 2.5;
            this.MinTilt = -85;
            this.MaxTilt = 85;
            this.MinPitch = -85;
            this.MaxPitch = 85;
            this.MinRoll = -45;
            this.MaxRoll = 45;
            this.MinCount = 10;
            this.MaxCount = 20;
            this.AllowNegative = true;
            this.AllowMirror = true;
            this.AllowRepeat = true;
            this.AllowReverse = true;
            this.IsLocked = false;
            // Kind and Variant are stored before ApplyKindDefaults, which chooses its branches
            // from them.
            this.Kind = kind;
            this.Variant = variant;
            this.LeftSpan = 1;
            this.RightSpan = 1;
            this.Mode = 0;
            this.Layout = 1;
            this.Direction = 1;
            this.Easing = 1;
            this.BaseOpacity = 0;
            this.MaxOpacity = 255;
            this.BaseAngle = 0;
            this.TotalAngle = 360;
            this.MinSpeed = 0.1;
            this.MaxSpeed = 2.5;
            this.MinSkew = -85;
            this.MaxSkew = 85;
            this.StrokeName = null;
            this.ShadowName = null;
            this.GlowName = null;
            this.UseFill = true;
            this.UseStroke = true;
            this.UseShadow = false;
            this.UseGlow = false;
            // Mask arrays are created before ApplyKindDefaults because the Single and Paired
            // variants write single entries into them rather than replacing them.
            this.AxisMask = new bool[] { true, true, true };
            this.EdgeMask = new bool[] { true, true, true, true };
            this.CornerMask = new bool[] { true, true, true };
            this.TopMask = new bool[] { true, true, true, true };
            this.RightMask = new bool[] { true, true, true, true };
            this.BottomMask = new bool[] { true, true, true, true };
            this.LeftMask = new bool[] { true, true, true, true };
            this.IsHorizontal = false;
            this.AllowRotation = true;
            this.IsMirrored = false;
            this.IsLooping = false;
            this.IsReversed = false;
            this.IsPaused = false;
            this.IsEnabled = true;
            // Runs after every default so kind and variant settings take precedence.
            this.ApplyKindDefaults();
        }

        /// <summary>
        /// Each block tests the same number, so at most one runs; every block sets Kind and
        /// Variant, and most build segment groups with matching name and mask arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyPreset(int preset)
        {
            // Recorded first; the preset 5 test reads this field, which equals the argument from
            // here on.
            this.Preset = preset;
            // Preset 1: one Line Single group holding a single diagonal segment from (0,0) to
            // (1,1).
            if (preset == 1)
            {
                this.Kind = AttributeNames.Line;
                this.Variant = AttributeNames.Single;

                // A fresh Figures collection and emptied color lists replace anything the
                // constructor set up.
                this.Figures = new PathFigureCollection();
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                this.UseFill = false;
                this.UseStroke = false;

                this.Steps = 50;
                this.Repeats = 90;
                this.Mode = 1;
                this.Layout = 3;
                this.Direction = 0;
                this.Easing = 0;

                this.Segments = new ArrayList();
                this.StartNames = new String[] { AttributeNames.Line };
                this.EndNames = new String[] { AttributeNames.Single };
                this.Handles = new List<IntPtr>();


                // One group of one segment, matching the single entries of StartNames, EndNames
                // and SegmentMask.
                List<PathSegment2> firstGroup = new List<PathSegment2>();
                PathSegment2 firstSegment = new PathSegment2(AttributeNames.Diagonal, new Point(0, 0), new Point(1, 1));
                firstGroup.Add(firstSegment);
                this.Segments.Add(firstGroup);

                this.SegmentMask = new bool[] { true };
            }
            // Preset 2: Line Paired with two groups, the horizontal edges at y=0 and y=1, then the
            // vertical edges at x=0 and x=1.
            if (preset == 2)
            {
                this.Kind = AttributeNames.Line;
                this.Variant = AttributeNames.Paired;
                this.Layout = 3;
                this.Mode = 1;
                this.Direction = 0;
                this.Easing = 0;
                this.Steps = 50;
                this.Repeats = 90;
                // Appends to the lists created by the int constructor; preset 2 is the only one
                // that leaves them non-empty.
                this.Weights.Add(new WeightedColor(Colors.Salmon, 1));
                this.Swatches.Add(new ColorStop(Colors.SpringGreen));
                this.StartNames = new String[] { AttributeNames.Line, AttributeNames.Line };
                this.EndNames = new String[] { AttributeNames.Paired, AttributeNames.Paired };
                this.Handles = new List<IntPtr>();
                this.Segments = new ArrayList();

                List<PathSegment2> firstGroup = new List<PathSegment2>();
                PathSegment2 firstSegment = new PathSegment2(AttributeNames.Edge, new Point(0, 0), new Point(1, 0));
                firstGroup.Add(firstSegment);
                PathSegment2 secondSegment = new PathSegment2(AttributeNames.Edge, new Point(0, 1), new Point(1, 1));
                firstGroup.Add(secondSegment);
                this.Segments.Add(firstGroup);

                List<PathSegment2> secondGroup = new List<PathSegment2>();
                PathSegment2 thirdSegment = new PathSegment2(AttributeNames.Edge, new Point(0, 0), new Point(0, 1));
                secondGroup.Add(thirdSegment);
                PathSegment2 fourthSegment = new PathSegment2(AttributeNames.Edge, new Point(1, 0), new Point(1, 1));
                secondGroup.Add(fourthSegment);
                this.Segments.Add(secondGroup);

                // One flag per group, so two entries.
                this.SegmentMask = new bool[] { true, true };
            }
            // Preset 3: eight one-segment groups in the pattern Diagonal, Diagonal, AntiDiagonal,
            // AntiDiagonal, repeated twice, with every segment from (0,0) to (1,1).
            if (preset == 3)
            {
                this.Kind = AttributeNames.Line;
                this.Variant = AttributeNames.Split;
                this.Mode = 1;
                this.Direction = 1;
                this.Layout = 2;
                this.Easing = 3;
                this.Steps = 5;
                this.Repeats = 20;
                this.IsAnchored = true;
                // Preset 3 is the only branch that sets zoom and scale, all four to 0.5.
                this.MinZoom = 0.5;
                this.MaxZoom = 0.5;
                this.ScaleX = 0.5;
                this.ScaleY = 0.5;

                // The first four groups start as Line and the last four as Shape, while EndNames
                // alternates Split and SplitReverse, so groups 1, 3, 5, 7 pair with Split.
                this.StartNames = new String[] { AttributeNames.Line, AttributeNames.Line, AttributeNames.Line, AttributeNames.Line, AttributeNames.Shape, AttributeNames.Shape, AttributeNames.Shape, AttributeNames.Shape };
                this.EndNames = new String[] { AttributeNames.Split, AttributeNames.SplitReverse, AttributeNames.Split, AttributeNames.SplitReverse, AttributeNames.Split, AttributeNames.SplitReverse, AttributeNames.Split, AttributeNames.SplitReverse };
                this.Handles = new List<IntPtr>();
                this.Segments = new ArrayList();

                List<PathSegment2> firstGroup = new List<PathSegment2>();
                PathSegment2 firstSegment = new PathSegment2(AttributeNames.Diagonal, new Point(0, 0), new Point(1, 1));
                firstGroup.Add(firstSegment);
                this.Segments.Add(firstGroup);

                List<PathSegment2> secondGroup = new List<PathSegment2>();
                PathSegment2 secondSegment = new PathSegment2(AttributeNames.Diagonal, new Point(0, 0), new Point(1, 1));
                secondGroup.Add(secondSegment);
                this.Segments.Add(secondGroup);

                List<PathSegment2> thirdGroup = new List<PathSegment2>();
                PathSegment2 thirdSegment = new PathSegment2(AttributeNames.AntiDiagonal, new Point(0, 0), new Point(1, 1));
                thirdGroup.Add(thirdSegment);
                this.Segments.Add(thirdGroup);

                List<PathSegment2> fourthGroup = new List<PathSegment2>();
                PathSegment2 fourthSegment = new PathSegment2(AttributeNames.AntiDiagonal, new Point(0, 0), new Point(1, 1));
                fourthGroup.Add(fourthSegment);
                this.Segments.Add(fourthGroup);

                List<PathSegment2> fifthGroup = new List<PathSegment2>();
                PathSegment2 fifthSegment = new PathSegment2(AttributeNames.Diagonal, new Point(0, 0), new Point(1, 1));
                fifthGroup.Add(fifthSegment);
                this.Segments.Add(fifthGroup);

                List<PathSegment2> sixthGroup = new List<PathSegment2>();
                PathSegment2 sixthSegment = new PathSegment2(AttributeNames.Diagonal, new Point(0, 0), new Point(1, 1));
                sixthGroup.Add(sixthSegment);
                this.Segments.Add(sixthGroup);

                List<PathSegment2> seventhGroup = new List<PathSegment2>();
                PathSegment2 seventhSegment = new PathSegment2(AttributeNames.AntiDiagonal, new Point(0, 0), new Point(1, 1));
                seventhGroup.Add(seventhSegment);
                this.Segments.Add(seventhGroup);

                List<PathSegment2> eighthGroup = new List<PathSegment2>();
                PathSegment2 eighthSegment = new PathSegment2(AttributeNames.AntiDiagonal, new Point(0, 0), new Point(1, 1));
                eighthGroup.Add(eighthSegment);
                this.Segments.Add(eighthGroup);

                // Eight flags, one for each group added above.
                this.SegmentMask = new bool[] { true, true, true, true, true, true, true, true };
            }
            // Preset 4: same Line Split settings as preset 3 plus IsBlended and fill, but it
            // builds no segments or name arrays, so Segments, StartNames and EndNames stay null
            // while SegmentMask gets four entries.
            if (preset == 4)
            {
                this.Kind = AttributeNames.Line;
                this.Variant = AttributeNames.Split;
                this.Mode = 1;
                this.Direction = 1;
                this.Layout = 2;
                this.Easing = 3;
                this.IsBlended = true;
                this.Steps = 5;
                this.Repeats = 20;

                this.UseFill = true;
                this.SegmentMask = new bool[] { true, true, true, true };
            }
            // Preset 5: Shape Filled with one Outline group from (0,0) to (1,1), no fill or
            // stroke, Steps 0 and Repeats 5.
            if (this.Preset == 5)
            {
                this.Kind = AttributeNames.Shape;
                this.Variant = AttributeNames.Filled;
                this.Figures = new PathFigureCollection();
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                this.Easing = 3;
                this.UseFill = false;
                this.UseStroke = false;
                this.Steps = 0;
                this.Repeats = 5;

                this.Segments = new ArrayList();
                this.StartNames = new String[] { AttributeNames.Shape };
                this.EndNames = new String[] { AttributeNames.Filled };
                this.Handles = new List<IntPtr>();

                List<PathSegment2> outlineGroup = new List<PathSegment2>();
                PathSegment2 outlineSegment = new PathSegment2(AttributeNames.Outline, new Point(0, 0), new Point(1, 1));
                outlineGroup.Add(outlineSegment);
                this.Segments.Add(outlineGroup);

                this.SegmentMask = new bool[] { true };
            }
            // Presets 6 to 9 produce the same field values as preset 5; only the stored Preset
            // number differs.
            if (preset == 6)
            {
                this.Kind = AttributeNames.Shape;
                this.Variant = AttributeNames.Filled;
                this.Figures = new PathFigureCollection();
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                this.UseFill = false;
                this.UseStroke = false;
                this.Easing = 3;

                this.Steps = 0;
                this.Repeats = 5;

                this.Segments = new ArrayList();
                this.StartNames = new String[] { AttributeNames.Shape };
                this.EndNames = new String[] { AttributeNames.Filled };
                this.Handles = new List<IntPtr>();

                List<PathSegment2> outlineGroup = new List<PathSegment2>();
                PathSegment2 outlineSegment = new PathSegment2(AttributeNames.Outline, new Point(0, 0), new Point(1, 1));
                outlineGroup.Add(outlineSegment);
                this.Segments.Add(outlineGroup);

                this.SegmentMask = new bool[] { true };
            }
            if (preset == 7)
            {
                this.Kind = AttributeNames.Shape;
                this.Variant = AttributeNames.Filled;
                this.Figures = new PathFigureCollection();
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                this.UseFill = false;
                this.UseStroke = false;
                this.Easing = 3;

                this.Steps = 0;
                this.Repeats = 5;

                this.Segments = new ArrayList();
                this.StartNames = new String[] { AttributeNames.Shape };
                this.EndNames = new String[] { AttributeNames.Filled };
                this.Handles = new List<IntPtr>();

                List<PathSegment2> outlineGroup = new List<PathSegment2>();
                PathSegment2 outlineSegment = new PathSegment2(AttributeNames.Outline, new Point(0, 0), new Point(1, 1));
                outlineGroup.Add(outlineSegment);
                this.Segments.Add(outlineGroup);

                this.SegmentMask = new bool[] { true };
            }
            if (preset == 8)
            {
                this.Kind = AttributeNames.Shape;
                this.Variant = AttributeNames.Filled;
                this.Figures = new PathFigureCollection();

                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                this.UseFill = false;
                this.UseStroke = false;
                this.Easing = 3;

                this.Steps = 0;
                this.Repeats = 5;

                this.Segments = new ArrayList();
                this.StartNames = new String[] { AttributeNames.Shape };
                this.EndNames = new String[] { AttributeNames.Filled };
                this.Handles = new List<IntPtr>();

                List<PathSegment2> outlineGroup = new List<PathSegment2>();
                PathSegment2 outlineSegment = new PathSegment2(AttributeNames.Outline, new Point(0, 0), new Point(1, 1));
                outlineGroup.Add(outlineSegment);
                this.Segments.Add(outlineGroup);

                this.SegmentMask = new bool[] { true };
            }
            if (preset == 9)
            {
                this.Kind = AttributeNames.Shape;
                this.Variant = AttributeNames.Filled;
                this.Figures = new PathFigureCollection();
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                this.UseFill = false;
                this.UseStroke = false;
                this.Easing = 3;

                this.Steps = 0;
                this.Repeats = 5;

                this.Segments = new ArrayList();
                this.StartNames = new String[] { AttributeNames.Shape };
                this.EndNames = new String[] { AttributeNames.Filled };
                this.Handles = new List<IntPtr>();
                List<PathSegment2> outlineGroup = new List<PathSegment2>();
                PathSegment2 outlineSegment = new PathSegment2(AttributeNames.Outline, new Point(0, 0), new Point(1, 1));
                outlineGroup.Add(outlineSegment);
                this.Segments.Add(outlineGroup);

                this.SegmentMask = new bool[] { true };
            }
            // Preset 10: Line Split with the same two edge groups as preset 2, fill and stroke on
            // and Layout 0.
            if (preset == 10)
            {
                this.Kind = AttributeNames.Line;
                this.Variant = AttributeNames.Split;
                this.Figures = new PathFigureCollection();
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                this.UseFill = true;
                this.UseStroke = true;

                // New arrays replace the constructor's masks, turning off the last entry of the
                // top and right masks.
                this.TopMask = new bool[] { true, true, true, false };
                this.RightMask = new bool[] { true, true, true, false };

                this.Layout = 0;
                this.Steps = 20;
                this.Repeats = 70;

                this.Segments = new ArrayList();
                this.StartNames = new String[] { AttributeNames.Line, AttributeNames.Line };
                this.EndNames = new String[] { AttributeNames.Split, AttributeNames.Split };
                this.Handles = new List<IntPtr>();

                List<PathSegment2> firstGroup = new List<PathSegment2>();
                PathSegment2 firstSegment = new PathSegment2(AttributeNames.Edge, new Point(0, 0), new Point(1, 0));
                firstGroup.Add(firstSegment);
                PathSegment2 secondSegment = new PathSegment2(AttributeNames.Edge, new Point(0, 1), new Point(1, 1));
                firstGroup.Add(secondSegment);
                this.Segments.Add(firstGroup);

                List<PathSegment2> secondGroup = new List<PathSegment2>();
                PathSegment2 thirdSegment = new PathSegment2(AttributeNames.Edge, new Point(0, 0), new Point(0, 1));
                secondGroup.Add(thirdSegment);
                PathSegment2 fourthSegment = new PathSegment2(AttributeNames.Edge, new Point(1, 0), new Point(1, 1));
                secondGroup.Add(fourthSegment);
                this.Segments.Add(secondGroup);

                this.SegmentMask = new bool[] { true, true };
            }
        }

        /// <summary>
        /// Matches Kind and then Variant against fixed names; a null or unknown Kind changes
        /// nothing, and an unknown variant of Line or Shape only resets the color lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyKindDefaults()
        {
            // Fast only lowers MaxSpeed from 2.5 to 1.5; it creates no color lists, so Swatches
            // and Weights stay null.
            if (this.Kind == AttributeNames.Fast)
            {
                this.MaxSpeed = 1.5;
            }
            if (this.Kind == AttributeNames.Line)
            {
                // Every Line variant starts from empty color lists.
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                // Paired switches to Mode 1, Direction 0 and Easing 0, and gets the longest name
                // tables: 2, 5, 5 and 8 entries.
                if (this.Variant == AttributeNames.Paired)
                {
                    this.Layout = 2;
                    this.Mode = 1;
                    this.Direction = 0;
                    this.Easing = 0;

                    this.FirstNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                    this.SecondNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Shape };
                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
                // Split and SplitReverse set identical fields.
                if (this.Variant == AttributeNames.Split)
                {
                    this.Layout = 2;
                    this.Easing = 3;

                    this.FirstNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                    this.SecondNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Shape };
                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
                if (this.Variant == AttributeNames.SplitReverse)
                {
                    this.Layout = 2;
                    this.Easing = 3;

                    this.FirstNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                    this.SecondNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Shape };
                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
                // Wide widens both spans to 2 and sets only the third and fourth tables, leaving
                // FirstNames and SecondNames null.
                if (this.Variant == AttributeNames.Wide)
                {
                    this.Layout = 2;
                    this.Easing = 3;
                    this.LeftSpan = 2;
                    this.RightSpan = 2;

                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
                // Writes into arrays created by the string constructor: TopMask becomes {false,
                // false, false, true} and AxisMask {false, true, true}.
                if (this.Variant == AttributeNames.Single)
                {
                    this.TopMask[0] = false;
                    this.TopMask[1] = false;
                    this.TopMask[2] = false;
                    this.AxisMask[0] = false;
                    this.Mode = 1;

                    this.FirstNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                    this.SecondNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Shape };
                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
            }
            // Shape variants also begin with empty color lists.
            if (this.Kind == AttributeNames.Shape)
            {
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                if (this.Variant == AttributeNames.Paired)
                {
                    this.Mode = 1;
                    this.Layout = 3;
                    this.Direction = 0;
                    this.Easing = 0;
                    // Clears only the first axis flag in the existing array, giving {false, true,
                    // true}.
                    this.AxisMask[0] = false;

                    this.FirstNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                    this.SecondNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Shape };
                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
                if (this.Variant == AttributeNames.Split)
                {
                    this.Layout = 2;
                    this.Easing = 3;

                    this.FirstNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                    this.SecondNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Shape };
                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
                if (this.Variant == AttributeNames.SplitReverse)
                {
                    this.Layout = 2;
                    this.Easing = 3;

                    this.FirstNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                    this.SecondNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Shape };
                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
                // The only branch that assigns FillName; since the string constructor turns
                // UseFill on, the name stays unless ApplyTransits turns UseFill off.
                if (this.Variant == AttributeNames.Filled)
                {
                    this.Layout = 2;
                    this.Easing = 3;
                    this.FillName = AttributeNames.DefaultFill;

                    this.FirstNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                    this.SecondNames = new String[] { AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Diagonal, AttributeNames.AntiDiagonal, AttributeNames.Shape };
                    this.ThirdNames = new String[] { AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape };
                    this.FourthNames = new String[] { AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Edge, AttributeNames.Corner, AttributeNames.Shape, AttributeNames.Diagonal, AttributeNames.AntiDiagonal };
                }
            }
            // Plain gets empty figures and color lists and turns both fill and stroke off.
            if (this.Kind == AttributeNames.Plain)
            {
                this.Figures = new PathFigureCollection();
                this.Swatches = new ArrayList();
                this.Weights = new ArrayList();
                this.UseFill = false;
                this.UseStroke = false;
            }
        }

        /// <summary>
        /// Zeroes both offsets together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetOffsets()
        {
            this.OffsetX = 0;
            this.OffsetY = 0;
        }

        /// <summary>
        /// Applies each entry in list order, so a later entry with the same name overwrites an
        /// earlier one; names that match no key are ignored, and a null list returns before
        /// anything changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyTransits(List<PageLayout> transits)
        {
            // Returning here also skips the name clearing at the end, whereas an empty list still
            // runs it.
            if (transits == null) { return; }

            foreach (PageLayout transit in transits)
            {
                if (transit.Name == AttributeNames.LeftSpanKey)
                {
                    // Numeric keys are cast to int or double to match the target field.
                    this.LeftSpan = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.RightSpanKey)
                {
                    this.RightSpan = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.StepsKey)
                {
                    this.Steps = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.RepeatsKey)
                {
                    this.Repeats = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.ModeKey)
                {
                    this.Mode = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.LayoutKey)
                {
                    this.Layout = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.DirectionKey)
                {
                    this.Direction = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.EasingKey)
                {
                    this.Easing = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.BaseOpacityKey)
                {
                    this.BaseOpacity = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.MaxOpacityKey)
                {
                    this.MaxOpacity = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.BaseAngleKey)
                {
                    this.BaseAngle = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.TotalAngleKey)
                {
                    this.TotalAngle = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.MinSpeedKey)
                {
                    this.MinSpeed = (double)transit.Value;
                }
                if (transit.Name == AttributeNames.MaxSpeedKey)
                {
                    this.MaxSpeed = (double)transit.Value;
                }
                if (transit.Name == AttributeNames.MinSkewKey)
                {
                    this.MinSkew = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.MaxSkewKey)
                {
                    this.MaxSkew = (int)transit.Value;
                }
                if (transit.Name == AttributeNames.MinZoomKey)
                {
                    this.MinZoom = (double)transit.Value;
                }
                if (transit.Name == AttributeNames.MaxZoomKey)
                {
                    this.MaxZoom = (double)transit.Value;
                }
                if (transit.Name == AttributeNames.ScaleXKey)
                {
                    this.ScaleX = (double)transit.Value;
                }
                if (transit.Name == AttributeNames.ScaleYKey)
                {
                    this.ScaleY = (double)transit.Value;
                }
                // Skipped when either array is null; otherwise SegmentMask.Length flags are
                // copied, so Flags needs at least that many entries and extra ones are ignored.
                // Example: mask length 2 and Flags {false, true, true} gives {false, true}.
                if (transit.Name == AttributeNames.SegmentMaskKey && this.SegmentMask != null && transit.Flags != null)
                {
                    for (int i = 0; i < this.SegmentMask.Length; i++)
                    {
                        this.SegmentMask[i] = transit.Flags[i];
                    }
                }

                // Flags is read without a null check and needs at least one entry; the second and
                // third entries are optional.
                if (transit.Name == AttributeNames.OrientationKey)
                {
                    this.IsHorizontal = transit.Flags[0];
                    if (transit.Flags.Length > 1)
                    {
                        this.IsMirrored = transit.Flags[1];
                    }
                    if (transit.Flags.Length > 2)
                    {
                        this.AllowRotation = transit.Flags[2];
                    }
                }
                // Needs at least six flags, read as orientation, mirror, rotation, looping,
                // reverse and pause.
                if (transit.Name == AttributeNames.PlaybackKey)
                {
                    this.IsHorizontal = transit.Flags[0];
                    this.IsMirrored = transit.Flags[1];
                    this.AllowRotation = transit.Flags[2];
                    this.IsLooping = transit.Flags[3];
                    this.IsReversed = transit.Flags[4];
                    this.IsPaused = transit.Flags[5];
                }
                // The first three flags are required and the fourth, for glow, is optional, so a
                // three-flag entry leaves UseGlow unchanged.
                if (transit.Name == AttributeNames.EffectsKey)
                {
                    this.UseFill = transit.Flags[0];
                    this.UseStroke = transit.Flags[1];
                    this.UseShadow = transit.Flags[2];
                    if (transit.Flags.Length > 3)
                    {
                        this.UseGlow = transit.Flags[3];
                    }
                }
                // Writes into the existing four-entry array, so the mask must already exist, as
                // the int and string constructors ensure, and Flags needs four entries.
                if (transit.Name == AttributeNames.TopMaskKey)
                {
                    this.TopMask[0] = transit.Flags[0];
                    this.TopMask[1] = transit.Flags[1];
                    this.TopMask[2] = transit.Flags[2];
                    this.TopMask[3] = transit.Flags[3];
                }
                if (transit.Name == AttributeNames.RightMaskKey)
                {
                    this.RightMask[0] = transit.Flags[0];
                    this.RightMask[1] = transit.Flags[1];
                    this.RightMask[2] = transit.Flags[2];
                    this.RightMask[3] = transit.Flags[3];
                }
                if (transit.Name == AttributeNames.BottomMaskKey)
                {
                    this.BottomMask[0] = transit.Flags[0];
                    this.BottomMask[1] = transit.Flags[1];
                    this.BottomMask[2] = transit.Flags[2];
                    this.BottomMask[3] = transit.Flags[3];
                }
                if (transit.Name == AttributeNames.LeftMaskKey)
                {
                    this.LeftMask[0] = transit.Flags[0];
                    this.LeftMask[1] = transit.Flags[1];
                    this.LeftMask[2] = transit.Flags[2];
                    this.LeftMask[3] = transit.Flags[3];
                }
                // Three flags, matching the three-entry AxisMask.
                if (transit.Name == AttributeNames.AxisMaskKey)
                {
                    this.AxisMask[0] = transit.Flags[0];
                    this.AxisMask[1] = transit.Flags[1];
                    this.AxisMask[2] = transit.Flags[2];
                }
                if (transit.Name == AttributeNames.EdgeMaskKey)
                {
                    this.EdgeMask[0] = transit.Flags[0];
                    this.EdgeMask[1] = transit.Flags[1];
                    this.EdgeMask[2] = transit.Flags[2];
                    this.EdgeMask[3] = transit.Flags[3];
                }
                // Three flags, matching the three-entry CornerMask.
                if (transit.Name == AttributeNames.CornerMaskKey)
                {
                    this.CornerMask[0] = transit.Flags[0];
                    this.CornerMask[1] = transit.Flags[1];
                    this.CornerMask[2] = transit.Flags[2];
                }
            }

            // After all entries, names of disabled effects are cleared. Example: Effects flags
            // {true, false, false} keep FillName and null StrokeName and ShadowName; GlowName is
            // also nulled if UseGlow was already false.
            if (!UseFill)
            {
                FillName = null;
            }
            if (!UseStroke)
            {
                StrokeName = null;
            }
            if (!UseShadow)
            {
                ShadowName = null;
            }
            if (!UseGlow)
            {
                GlowName = null;
            }
        }

        /// <summary>
        /// Builds the copy through the parameterless constructor, so every field not copied below
        /// takes that constructor's value: Steps, Repeats, masks, Segments, name tables and zoom
        /// remain null or zero, Markers is a new empty list, and the numeric ranges return to their
        /// defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransitionState Clone()
        {
            TransitionState copy = new TransitionState();
            copy.Kind = this.Kind;
            copy.Variant = this.Variant;
            copy.FillName = this.FillName;
            copy.StrokeName = this.StrokeName;
            copy.ShadowName = this.ShadowName;
            copy.GlowName = this.GlowName;
            // Opacity moves across fields. Example: BaseOpacity 0 and MaxOpacity 255 give the copy
            // StartOpacity 0 and EndOpacity 255, while its own BaseOpacity and MaxOpacity stay 0.
            copy.StartOpacity = this.BaseOpacity;
            copy.EndOpacity = this.MaxOpacity;
            copy.BaseAngle = this.BaseAngle;
            copy.TotalAngle = this.TotalAngle;
            // The angle pair is written twice. Example: BaseAngle 30 and TotalAngle 180 give the
            // copy those values and also MinAngle 30 and MaxAngle 180.
            copy.MinAngle = this.BaseAngle;
            copy.MaxAngle = this.TotalAngle;
            copy.MinSpeed = this.MinSpeed;
            copy.MaxSpeed = this.MaxSpeed;
            copy.MinSkew = this.MinSkew;
            copy.MaxSkew = this.MaxSkew;
            copy.UseFill = this.UseFill;
            copy.UseStroke = this.UseStroke;
            copy.UseShadow = this.UseShadow;
            copy.UseGlow = this.UseGlow;
            copy.LeftSpan = this.LeftSpan;
            copy.RightSpan = this.RightSpan;
            copy.Mode = this.Mode;
            copy.Layout = this.Layout;
            copy.Direction = this.Direction;
            copy.Easing = this.Easing;
            copy.IsLocked = this.IsLocked;
            TransitionState result = copy;
            return result;
        }
    }
}
