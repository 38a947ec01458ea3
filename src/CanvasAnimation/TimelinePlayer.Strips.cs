/*
 * Routes timeline requests to per-element settings types by comparing runtime types exactly.
 * CollectStrips hands an animation key and a strip list to the BuildStrips method of whichever
 * settings type Parent is. GetTypeName maps the instance's own runtime type to a name constant
 * from Defaults. ApplyRange and UpdateLabel set up a PropertyEditor for the start and end marker
 * keys, applying a Border-specific setting after the general one. Every comparison uses GetType()
 * == typeof(...), so a subclass of a listed type matches no branch and takes the fallback.
 */
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using Definitions;
using Elements.Canvas;
using Elements.Label;
using Elements.TextBlock;
using Elements.TextBox;
using Elements.Button;
using Elements.Progress;
using Elements.CheckBox;
using Elements.RadioButton;
using Elements.Rectangle;
using Elements.Ellipse;
using Elements.Line;
using Elements.Path;
using Elements.Media;
using Elements.Image;
using Elements.List;
using Elements.Grid;
using Elements.StackPanel;
using Elements.Border;
using Elements.Slider;
using Elements.Browser;
using Elements.Tab;
using Elements.Expander;
using Elements.Combo;
using Elements.Calendar;
using Elements.Clock;
using Elements.Ticker;
using Elements.Scroll;
using Elements.Shape;
using Timeline;
using Editing;
using Localization;
using Configuration;

