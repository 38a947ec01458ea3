/*
 * Builds a profile of public settings in one of two ways. The parameterless and preset-name
 * constructors start from SetDefaults, and the preset constructor then overwrites the fields for
 * the preset name it matches. The transits constructor skips SetDefaults and reads a list of named
 * settings through ApplyTransits instead. ApplyTransits can also be called later on any profile to
 * overwrite fields by name. Ease, friction and drag settings are divided by 100 as they are read,
 * while other numeric settings are stored as given.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Routing
{
    /// <summary>
    /// All state is in public fields, so a caller can change any value after construction,
    /// including the Tags, Regions and Channels that later code reads or copies into.
    /// </summary>
    internal class RouteProfile
    {
        public string PresetName;
        public string Label;
        public string Notes;
        public int Priority;
        public Size Dimensions;
        public Rect Bounds;
        public Modes.TransitMode Mode;
        /// <summary>
        /// Created only by SetDefaults, so it is null on a profile built from the transits
        /// constructor; the preset blocks append to it.
        /// </summary>
        public List<string> Tags;
        /// <summary>
        /// Created only by SetDefaults like Tags; the Cascade and Showcase presets add exactly as
        /// many regions as they add tags, five and four.
        /// </summary>
        public List<Rect> Regions;
        public int MaxStops;
        public int MinStops;
        public int Repeats;
        public double Angle;
        public bool IsEnabled;
        public bool UseSmoothing;
        public int Delay;
        public double Speed;
        public double Duration;
        /// <summary>
        /// Assigned only by the Transition and Sequence presets, each as three entries with only
        /// the first true; in every other case it stays null.
        /// </summary>
        public bool[] Flags;
        /// <summary>
        /// Its length is fixed by whichever code assigned it last, three, five or six entries, and
        /// ApplyTransits copies values into it without resizing it.
        /// </summary>
        public bool[] Channels;
        public bool IsAnimated;
        public bool IsLooping;
        public bool IsLocked;
        public double MinEaseIn;
        public double MaxEaseIn;
        public double Friction;
        public double Drag;
        public double MinEaseOut;
        public double MaxEaseOut;
        public double Tolerance;
        public double Threshold;
        public int Level;
        public bool IsAscending;
        public int Slots;
        public int Capacity;
        public Size Extent;
        public double Width;
        public double Height;
        public double Weight;
        public double Radius;
        public double Offset;
        public double Gap;
        public double Padding;
        public double Margin;
        public double Elevation;
        public double Sway;
        public double Pivot;
        public double Lift;
        public double Shift;
        public double Pitch;
        public double Yaw;
        public double Roll;
        public double Swing;
        public double Pause;
        public double Hold;
        public double Rise;
        public double Fall;
        public double Stride;
        public double Reach;
        public double Spread;
        public double Wobble;
        public double Sink;
        public double Bounce;
        public bool HasHead;
        public bool HasTail;
        public bool HasSide;
        public bool HasCap;

        /// <summary>
        /// Keeps a reference to the same list passed to the transits constructor, not a copy, so
        /// later changes to that list are visible through it.
        /// </summary>
        private List<Transits.PageLayout> sourceTransits;
        public List<Rendering.PenStyles.PenDescriptor> Entries;
        public List<Rendering.PenStyles.PenDescriptor> Anchors;
        public List<Charting.ChartLayout> Extras;

        /// <summary>
        /// SetDefaults is not called here, so Tags, Regions, Channels and Flags stay null, and
        /// numeric fields not named in the transits stay zero. Priority becomes 0 rather than the
        /// default 10. Entries, Anchors and Extras are created before ApplyTransits runs so that
        /// its entries and anchors keys can append to them. Because Channels is null at that point,
        /// any channels setting in the list is skipped.
        /// </summary>
        public RouteProfile(List<Transits.PageLayout> transits)
        {
            Entries = new List<Rendering.PenStyles.PenDescriptor>();
            Anchors = new List<Rendering.PenStyles.PenDescriptor>();
            HasHead = true;
            HasTail = true;
            HasSide = true;
            HasCap = true;
            Priority = 0;
            sourceTransits = transits;
            Extras = new List<Charting.ChartLayout>();
            ApplyTransits(transits);
        }

        /// <summary>
        /// Gives only the SetDefaults values; PresetName stays null, and Entries, Anchors and
        /// Extras stay null too.
        /// </summary>
        public RouteProfile()
        {
            SetDefaults();
        }

        /// <summary>
        /// SetDefaults must run first, because several preset blocks append to Tags and Regions,
        /// which only SetDefaults creates. Each block compares the name by string equality and
        /// overwrites only the fields it names. A name that matches no block keeps the pure
        /// defaults, with PresetName still recorded.
        /// </summary>
        public RouteProfile(string presetName)
        {
            SetDefaults();
            this.PresetName = presetName;

            if (presetName == App.Strings.AttributeNames.Ladder)
            {
                // MaxStops 10 and MinStops 6 replace the default MaxStops of 5 and the MinStops of
                // 0.
                MaxStops = 10;
                Level = 5;
                MinStops = 6;
            }

            if (presetName == App.Strings.AttributeNames.Tolerant)
            {
                Tolerance = 0.15;
                Threshold = 0.15;
            }

            if (presetName == App.Strings.AttributeNames.Descend)
            {
                IsAscending = false;
                Speed = 0.05;
            }

            if (presetName == App.Strings.AttributeNames.SingleChannel)
            {
                UseSmoothing = true;
                Channels = new bool[] { true, false, false };
            }

            if (presetName == App.Strings.AttributeNames.Slow)
            {
                Duration = 5;
                Speed = 1.5;
            }

            if (presetName == App.Strings.AttributeNames.Spin)
            {
                IsAnimated = true;
                IsLooping = true;
                UseSmoothing = true;
                MaxStops = 10;
                // Angle is 0 by default, so this is the only preset that sets a non-zero angle.
                Angle = 36;
                Duration = 5;
                Speed = 2.5;
            }

            if (presetName == App.Strings.AttributeNames.Eased)
            {
                // Equal minimum and maximum collapse each ease range to a single value: ease-in
                // 0.1 and ease-out 0.5.
                MinEaseIn = 0.1;
                MaxEaseIn = 0.1;
                MinEaseOut = 0.5;
                MaxEaseOut = 0.5;
            }

            if (presetName == App.Strings.AttributeNames.Slow)
            {
                Duration = 5;
                Speed = 1.5;
            }

            if (presetName == App.Strings.AttributeNames.Glide || presetName == App.Strings.AttributeNames.Drift)
            {
                // These are the same friction and drag values SetDefaults already set, so Glide
                // and Drift keep the default motion values. Only HeavyDrag below raises drag
                // tenfold, to 0.05.
                Friction = 0.1;
                Drag = 0.005;
            }

            if (presetName == App.Strings.AttributeNames.HeavyDrag)
            {
                Friction = 0.1;
                Drag = 0.05;
            }

            if (presetName == App.Strings.AttributeNames.Motion)
            {
                // Every value here equals the one SetDefaults already set, so a Motion profile
                // keeps the default motion values.
                Channels = new bool[] { true, true, true };
                Spread = 30;
                Wobble = 40;
                Sink = 20;
                Bounce = 30;
                Stride = 80;
                Reach = 100;
                Rise = 20;
                Fall = 50;
                Pause = 10;
                Hold = 30;
                UseSmoothing = true;
            }

            if (presetName == App.Strings.AttributeNames.Slide || presetName == App.Strings.AttributeNames.Fade || presetName == App.Strings.AttributeNames.Zoom || presetName == App.Strings.AttributeNames.Wipe)
            {
                // The four names share friction 0.1, drag 0.005 and smoothing, and Slide then
                // overrides two of them. A Slide profile ends with drag 0.01 and smoothing off;
                // Fade, Zoom and Wipe keep 0.005 and smoothing on.
                Friction = 0.1;
                Drag = 0.005;
                UseSmoothing = true;
                if (presetName == App.Strings.AttributeNames.Slide)
                {
                    Drag = 0.01;
                    UseSmoothing = false;
                }
            }

            if (presetName == App.Strings.AttributeNames.SmoothEased)
            {
                // Matches the Eased values, with smoothing also set on.
                UseSmoothing = true;
                MinEaseIn = 0.1;
                MaxEaseIn = 0.1;
                MinEaseOut = 0.5;
                MaxEaseOut = 0.5;
            }

            if (presetName == App.Strings.AttributeNames.Smooth)
            {
                UseSmoothing = true;
            }

            if (presetName == App.Strings.AttributeNames.Quick)
            {
                // The three speed presets differ only in their pairs: Quick sets speed 1 and
                // duration 3, Fast sets 5 and 5, Rush sets 5 and 3.
                UseSmoothing = true;
                Speed = 1;
                Duration = 3;
            }

            if (presetName == App.Strings.AttributeNames.Fast)
            {
                UseSmoothing = true;
                Speed = 5;
                Duration = 5;
            }

            if (presetName == App.Strings.AttributeNames.Rush)
            {
                UseSmoothing = true;
                Speed = 5;
                Duration = 3;
            }

            if (presetName == App.Strings.AttributeNames.Transition)
            {
                Friction = 0.1;
                Drag = 0.005;
                UseSmoothing = true;
                // The five tags added here line up in count with the five-entry Channels array
                // assigned below.
                Tags.Add(App.Strings.AttributeNames.Smooth);
                Tags.Add(App.Strings.AttributeNames.Zoom);
                Tags.Add(App.Strings.AttributeNames.Slide);
                Tags.Add(App.Strings.AttributeNames.Fade);
                Tags.Add(App.Strings.AttributeNames.Wipe);

                Channels = new bool[] { true, true, true, true, true };
                Flags = new bool[] { true, false, false };
            }

            if (presetName == App.Strings.AttributeNames.Sequence)
            {
                UseSmoothing = true;
                // Six tags are added and six channels assigned, with Repeats set to 3.
                Repeats = 3;
                Tags.Add(App.Strings.AttributeNames.Rotate);
                Tags.Add(App.Strings.AttributeNames.Flip);
                Tags.Add(App.Strings.AttributeNames.Shake);
                Tags.Add(App.Strings.AttributeNames.Pulse);
                Tags.Add(App.Strings.AttributeNames.Scale);
                Tags.Add(App.Strings.AttributeNames.Blur);
                Channels = new bool[] { true, true, true, true, true, true };
                Flags = new bool[] { true, false, false };
            }

            if (presetName == App.Strings.AttributeNames.Cascade)
            {
                Tags.Add(App.Strings.AttributeNames.Grow);
                Tags.Add(App.Strings.AttributeNames.Shrink);
                Tags.Add(App.Strings.AttributeNames.Stretch);
                Tags.Add(App.Strings.AttributeNames.Squeeze);
                Tags.Add(App.Strings.AttributeNames.Scale);

                // Four regions of 0.8 by 0.8 and a last one of 1 by 1, all at the origin, added in
                // the same order as the five tags above.
                Regions.Add(new Rect(0, 0, 0.8, 0.8));
                Regions.Add(new Rect(0, 0, 0.8, 0.8));
                Regions.Add(new Rect(0, 0, 0.8, 0.8));
                Regions.Add(new Rect(0, 0, 0.8, 0.8));
                Regions.Add(new Rect(0, 0, 1, 1));
            }

            if (presetName == App.Strings.AttributeNames.Showcase)
            {
                UseSmoothing = true;
                // Delay 50, speed 2 and three repeats, with one 0.8 region followed by three full
                // 1 by 1 regions for the four tags.
                Delay = 50;
                Speed = 2;
                Repeats = 3;
                Tags.Add(App.Strings.AttributeNames.Grow);
                Tags.Add(App.Strings.AttributeNames.Swirl);
                Tags.Add(App.Strings.AttributeNames.Spin);
                Tags.Add(App.Strings.AttributeNames.Blur);

                Regions.Add(new Rect(0, 0, 0.8, 0.8));
                Regions.Add(new Rect(0, 0, 1, 1));
                Regions.Add(new Rect(0, 0, 1, 1));
                Regions.Add(new Rect(0, 0, 1, 1));
            }
        }

        private void SetDefaults()
        {
            // Sets only part of the fields; MinStops, Level, Duration, Speed, ease values and the
            // four Has flags are left at zero or false. Tags and Regions start empty, Channels
            // holds three true entries, and MaxStops 5 with Priority 10 apply until a preset or
            // setting changes them.
            UseSmoothing = true;
            Tags = new List<string>();
            Regions = new List<Rect>();
            Priority = 10;
            MaxStops = 5;
            Slots = 3;
            Capacity = 10;
            Angle = 0;
            IsEnabled = true;
            Friction = 0.1;
            Drag = 0.005;
            Channels = new bool[] { true, true, true };
            Spread = 30;
            Wobble = 40;
            Sink = 20;
            Bounce = 30;
            Stride = 80;
            Reach = 100;
            Rise = 20;
            Fall = 50;
            Pause = 10;
            Hold = 30;
        }

        /// <summary>
        /// Walks the settings in list order and tests each name against every key. Each match
        /// overwrites one field, so a later setting with the same name wins. MaxStopsKey,
        /// StopCountKey and StopLimitKey all write MaxStops, so whichever of them comes last
        /// decides it. Entries and anchors append, so applying the same list twice adds each
        /// descriptor twice. A name that matches no key is ignored.
        /// </summary>
        public void ApplyTransits(List<Transits.PageLayout> transits)
        {
            foreach (var transit in transits)
            {
                // Skipped when either array is null; on a profile from the transits constructor
                // Channels is always null at this point.
                if (transit.Name == App.Strings.AttributeNames.ChannelsKey && Channels != null && transit.Flags != null)
                {
                    for (int i = 0; i < Channels.Length; i++)
                    {
                        // Flags must hold at least Channels.Length entries, or the index
                        // throws. Presets create arrays of 3, 5 or 6 channels, so the length
                        // needed depends on which preset ran. Values are copied into the existing
                        // array rather than replacing it.
                        Channels[i] = transit.Flags[i];
                    }
                }

                if (transit.Name == App.Strings.AttributeNames.SmoothingKey)
                {
                    // The boolean keys take BoolValue directly and ignore Value.
                    UseSmoothing = transit.BoolValue;
                }

                if (transit.Name == App.Strings.AttributeNames.AnimatedKey)
                {
                    IsAnimated = transit.BoolValue;
                }
                if (transit.Name == App.Strings.AttributeNames.AscendingKey)
                {
                    IsAscending = transit.BoolValue;
                }
                if (transit.Name == App.Strings.AttributeNames.LoopingKey)
                {
                    IsLooping = transit.BoolValue;
                }
                if (transit.Name == App.Strings.AttributeNames.MaxStopsKey)
                {
                    // When Value holds a fraction, the int cast drops it toward zero, so 7.9
                    // becomes 7.
                    MaxStops = (int)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.MinStopsKey)
                {
                    MinStops = (int)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.StopCountKey)
                {
                    MaxStops = (int)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.StopLimitKey)
                {
                    MaxStops = (int)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.LevelKey)
                {
                    Level = (int)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.DurationKey)
                {
                    Duration = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.SpeedKey)
                {
                    Speed = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.MinEaseInKey)
                {
                    // The division happens before the cast, in Value's own type. With a floating
                    // value, a setting of 10 becomes an ease of 0.1.
                    MinEaseIn = (double)(transit.Value / 100);
                }
                if (transit.Name == App.Strings.AttributeNames.MaxEaseInKey)
                {
                    MaxEaseIn = (double)(transit.Value / 100);
                }
                if (transit.Name == App.Strings.AttributeNames.MinEaseOutKey)
                {
                    MinEaseOut = (double)(transit.Value / 100);
                }
                if (transit.Name == App.Strings.AttributeNames.MaxEaseOutKey)
                {
                    MaxEaseOut = (double)(transit.Value / 100);
                }
                if (transit.Name == App.Strings.AttributeNames.FrictionKey)
                {
                    // Friction and drag use the same scaling, so the default drag of 0.005
                    // corresponds to a setting of 0.5.
                    Friction = (double)(transit.Value / 100);
                }
                if (transit.Name == App.Strings.AttributeNames.DragKey)
                {
                    Drag = (double)(transit.Value / 100);
                }
                if (transit.Name == App.Strings.AttributeNames.SpreadKey)
                {
                    // Spread through Fall are stored unscaled, unlike the ease, friction and drag
                    // values above.
                    Spread = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.WobbleKey)
                {
                    Wobble = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.SinkKey)
                {
                    Sink = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.BounceKey)
                {
                    Bounce = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.StrideKey)
                {
                    Stride = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.ReachKey)
                {
                    Reach = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.PauseKey)
                {
                    Pause = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.HoldKey)
                {
                    Hold = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.RiseKey)
                {
                    Rise = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.FallKey)
                {
                    Fall = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.PriorityKey)
                {
                    // Priority uses the same int cast as the stop counts.
                    Priority = (int)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.PitchKey)
                {
                    // Pitch, Yaw, Roll, Swing, Lift and Shift are set nowhere else, so they stay 0
                    // unless a setting names them.
                    Pitch = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.YawKey)
                {
                    Yaw = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.RollKey)
                {
                    Roll = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.SwingKey)
                {
                    Swing = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.LiftKey)
                {
                    Lift = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.ShiftKey)
                {
                    Shift = (double)transit.Value;
                }
                if (transit.Name == App.Strings.AttributeNames.HeadKey)
                {
                    // HeadKey needs at least one value in Flags, and TailSideCapKey needs at
                    // least three, read in the order tail, side, cap. A null array throws here.
                    HasHead = transit.Flags[0];
                }
                if (transit.Name == App.Strings.AttributeNames.TailSideCapKey)
                {
                    HasTail = transit.Flags[0];
                    HasSide = transit.Flags[1];
                    HasCap = transit.Flags[2];
                }
                if (transit.Name == App.Strings.AttributeNames.EntriesKey && Entries != null)
                {
                    // Each entries setting appends one descriptor built from the setting's pen and
                    // brush values. The null guard matters on profiles from the default or preset
                    // constructors, which never create Entries or Anchors, so these keys are
                    // skipped there.
                    var color = new Rendering.PenStyles.PenDescriptor(transit.PenValue, transit.BrushValue);
                    Entries.Add(color);
                }
                if (transit.Name == App.Strings.AttributeNames.AnchorsKey && Anchors != null)
                {
                    var color = new Rendering.PenStyles.PenDescriptor(transit.PenValue, transit.BrushValue);
                    Anchors.Add(color);
                }
                // An extras setting replaces the extras with its items. Every item must be a
                // ChartLayout, or the cast throws InvalidCastException.
                if (transit.Name == App.Strings.AttributeNames.ExtrasKey)
                {
                    // Replacing the list rather than clearing it means any reference to the
                    // earlier Extras list keeps its old items. On default and preset profiles,
                    // where Extras starts null, this key is the only way Extras gets a list.
                    Extras = new List<Charting.ChartLayout>();
                    foreach (var item in transit.Items)
                    {
                        var rectangle = (Charting.ChartLayout)item;
                        Extras.Add(rectangle);
                    }
                }
            }
        }
    }
}
