using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using AnimationTimelines;
using ElementModels;

namespace Formulas
{
    /// <summary>
    /// The timed entry of one item on the editor's timelines. Its sections are points in time:
    /// each holds the effects that start there and the keyframes set there. The keyframes belong
    /// to the entry's timelines, one per animated property. Animations are the effects of the
    /// first section (time zero), where the editor puts new effects; SelectedIndex is the effect
    /// selected among them. sd is the section being edited, ElZBHiYly the sections, timelines
    /// and the stack of cut effects and timelines.
    /// </summary>
    internal class ColumnFormula
    {
        public object Item;
        public List<AnimationBase> Animations;
        public int SelectedIndex;
        public FormulaSection sd;
        public FormulaTimeline ElZBHiYly;

        public ColumnFormula(object item)
        {
            Item = item;
            ElZBHiYly = new FormulaTimeline();
            sd = new FormulaSection(TimeSpan.Zero);
            ElZBHiYly.vQBKv4eSI.Add(sd);
            // The first section's effects are the item's own list, the one saved and played.
            if (item is SceneItem) sd.mOwlwX0JW.f9loQDyby = ((SceneItem)item).Animations;
            Animations = sd.mOwlwX0JW.f9loQDyby;
        }

        /// <summary>
        /// The value the property's keyframe has in the section at the column (sections counted
        /// in time order); 0 when the column has no section or the section no such keyframe.
        /// </summary>
        public double GetColumnValue(DependencyProperty property, int column)
        {
            if (column < 0 || column >= ElZBHiYly.vQBKv4eSI.Count) return 0;
            FormulaSection section = ElZBHiYly.vQBKv4eSI[column];
            foreach (Timeline timeline in ElZBHiYly.kgcAks9Fx)
            {
                if (LayoutHelper.GetTargetDependencyProperty(timeline) != property) continue;
                foreach (object keyFrame in section.E4yn68UCN)
                {
                    if (keyFrame is DoubleKeyFrame && LayoutHelper.KJ1OYHGwC(timeline, keyFrame))
                    {
                        return ((DoubleKeyFrame)keyFrame).Value;
                    }
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// A point in time of an entry, with the effects starting there and the keyframes set there.
    /// </summary>
    internal class FormulaSection
    {
        public TimeSpan tkBQrxSqy;
        public EffectSet mOwlwX0JW;
        public List<object> E4yn68UCN;

        public FormulaSection(TimeSpan time)
        {
            tkBQrxSqy = time;
            mOwlwX0JW = new EffectSet();
            E4yn68UCN = new List<object>();
        }

        /// <summary>
        /// Moves the section to the time; its keyframes move with it.
        /// </summary>
        public void OJW3bEm2I(TimeSpan time)
        {
            tkBQrxSqy = time;
            foreach (object keyFrame in E4yn68UCN)
            {
                if (keyFrame is DoubleKeyFrame) ((DoubleKeyFrame)keyFrame).KeyTime = KeyTime.FromTimeSpan(time);
                if (keyFrame is ColorKeyFrame) ((ColorKeyFrame)keyFrame).KeyTime = KeyTime.FromTimeSpan(time);
            }
        }
    }

    /// <summary>
    /// The effects of a section.
    /// </summary>
    internal class EffectSet
    {
        public List<AnimationBase> f9loQDyby = new List<AnimationBase>();
    }

    /// <summary>
    /// The sections of an entry, its keyframe timelines, and the cut effects and timelines
    /// waiting to be pasted (last cut on top).
    /// </summary>
    internal class FormulaTimeline
    {
        public List<FormulaSection> vQBKv4eSI = new List<FormulaSection>();
        public List<Timeline> kgcAks9Fx = new List<Timeline>();
        public List<object> es = new List<object>();

        /// <summary>
        /// Puts the sections back in time order after a section's time changed.
        /// </summary>
        public void OJW3bEm2I()
        {
            vQBKv4eSI.Sort((a, b) => a.tkBQrxSqy.CompareTo(b.tkBQrxSqy));
        }
    }
}
