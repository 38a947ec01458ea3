/*
 * Routes strip filtering to the parent effect, names each effect kind, and configures bound value
 * controls for it. Every branch compares exact runtime types with `==`, so a subclass of a listed
 * type matches none of them and takes the fallback. `DispatchStrips` reads the shared `Parent`
 * reference, while `GetKindName` and the two binding methods look at the type of this instance. In
 * both binding methods the `ElementKindSix` block runs after the general rule, so its values
 * replace the defaults for that type.
 */
using System.Collections.Generic;
using App.Strings;
using App.Tree;
using App.Visuals;
using BadgeViews;
using BoardLayout;
using ButtonViews;
using CanvasViews;
using CardViews;
using FooterViews;
using FrameViews;
using GridViews;
using GroupViews;
using HeaderViews;
using IconViews;
using ImageViews;
using LabelViews;
using ListItemViews;
using ListViews;
using MenuBarViews;
using MenuViews;
using PanelViews;
using ParticleEffects;
using PopupViews;
using ProgressViews;
using ScrollViews;
using SettingsLookup;
using SliderViews;
using StatusViews;
using TabViews;
using TextViews;
using ToggleViews;
using ToolViews;
using TooltipViews;

namespace AnimatedLayout
{
    internal partial class EffectHostBase
    {
        /// <summary>
        /// Hands the strip filtering to the concrete type of the parent effect.
        /// </summary>
        public List<ClipControl> DispatchStrips(ItemKind.StripKind kind, List<ClipControl> strips)
        {
            // Without a parent there is nothing to dispatch to, so callers must accept a null
            // result here as well as from the final fallback.
            if (Parent == null)
                return null;

            // The type is read once and compared by exact equality. A subclass of, say,
            // `ButtonView` matches no branch and ends up returning null.
            var parentType = Parent.GetType();

            // Each branch casts `Parent` to the type just checked, so the cast cannot fail and the
            // call binds to the `FilterStrips` member seen on that concrete type. The order of the
            // checks does not matter, because exact type matches exclude one another.
            if (parentType == typeof(ButtonView))
                return ((ButtonView)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(KindHandler12))
                return ((KindHandler12)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ArcStrip))
                return ((ArcStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(KindHandler11))
                return ((KindHandler11)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ElementKindOne))
                return ((ElementKindOne)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(DashedStrip))
                return ((DashedStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(HatchStrip))
                return ((HatchStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(GlyphStrip))
                return ((GlyphStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ParticleOverlay))
                return ((ParticleOverlay)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(DotStrip))
                return ((DotStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(FillStrip))
                return ((FillStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ImageStrip))
                return ((ImageStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(KindHandler05))
                return ((KindHandler05)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ElementKindThree))
                return ((ElementKindThree)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(BadgeView))
                return ((BadgeView)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ElementKindFive))
                return ((ElementKindFive)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(BorderStrip))
                return ((BorderStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ElementKindSix))
                return ((ElementKindSix)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(CardView))
                return ((CardView)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(BarStrip))
                return ((BarStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(FooterView))
                return ((FooterView)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ClipStrip))
                return ((ClipStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(ElementKindSeven))
                return ((ElementKindSeven)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(KindHandler24))
                return ((KindHandler24)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(HeaderStrip))
                return ((HeaderStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(CanvasView))
                return ((CanvasView)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(CaptionStrip))
                return ((CaptionStrip)Parent).FilterStrips(kind, strips);
            if (parentType == typeof(GroupView))
                return ((GroupView)Parent).FilterStrips(kind, strips);
            // Only a parent whose runtime type is exactly `EffectHostBase` reaches this branch.
            // The call goes through `Parent` directly, with no cast.
            if (parentType == typeof(EffectHostBase))
                return Parent.FilterStrips(kind, strips);

            // Any unlisted parent type, including subclasses of listed ones, gets null rather than
            // the unfiltered `strips`.
            return null;
        }

        /// <summary>
        /// Returns the display name of this effect's kind.
        /// </summary>
        public string GetKindName()
        {
            // Unlike `DispatchStrips`, this uses the type of the current instance, not of
            // `Parent`. The checks are listed in a different order from `DispatchStrips`, which
            // has no effect because only one exact match is possible.
            var type = GetType();

            if (type == typeof(ImageStrip))
                return AttributeNames.ImageStrip;
            if (type == typeof(FillStrip))
                return AttributeNames.FillStrip;
            if (type == typeof(ElementKindOne))
                return AttributeNames.ElementKindOne;
            if (type == typeof(KindHandler12))
                return AttributeNames.KindHandler12;
            if (type == typeof(DotStrip))
                return AttributeNames.DotStrip;
            if (type == typeof(KindHandler11))
                return AttributeNames.KindHandler11;
            if (type == typeof(HatchStrip))
                return AttributeNames.HatchStrip;
            if (type == typeof(ButtonView))
                return AttributeNames.ButtonView;
            if (type == typeof(DashedStrip))
                return AttributeNames.DashedStrip;
            if (type == typeof(GlyphStrip))
                return AttributeNames.GlyphStrip;
            if (type == typeof(KindHandler05))
                return AttributeNames.KindHandler05;
            if (type == typeof(ArcStrip))
                return AttributeNames.ArcStrip;
            if (type == typeof(ParticleOverlay))
                return AttributeNames.ParticleOverlay;
            if (type == typeof(ElementKindThree))
                return AttributeNames.ElementKindThree;
            if (type == typeof(BadgeView))
                return AttributeNames.BadgeView;
            if (type == typeof(ElementKindFive))
                return AttributeNames.ElementKindFive;
            if (type == typeof(BorderStrip))
                return AttributeNames.BorderStrip;
            if (type == typeof(ElementKindSix))
                return AttributeNames.ElementKindSix;
            if (type == typeof(BarStrip))
                return AttributeNames.BarStrip;
            if (type == typeof(CardView))
                return AttributeNames.CardView;
            if (type == typeof(FooterView))
                return AttributeNames.FooterView;
            if (type == typeof(ClipStrip))
                return AttributeNames.ClipStrip;
            if (type == typeof(ElementKindSeven))
                return AttributeNames.ElementKindSeven;
            if (type == typeof(KindHandler24))
                return AttributeNames.KindHandler24;
            if (type == typeof(HeaderStrip))
                return AttributeNames.HeaderStrip;
            if (type == typeof(CanvasView))
                return AttributeNames.CanvasView;
            if (type == typeof(CaptionStrip))
                return AttributeNames.CaptionStrip;
            if (type == typeof(GroupView))
                return AttributeNames.GroupView;

            // Instances of exactly `EffectHostBase`, and any type not listed, fall back to the
            // generic `EffectHost` name. This method therefore never returns null, which differs
            // from the fallback of `DispatchStrips`.
            return AttributeNames.EffectHost;
        }

        /// <summary>
        /// Sets the range and step of a bound value control.
        /// </summary>
        public void AdjustSmallStep(ClipBinding binding)
        {
            // This is the default for every effect type: `FromValue` and `ToValue` span 0 to 1 in
            // steps of 0.005, which gives 200 steps across the range. Bindings of any other kind
            // are left untouched by this method.
            if (binding.Binding == ItemKind.ClipDirection.FromValue || binding.Binding == ItemKind.ClipDirection.ToValue)
                binding.SetBounds(0d, 1d, 0.005, false);

            // This check comes after the default so that it overwrites it. For an `ElementKindSix`
            // `FromValue` binding, `SetBounds` is called twice, and the last call leaves 0.1 to
            // 1000 with step 0.1. Moving this block above the default would let the 0 to 1 range
            // win.
            if (GetType() == typeof(ElementKindSix))
            {
                // The range starts at 0.1, not 0, so zero cannot be chosen for this type. It gives
                // (1000 − 0.1) / 0.1 = 9999 steps.
                if (binding.Binding == ItemKind.ClipDirection.FromValue || binding.Binding == ItemKind.ClipDirection.ToValue)
                    binding.SetBounds(0.1, 1000d, 0.1, false);
            }
        }

        /// <summary>
        /// Sets the label text of a bound value control.
        /// </summary>
        public void UpdateLabelText(ClipBinding binding)
        {
            // Only `FromLabel` and `ToLabel` bindings get text here, resolved through
            // `PropertyPaths.LookupKeyField`. Any other binding keeps whatever `Text` it already
            // had.
            if (binding.Binding == ItemKind.ClipDirection.FromLabel)
                binding.Text = PropertyPaths.LookupKeyField(AttributeNames.FromLabel);
            else if (binding.Binding == ItemKind.ClipDirection.ToLabel)
                binding.Text = PropertyPaths.LookupKeyField(AttributeNames.ToLabel);

            // As in `AdjustSmallStep`, this override runs after the default label is set, so for
            // `ElementKindSix` the second assignment replaces the first.
            if (GetType() == typeof(ElementKindSix))
            {
                // The range label and the unit suffix are looked up separately and joined with no
                // separator. Any spacing between them must come from the looked-up strings
                // themselves.
                if (binding.Binding == ItemKind.ClipDirection.FromLabel)
                    binding.Text = PropertyPaths.LookupKeyField(AttributeNames.RangeFromLabel) + PropertyPaths.LookupKeyField(AttributeNames.UnitSuffix);
                if (binding.Binding == ItemKind.ClipDirection.ToLabel)
                    binding.Text = PropertyPaths.LookupKeyField(AttributeNames.RangeToLabel) + PropertyPaths.LookupKeyField(AttributeNames.UnitSuffix);
            }
        }
    }
}