namespace CanvasAnimation
{
    internal partial class TimelinePlayer
    {
		/// <summary>
		/// Dispatches on the exact runtime type of Parent and returns whatever that type's
		/// BuildStrips produces for key e and the incoming strips list; this method does not touch
		/// the list itself. The NoInlining attribute stops the JIT from inlining the method into
		/// its callers. A settings type without a branch here never has its strips collected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<AnimationStrip> CollectStrips(KeyDefinitions.AnimationKey e, List<AnimationStrip> strips)
		{
			// A missing parent yields null rather than an empty list, so callers must check for
			// null before using the result.
			if (this.Parent == null)
			{
				return null;
			}
			else if (this.Parent.GetType() == typeof(CanvasSettings))
			{
				// Each branch casts Parent to the matched type so the call binds to that type's
				// own BuildStrips, and it passes the strips argument through unchanged.
				return ((CanvasSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(LabelSettings))
			{
				return ((LabelSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(TextBlockSettings))
			{
				return ((TextBlockSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(TextBoxSettings))
			{
				return ((TextBoxSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ButtonSettings))
			{
				return ((ButtonSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ProgressSettings))
			{
				return ((ProgressSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(CheckBoxSettings))
			{
				return ((CheckBoxSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(RadioButtonSettings))
			{
				return ((RadioButtonSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(RectangleSettings))
			{
				return ((RectangleSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(EllipseSettings))
			{
				return ((EllipseSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(LineSettings))
			{
				return ((LineSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(PathSettings))
			{
				return ((PathSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(MediaSettings))
			{
				return ((MediaSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ImageSettings))
			{
				return ((ImageSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ListSettings))
			{
				return ((ListSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(GridSettings))
			{
				return ((GridSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(StackPanelSettings))
			{
				return ((StackPanelSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(BorderSettings))
			{
				return ((BorderSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(SliderSettings))
			{
				return ((SliderSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(BrowserSettings))
			{
				return ((BrowserSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(TabSettings))
			{
				return ((TabSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ExpanderSettings))
			{
				return ((ExpanderSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ComboSettings))
			{
				return ((ComboSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(CalendarSettings))
			{
				return ((CalendarSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ClockSettings))
			{
				return ((ClockSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(TickerSettings))
			{
				return ((TickerSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ScrollSettings))
			{
				return ((ScrollSettings)this.Parent).BuildStrips(e, strips);
			}
			else if (this.Parent.GetType() == typeof(ShapeSettings))
			{
				return ((ShapeSettings)this.Parent).BuildStrips(e, strips);
			}
			else
			{
				// Any Parent whose exact type is not listed, including a subclass of a listed
				// type, also returns null, which callers cannot tell apart from the missing-parent
				// case.
				return null;
			}
		}
		/// <summary>
		/// Returns the Defaults type-name constant for the exact runtime type of this instance.
		/// Because each test is an exact type match, at most one branch can match, so the order of
		/// the tests does not change the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetTypeName()
		{
			if (this.GetType() == typeof(PathSettings))
			{
				return Defaults.PathTypeName;
			}
			else if (this.GetType() == typeof(LineSettings))
			{
				return Defaults.LineTypeName;
			}
			else if (this.GetType() == typeof(ButtonSettings))
			{
				return Defaults.ButtonTypeName;
			}
			else if (this.GetType() == typeof(LabelSettings))
			{
				return Defaults.LabelTypeName;
			}
			else if (this.GetType() == typeof(EllipseSettings))
			{
				return Defaults.EllipseTypeName;
			}
			else if (this.GetType() == typeof(TextBoxSettings))
			{
				return Defaults.TextBoxTypeName;
			}
			else if (this.GetType() == typeof(CheckBoxSettings))
			{
				return Defaults.CheckBoxTypeName;
			}
			else if (this.GetType() == typeof(CanvasSettings))
			{
				return Defaults.CanvasTypeName;
			}
			else if (this.GetType() == typeof(ProgressSettings))
			{
				return Defaults.ProgressTypeName;
			}
			else if (this.GetType() == typeof(RadioButtonSettings))
			{
				return Defaults.RadioButtonTypeName;
			}
			else if (this.GetType() == typeof(MediaSettings))
			{
				return Defaults.MediaTypeName;
			}
			else if (this.GetType() == typeof(TextBlockSettings))
			{
				return Defaults.TextBlockTypeName;
			}
			else if (this.GetType() == typeof(RectangleSettings))
			{
				return Defaults.RectangleTypeName;
			}
			else if (this.GetType() == typeof(ImageSettings))
			{
				return Defaults.ImageTypeName;
			}
			else if (this.GetType() == typeof(ListSettings))
			{
				return Defaults.ListTypeName;
			}
			else if (this.GetType() == typeof(GridSettings))
			{
				return Defaults.GridTypeName;
			}
			else if (this.GetType() == typeof(StackPanelSettings))
			{
				return Defaults.StackPanelTypeName;
			}
			else if (this.GetType() == typeof(BorderSettings))
			{
				return Defaults.BorderTypeName;
			}
			else if (this.GetType() == typeof(BrowserSettings))
			{
				return Defaults.BrowserTypeName;
			}
			else if (this.GetType() == typeof(SliderSettings))
			{
				return Defaults.SliderTypeName;
			}
			else if (this.GetType() == typeof(TabSettings))
			{
				return Defaults.TabTypeName;
			}
			else if (this.GetType() == typeof(ExpanderSettings))
			{
				return Defaults.ExpanderTypeName;
			}
			else if (this.GetType() == typeof(ComboSettings))
			{
				return Defaults.ComboTypeName;
			}
			else if (this.GetType() == typeof(CalendarSettings))
			{
				return Defaults.CalendarTypeName;
			}
			else if (this.GetType() == typeof(ClockSettings))
			{
				return Defaults.ClockTypeName;
			}
			else if (this.GetType() == typeof(TickerSettings))
			{
				return Defaults.TickerTypeName;
			}
			else if (this.GetType() == typeof(ScrollSettings))
			{
				return Defaults.ScrollTypeName;
			}
			else if (this.GetType() == typeof(ShapeSettings))
			{
				return Defaults.ShapeTypeName;
			}
			else
			{
				// Unmatched types fall back to the generic element name, so unlike CollectStrips
				// this method has no null fallback.
				return Defaults.ElementTypeName;
			}
		}
		/// <summary>
		/// Sets the numeric range of a marker editor. Start and end values get 0 to 1 in steps of
		/// 0.005, which is 200 steps across the range. For a BorderSettings instance, SetRange is
		/// called a second time with 0.1 to 1000 in steps of 0.1, which is roughly 10,000 steps.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyRange(PropertyEditor e)
		{
			// Keys other than the two marker values skip both blocks and leave the editor's range
			// untouched.
			if (e.Key == KeyDefinitions.MarkerInfo.StartValue)
			{
				e.SetRange(0, 1, 0.005, false);
			}
			else if (e.Key == KeyDefinitions.MarkerInfo.EndValue)
			{
				e.SetRange(0, 1, 0.005, false);
			}
			// This check runs after the general one, not instead of it, so a border's editor
			// receives both SetRange calls in order and the border limits come last. Swapping the
			// two blocks would leave 0 to 1 as the last range set.
			if (this.GetType() == typeof(BorderSettings))
			{
				if (e.Key == KeyDefinitions.MarkerInfo.StartValue)
				{
					e.SetRange(0.1, 1000, 0.1, false);
				}
				if (e.Key == KeyDefinitions.MarkerInfo.EndValue)
				{
					e.SetRange(0.1, 1000, 0.1, false);
				}
			}
		}
		/// <summary>
		/// Sets the caption shown for the start and end marker editors, taking the text from
		/// localized resources through ResourceLookup.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateLabel(PropertyEditor e)
		{
			// The general captions come first, so every instance type gets a start or end label
			// before any type-specific override is considered.
			if (e.Key == KeyDefinitions.MarkerInfo.StartCaption)
			{
				e.Label = ResourceLookup.GetString(Defaults.StartCaption);
			}
			else if (e.Key == KeyDefinitions.MarkerInfo.EndCaption)
			{
				e.Label = ResourceLookup.GetString(Defaults.EndCaption);
			}
			// As in ApplyRange, the Border override follows the general assignment, so for a
			// BorderSettings instance the Label is set twice and ends with the border caption.
			// Keys other than the two captions leave Label unchanged.
			if (this.GetType() == typeof(BorderSettings))
			{
				if (e.Key == KeyDefinitions.MarkerInfo.StartCaption)
				{
					// The border caption is built by joining two separately looked-up resource
					// strings: the border-specific caption, then the shared suffix.
					e.Label = ResourceLookup.GetString(Defaults.BorderStartCaption) + ResourceLookup.GetString(Defaults.CaptionSuffix);
				}
				if (e.Key == KeyDefinitions.MarkerInfo.EndCaption)
				{
					e.Label = ResourceLookup.GetString(Defaults.BorderEndCaption) + ResourceLookup.GetString(Defaults.CaptionSuffix);
				}
			}
		}
    }
}
