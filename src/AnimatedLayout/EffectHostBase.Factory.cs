/*
 * Partial definition of EffectHostBase that sorts clip strips by direction, fills the StripCodes
 * list, and builds view hosts by name. FilterStrips picks from a given list the strips whose
 * Address.Direction belongs to the requested in or out family. InitializeStripCodes replaces
 * StripCodes with a fixed list of fourteen clip directions. CreateByName maps a name to a concrete
 * subclass, all built with the same flag and the same 800 by 400 rectangle, and falls back to a
 * plain EffectHostBase.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using AnimatedLayout;
using ButtonViews;
using ListViews;
using GridViews;
using TextViews;
using ImageViews;
using FrameViews;
using TabViews;
using ToolViews;
using ParticleEffects;
using SliderViews;
using MenuViews;
using PanelViews;
using ScrollViews;
using ProgressViews;
using BadgeViews;
using LabelViews;
using CardViews;
using IconViews;
using TooltipViews;
using HeaderViews;
using FooterViews;
using MenuBarViews;
using ToggleViews;
using StatusViews;
using PopupViews;
using CanvasViews;
using ListItemViews;
using GroupViews;
using App.Tree;
using BoardLayout;

namespace AnimatedLayout {
	internal partial class EffectHostBase {
		
		/// <summary>
		/// Builds a new list and leaves the input list untouched, keeping the input order. For
		/// ClipIn, a strip is kept when its direction is one of seven ClipIn values (horizontal,
		/// vertical, center, left, right, top, bottom); for ClipOut, the seven matching ClipOut
		/// values. Any other kind adds nothing, so the result is empty. For example, with kind
		/// ClipIn and strips whose directions are ClipInLeft, ClipOutTop and ClipInCenter, the
		/// result holds the first and third strips. A null list, or a strip with a null Address,
		/// throws as soon as it is reached.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<ClipControl> FilterStrips(ItemKind.StripKind kind, List<ClipControl> strips) { List<ClipControl> result = new List<ClipControl>(); foreach (ClipControl strip in strips) { if (kind==ItemKind.StripKind.ClipIn) { if (strip.Address.Direction==ItemKind.ClipDirection.ClipInHorizontal) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInCenter) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInLeft) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInRight) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInTop) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInBottom) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInVertical) { result.Add(strip); } } if (kind==ItemKind.StripKind.ClipOut) { if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutHorizontal) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutCenter) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutLeft) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutRight) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutTop) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutBottom) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutVertical) { result.Add(strip); } } }
			// The result is always a new list, never null, even when no strip matched.
			return result;
		}
		/// <summary>
		/// Assigns a new list each call instead of appending, so calling it again does not
		/// duplicate entries. The order is in and out horizontal and vertical first, then the four
		/// ClipIn sides, then the four ClipOut sides, then the two center values. Code that indexes
		/// into StripCodes depends on this order. NoInlining keeps the method as its own frame
		/// under the JIT.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeStripCodes() { StripCodes=new List<ItemKind.ClipDirection>() { ItemKind.ClipDirection.ClipInHorizontal,ItemKind.ClipDirection.ClipInVertical,ItemKind.ClipDirection.ClipOutHorizontal,ItemKind.ClipDirection.ClipOutVertical,ItemKind.ClipDirection.ClipInLeft,ItemKind.ClipDirection.ClipInRight,ItemKind.ClipDirection.ClipInTop,ItemKind.ClipDirection.ClipInBottom,ItemKind.ClipDirection.ClipOutLeft,ItemKind.ClipDirection.ClipOutRight,ItemKind.ClipDirection.ClipOutTop,ItemKind.ClipDirection.ClipOutBottom,ItemKind.ClipDirection.ClipInCenter,ItemKind.ClipDirection.ClipOutCenter}; }
		/// <summary>
		/// Tries the names in order, and the first match wins. Each branch accepts either the
		/// AttributeNames constant itself or the string that
		/// SettingsLookup.PropertyPaths.LookupKeyField returns for it, so a caller may pass either
		/// spelling. String == is an ordinal, case-sensitive comparison. The lookup runs anew in
		/// every branch tested, so an unmatched name costs one lookup per branch, twenty-eight in
		/// all. For example, a name equal to AttributeNames.CardView yields a new
		/// CardViews.CardView(true, Rect at x 0, y 0, width 800, height 400). Every branch passes
		/// the same constructor arguments. An unknown name returns a plain EffectHostBase with
		/// those same arguments rather than null. Each returned type must derive from
		/// EffectHostBase for these returns to compile.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EffectHostBase CreateByName(string name) { if (name==App.Strings.AttributeNames.ButtonView || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ButtonView)) return new ButtonViews.ButtonView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.KindHandler12 || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KindHandler12)) return new ListViews.KindHandler12(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ArcStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ArcStrip)) return new GridViews.ArcStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.KindHandler11 || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KindHandler11)) return new TextViews.KindHandler11(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindOne || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindOne)) return new ImageViews.ElementKindOne(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.DashedStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.DashedStrip)) return new FrameViews.DashedStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.HatchStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.HatchStrip)) return new TabViews.HatchStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.GlyphStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.GlyphStrip)) return new ToolViews.GlyphStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ParticleOverlay || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ParticleOverlay)) return new ParticleEffects.ParticleOverlay(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.DotStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.DotStrip)) return new SliderViews.DotStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.FillStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.FillStrip)) return new MenuViews.FillStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ImageStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ImageStrip)) return new PanelViews.ImageStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.KindHandler05 || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KindHandler05)) return new ScrollViews.KindHandler05(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindThree || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindThree)) return new ProgressViews.ElementKindThree(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.BadgeView || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.BadgeView)) return new BadgeViews.BadgeView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindFive || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindFive)) return new LabelViews.ElementKindFive(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.CardView || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.CardView)) return new CardViews.CardView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.BorderStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.BorderStrip)) return new IconViews.BorderStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindSix || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindSix)) return new TooltipViews.ElementKindSix(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.BarStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.BarStrip)) return new HeaderViews.BarStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.FooterView || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.FooterView)) return new FooterViews.FooterView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ClipStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ClipStrip)) return new MenuBarViews.ClipStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindSeven || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindSeven)) return new ToggleViews.ElementKindSeven(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.KindHandler24 || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KindHandler24)) return new StatusViews.KindHandler24(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.HeaderStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.HeaderStrip)) return new PopupViews.HeaderStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.CanvasView || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.CanvasView)) return new CanvasViews.CanvasView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.CaptionStrip || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.CaptionStrip)) return new ListItemViews.CaptionStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.GroupView || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.GroupView)) return new GroupViews.GroupView(true,new Rect(0,0,800,400)); return new EffectHostBase(true,new Rect(0,0,800,400)); }
	}
}
