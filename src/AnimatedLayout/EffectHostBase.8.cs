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
		/// Only ClipIn and ClipOut select anything; any other kind returns an empty list. Each
		/// strip's single direction can equal at most one of the seven values checked for its kind,
		/// so no strip is added twice. Input order is kept. A null list throws in the foreach, and
		/// a null element throws when its Address is read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<ClipControl> FilterStrips(ItemKind.StripKind kind, List<ClipControl> strips) { List<ClipControl> result = new List<ClipControl>(); foreach (ClipControl strip in strips) { if (kind==ItemKind.StripKind.ClipIn) { if (strip.Address.Direction==ItemKind.ClipDirection.ClipInHorizontal) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInCenter) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInLeft) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInRight) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInTop) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInBottom) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipInVertical) { result.Add(strip); } } if (kind==ItemKind.StripKind.ClipOut) { if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutHorizontal) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutCenter) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutLeft) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutRight) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutTop) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutBottom) { result.Add(strip); } if (strip.Address.Direction==ItemKind.ClipDirection.ClipOutVertical) { result.Add(strip); } } }
			// Always a new list, so the caller's strips list is never changed. It is empty, not
			// null, when no strip matches.
			return result;
		}
		/// <summary>
		/// Assigns a new list instead of adding to the old one, so calling this again leaves
		/// exactly fourteen codes with no duplicates. These are the seven in and seven out
		/// directions that FilterStrips accepts. A new direction has to be added here and there, or
		/// it will be listed but never filtered, or filtered but never listed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeStripCodes() { StripCodes=new List<ItemKind.ClipDirection>() { ItemKind.ClipDirection.ClipInHorizontal,ItemKind.ClipDirection.ClipInVertical,ItemKind.ClipDirection.ClipOutHorizontal,ItemKind.ClipDirection.ClipOutVertical,ItemKind.ClipDirection.ClipInLeft,ItemKind.ClipDirection.ClipInRight,ItemKind.ClipDirection.ClipInTop,ItemKind.ClipDirection.ClipInBottom,ItemKind.ClipDirection.ClipOutLeft,ItemKind.ClipDirection.ClipOutRight,ItemKind.ClipDirection.ClipOutTop,ItemKind.ClipDirection.ClipOutBottom,ItemKind.ClipDirection.ClipInCenter,ItemKind.ClipDirection.ClipOutCenter}; }
		/// <summary>
		/// Candidates are tried in the listed order, and the first match wins. Each one matches
		/// either its attribute name itself or the key that LookupKeyField returns for that name.
		/// Because of the ||, LookupKeyField runs only when the direct comparison fails, so a name
		/// that matches nothing triggers all 28 lookups.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EffectHostBase CreateByName(string name) { if (name==App.Strings.AttributeNames.ButtonViewName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ButtonViewName)) return new ButtonViews.ButtonView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.KindHandler12Name || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KindHandler12Name)) return new ListViews.KindHandler12(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ArcStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ArcStripName)) return new GridViews.ArcStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.KindHandler11Name || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KindHandler11Name)) return new TextViews.KindHandler11(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindOneName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindOneName)) return new ImageViews.ElementKindOne(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.DashedStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.DashedStripName)) return new FrameViews.DashedStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.HatchStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.HatchStripName)) return new TabViews.HatchStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.GlyphStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.GlyphStripName)) return new ToolViews.GlyphStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ParticleOverlayName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ParticleOverlayName)) return new ParticleEffects.ParticleOverlay(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.DotStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.DotStripName)) return new SliderViews.DotStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.FillStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.FillStripName)) return new MenuViews.FillStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ImageStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ImageStripName)) return new PanelViews.ImageStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.KindHandler05Name || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KindHandler05Name)) return new ScrollViews.KindHandler05(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindThreeName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindThreeName)) return new ProgressViews.ElementKindThree(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.BadgeViewName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.BadgeViewName)) return new BadgeViews.BadgeView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindFiveName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindFiveName)) return new LabelViews.ElementKindFive(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.CardViewName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.CardViewName)) return new CardViews.CardView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.BorderStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.BorderStripName)) return new IconViews.BorderStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindSixName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindSixName)) return new TooltipViews.ElementKindSix(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.BarStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.BarStripName)) return new HeaderViews.BarStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.FooterViewName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.FooterViewName)) return new FooterViews.FooterView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ClipStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ClipStripName)) return new MenuBarViews.ClipStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.ElementKindSevenName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ElementKindSevenName)) return new ToggleViews.ElementKindSeven(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.KindHandler24Name || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KindHandler24Name)) return new StatusViews.KindHandler24(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.HeaderStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.HeaderStripName)) return new PopupViews.HeaderStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.CanvasViewName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.CanvasViewName)) return new CanvasViews.CanvasView(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.CaptionStripName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.CaptionStripName)) return new ListItemViews.CaptionStrip(true,new Rect(0,0,800,400)); if (name==App.Strings.AttributeNames.GroupViewName || name==SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.GroupViewName)) return new GroupViews.GroupView(true,new Rect(0,0,800,400)); return new EffectHostBase(true,new Rect(0,0,800,400)); }
	}
}
