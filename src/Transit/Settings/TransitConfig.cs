using System.Runtime.CompilerServices;
using System.Windows;
using App.Strings;
using gvaZnrBgAhiP3blBmOV;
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
        /// Defaults apply until ApplyTransits overrides them, and only the name matched below
        /// starts with Looping and Clamped off.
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
            if (Name == AttributeNames.Ol9ejiV04I)
            {
                Looping = false;
                Clamped = false;
            }
        }

        /// <summary>
        /// Each entry is checked against every key, so a repeated key lets the last entry win, and
        /// unrecognised keys are ignored. A null list keeps all current values.
        /// </summary>
        public void ApplyTransits (List<PageLayout> transits)
        {
            if (transits == null) return;
            foreach (PageLayout a in transits)
            {
                if (a.dkKj2iX6b == AttributeNames.Dgpbiind6o) StartTime = (int)a.JvlywPcAP;
                if (a.dkKj2iX6b == AttributeNames.kucbEP6Y5n) EndTime = (int)a.JvlywPcAP;
                if (a.dkKj2iX6b == AttributeNames.RAcbqVMeR4) HoldTime = (int)a.JvlywPcAP;
                if (a.dkKj2iX6b == AttributeNames.adq) FadeTime = (int)a.JvlywPcAP;
                if (a.dkKj2iX6b == AttributeNames.VjsbHjcsQr) Enabled = a.rbB92j8G4;
                if (a.dkKj2iX6b == AttributeNames.ZSCb8psqii) Reversed = a.rbB92j8G4;
                // This one entry sets three flags at once, so its bge needs at least three
                // elements or indexing throws.
                if (a.dkKj2iX6b == AttributeNames.n9slVbfpo2)
                {
                    Visible = a.bge[0];
                    Looping = a.bge[1];
                    Clamped = a.bge[2];
                }
                if (a.dkKj2iX6b == AttributeNames.adr) InitialValue = (double)a.JvlywPcAP;
                if (a.dkKj2iX6b == AttributeNames.ads) FinalValue = (double)a.JvlywPcAP;
                if (a.dkKj2iX6b == AttributeNames.HsUbvI6ts0) Steps = (int)a.JvlywPcAP;
                if (a.dkKj2iX6b == AttributeNames.adt) Repeats = (int)a.JvlywPcAP;
                if (a.dkKj2iX6b == AttributeNames.HhYngVLlWy) Priority = (int)a.JvlywPcAP;
            }
        }
    }
}
