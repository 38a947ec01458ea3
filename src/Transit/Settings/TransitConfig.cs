/*
 * Builds playback settings for a named transit: the constructor fills fixed defaults, then
 * ApplyTransits overrides individual fields from a list of named entries. Entries are matched by
 * exact name and unmatched entries are ignored, so any field no entry names keeps its constructor
 * default.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using App.Strings;
using Transits;
using System.Collections.Generic;

namespace Transit.Settings
{
    class TransitConfig
    {
        public string Name;
        public int StartTime;
        public int EndTime;
        public int HoldTime;
        public int FadeTime;
        public double InitialValue;
        public double FinalValue;
        public int Steps;
        public int Repeats;
        public bool Enabled;
        public bool Reversed;
        public bool Visible;
        public bool Looping;
        public bool Clamped;
        public int Priority;
        public int Columns;
        public int Rows;
        public int Layers;
        public double Precision;
        public double[] Samples;

        /// <summary>
        /// Defaults are 100 for each of the four timing values, a 0 to 2 value range over 2 steps
        /// and 2 repeats, and all five flags on; for one specific name, Looping and Clamped start
        /// off instead.
        /// </summary>
        public TransitConfig (string a)
        {
            Name = a;
            Enabled = true;
            Reversed = true;
            StartTime = 100;
            EndTime = 100;
            HoldTime = 100;
            FadeTime = 100;
            InitialValue = 0;
            FinalValue = 2;
            Steps = 2;
            Repeats = 2;
            Priority = 1;
            Visible = true;
            Looping = true;
            Clamped = true;
            // The three-flag entry in ApplyTransits can turn these back on.
            if (Name == AttributeNames.Ol9ejiV04I)
            {
                Looping = false;
                Clamped = false;
            }
        }

        /// <summary>
        /// Entries are applied in list order, so if a name appears twice the later value wins; a
        /// null list changes nothing. Numeric fields take the entry's Value and boolean ones its
        /// BoolValue.
        /// </summary>
        public void ApplyTransits (List<PageLayout> transits)
        {
            if (transits == null) return;
            foreach (PageLayout a in transits)
            {
                if (a.Name == AttributeNames.Dgpbiind6o) StartTime = (int)a.Value;
                if (a.Name == AttributeNames.kucbEP6Y5n) EndTime = (int)a.Value;
                if (a.Name == AttributeNames.RAcbqVMeR4) HoldTime = (int)a.Value;
                if (a.Name == AttributeNames.adq) FadeTime = (int)a.Value;
                if (a.Name == AttributeNames.VjsbHjcsQr) Enabled = a.BoolValue;
                if (a.Name == AttributeNames.ZSCb8psqii) Reversed = a.BoolValue;
                // This one entry sets three flags at once, so its Flags needs at least three
                // elements or indexing throws.
                if (a.Name == AttributeNames.n9slVbfpo2)
                {
                    Visible = a.Flags[0];
                    Looping = a.Flags[1];
                    Clamped = a.Flags[2];
                }
                if (a.Name == AttributeNames.adr) InitialValue = (double)a.Value;
                if (a.Name == AttributeNames.ads) FinalValue = (double)a.Value;
                if (a.Name == AttributeNames.HsUbvI6ts0) Steps = (int)a.Value;
                if (a.Name == AttributeNames.adt) Repeats = (int)a.Value;
                if (a.Name == AttributeNames.HhYngVLlWy) Priority = (int)a.Value;
            }
        }
    }
}
