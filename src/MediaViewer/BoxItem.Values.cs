/*
 * Exposes the item's settings through one key type, App.Tree.ItemKind.ClipDirection, so callers
 * read a value with the getter for its type and write any of them through SetValue. Each getter
 * tests the key against its own cases and falls back to a fixed default when none match. SetValue
 * picks a branch first by the exact runtime type of the value and then by key. Some keys also copy
 * the new value into static fields on App.Tree.ItemKind, which belong to the type rather than to
 * this item. The Item* keys read and write the first entry of Items, creating it when the list is
 * empty.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;


namespace MediaViewer
{
    partial class BoxItem
    {
        /// <summary>
        /// Returns the flag behind the key; keys with no flag here, including every non-bool key,
        /// give false.
        /// </summary>
        public bool GetBool(App.Tree.ItemKind.ClipDirection kind)
        {
            if (kind == App.Tree.ItemKind.ClipDirection.Hidden)
				return IsHidden;
			if (kind == App.Tree.ItemKind.ClipDirection.Active)
				return IsActive;
			if (kind == App.Tree.ItemKind.ClipDirection.Collapsed)
				return IsCollapsed;
			// Expanded reads the all field, which SetValue keeps as the inverse of IsCollapsed.
			if (kind == App.Tree.ItemKind.ClipDirection.Expanded)
				return all;
			if (kind == App.Tree.ItemKind.ClipDirection.Highlighted)
				return SD0JdorDWp;
			if (kind == App.Tree.ItemKind.ClipDirection.HasBorder)
				return HasBorder;
			if (kind == App.Tree.ItemKind.ClipDirection.ReadOnly)
				return IsReadOnly;
			if (kind == App.Tree.ItemKind.ClipDirection.Pinned)
				return IsPinned;
			if (kind == App.Tree.ItemKind.ClipDirection.AdjustBounds)
				return AdjustBounds;
			return false;
        }


        /// <summary>
        /// Only the two color keys are mapped; any other key yields opaque white, with alpha, red,
        /// green and blue all 255.
        /// </summary>
        public System.Windows.Media.Color GetColor(App.Tree.ItemKind.ClipDirection kind)
        {
			if (kind == App.Tree.ItemKind.ClipDirection.BackgroundColor)
				return BackgroundColor;
			if (kind == App.Tree.ItemKind.ClipDirection.AccentColor)
				return AccentColor;
			return System.Windows.Media.Color.FromArgb(255, 255, 255, 255);
        }


        /// <summary>
        /// Unknown keys fall through every test and return 0, so to the caller an unmapped key
        /// looks the same as a real zero.
        /// </summary>
        public double GetDouble(App.Tree.ItemKind.ClipDirection kind)
        {
            if (kind == App.Tree.ItemKind.ClipDirection.Padding)
				return Padding;
			if (kind == App.Tree.ItemKind.ClipDirection.Scale)
				return Scale;
			if (kind == App.Tree.ItemKind.ClipDirection.Radius)
				return Radius;
			if (kind == App.Tree.ItemKind.ClipDirection.BorderWidth)
				return BorderWidth;
			if (kind == App.Tree.ItemKind.ClipDirection.ItemMargin)
				return ItemMargin;
			if (kind == App.Tree.ItemKind.ClipDirection.SpreadColumns)
				return SpreadColumns;
			if (kind == App.Tree.ItemKind.ClipDirection.Duration)
				return Duration;
			if (kind == App.Tree.ItemKind.ClipDirection.ViewWidth)
				return ViewWidth;
			if (kind == App.Tree.ItemKind.ClipDirection.Brightness)
				return Brightness;
			if (kind == App.Tree.ItemKind.ClipDirection.X)
				return Bounds.X;
			if (kind == App.Tree.ItemKind.ClipDirection.Y)
				return Bounds.Y;
			if (kind == App.Tree.ItemKind.ClipDirection.Width)
				return Bounds.Width;
			if (kind == App.Tree.ItemKind.ClipDirection.Height)
				return Bounds.Height;
			if ((kind == App.Tree.ItemKind.ClipDirection.ItemHeight) ||
			(kind == App.Tree.ItemKind.ClipDirection.ItemWidth) ||
			(kind == App.Tree.ItemKind.ClipDirection.ItemY) ||
			(kind == App.Tree.ItemKind.ClipDirection.ItemX)) {
                // Even a read appends a default LayoutItem when Items is empty, so this getter
                // changes the list, and later Item* reads and writes land on that same first
                // element.
                if (Items.Count < 1) Items.Add(new LayoutItems.LayoutItem());
                LayoutItems.LayoutItem item = Items[0];
				if (kind == App.Tree.ItemKind.ClipDirection.ItemHeight) return item.Bounds.Height;
				if (kind == App.Tree.ItemKind.ClipDirection.ItemWidth) return item.Bounds.Width;
				if (kind == App.Tree.ItemKind.ClipDirection.ItemY) return item.Bounds.Y;
				if (kind == App.Tree.ItemKind.ClipDirection.ItemX) return item.Bounds.X;
            }
			if (kind == App.Tree.ItemKind.ClipDirection.Index)
				return Index;
			return 0;
        }


        /// <summary>
        /// BaseName comes back in its LookupKeyField form, which is one of the strings SetValue
        /// accepts for that key; any other key gives null.
        /// </summary>
        public string GetString(App.Tree.ItemKind.ClipDirection kind)
        {
			if (kind == App.Tree.ItemKind.ClipDirection.BaseName)
				return SettingsLookup.PropertyPaths.LookupKeyField(BaseName);
			if (kind == App.Tree.ItemKind.ClipDirection.Caption)
				return Caption;
			return null;
        }


        public void SetValue(App.Tree.ItemKind.ClipDirection kind, object value)
        {
            // A null value is ignored and every setting is left as it was.
            if (value == null) return;
			// Branches compare the exact runtime type, so a boxed int or float matches none of
			// them and is dropped; a number has to arrive as a double.
			if (value.GetType() == typeof(System.Windows.Media.Color)) {
				if (kind == App.Tree.ItemKind.ClipDirection.AccentColor) AccentColor = (System.Windows.Media.Color)value;
				if (kind == App.Tree.ItemKind.ClipDirection.BackgroundColor) BackgroundColor = (System.Windows.Media.Color)value;
			}
			if (value.GetType() == typeof(bool)) {
				bool flag = (bool)value;
				if (kind == App.Tree.ItemKind.ClipDirection.Hidden) IsHidden = flag;
				if (kind == App.Tree.ItemKind.ClipDirection.Active) IsActive = flag;
				if (kind == App.Tree.ItemKind.ClipDirection.Highlighted) SD0JdorDWp = flag;
				if (kind == App.Tree.ItemKind.ClipDirection.HasBorder) HasBorder = flag;
				if (kind == App.Tree.ItemKind.ClipDirection.Pinned) IsPinned = flag;
				if (kind == App.Tree.ItemKind.ClipDirection.ReadOnly) IsReadOnly = flag;
				if (kind == App.Tree.ItemKind.ClipDirection.Highlighted) SD0JdorDWp = flag;
				if (kind == App.Tree.ItemKind.ClipDirection.AdjustBounds) AdjustBounds = flag;
				// Collapsed and Expanded write the same pair as inverses and mirror them to the
				// static flags; for example, Collapsed set to true gives IsCollapsed true, all
				// false, IsDragging false and IsRunning true.
				if (kind == App.Tree.ItemKind.ClipDirection.Collapsed) {
                	IsCollapsed = flag;
					all = !IsCollapsed;
					App.Tree.ItemKind.IsDragging = all;
					App.Tree.ItemKind.IsRunning = IsCollapsed;
				}
				if (kind == App.Tree.ItemKind.ClipDirection.Expanded) {
                	all = flag;
					IsCollapsed = !all;
					App.Tree.ItemKind.IsDragging = all;
					App.Tree.ItemKind.IsRunning = IsCollapsed;
				}
			}
			if (value.GetType() == typeof(string)) {
				string text = (string)value;
				// The text may be either a raw name from App.Strings.AttributeNames or its
				// LookupKeyField form; BaseName is always stored in raw form, and text matching
				// none of the three leaves it unchanged.
				if (kind == App.Tree.ItemKind.ClipDirection.BaseName) {
					if (text == App.Strings.AttributeNames.W0KdqsU2hq || text == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.W0KdqsU2hq)) BaseName = App.Strings.AttributeNames.W0KdqsU2hq;
					if (text == App.Strings.AttributeNames.RdbpBv0qgm || text == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.RdbpBv0qgm)) BaseName = App.Strings.AttributeNames.RdbpBv0qgm;
					if (text == App.Strings.AttributeNames.Jd1W1krKLa || text == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Jd1W1krKLa)) BaseName = App.Strings.AttributeNames.Jd1W1krKLa;
				}
				if (kind == App.Tree.ItemKind.ClipDirection.Caption) Caption = text;
			}
			if (value.GetType() == typeof(double)) {
				double number = (double)value;
				if (kind == App.Tree.ItemKind.ClipDirection.Padding) {
					Padding = number;
					// The static value is updated only past a threshold: padding above -1 here and
					// scale above 2 below. For example, Scale 1.5 is kept on the item while
					// LineHeight stays as it was.
					if (number > -1) App.Tree.ItemKind.BorderThickness = number;
				}
				if (kind == App.Tree.ItemKind.ClipDirection.Scale) {
					Scale = number;
					if (number > 2) App.Tree.ItemKind.LineHeight = number;
				}
				if (kind == App.Tree.ItemKind.ClipDirection.Radius) Radius = number;
				if (kind == App.Tree.ItemKind.ClipDirection.BorderWidth) BorderWidth = number;
				if (kind == App.Tree.ItemKind.ClipDirection.ItemMargin) ItemMargin = number;
				if (kind == App.Tree.ItemKind.ClipDirection.X) Bounds.X = number;
				if (kind == App.Tree.ItemKind.ClipDirection.Y) Bounds.Y = number;
				if (kind == App.Tree.ItemKind.ClipDirection.Width) Bounds.Width = number;
				if (kind == App.Tree.ItemKind.ClipDirection.Height) Bounds.Height = number;
				if ((kind == App.Tree.ItemKind.ClipDirection.ItemHeight) ||
				(kind == App.Tree.ItemKind.ClipDirection.ItemWidth) ||
				(kind == App.Tree.ItemKind.ClipDirection.ItemY) ||
				(kind == App.Tree.ItemKind.ClipDirection.ItemX)) {
					if (Items.Count < 1) Items.Add(new LayoutItems.LayoutItem());
					LayoutItems.LayoutItem item = Items[0];
					if (kind == App.Tree.ItemKind.ClipDirection.ItemHeight) item.Bounds.Height = number;
					if (kind == App.Tree.ItemKind.ClipDirection.ItemWidth) item.Bounds.Width = number;
					if (kind == App.Tree.ItemKind.ClipDirection.ItemY) item.Bounds.Y = number;
					if (kind == App.Tree.ItemKind.ClipDirection.ItemX) item.Bounds.X = number;
				}
				// The cast truncates toward zero, so 3.9 becomes 3 and -1.5 becomes -1.
				if (kind == App.Tree.ItemKind.ClipDirection.Index) Index = (int)number;
				if (kind == App.Tree.ItemKind.ClipDirection.ViewWidth) {
					ViewWidth = number;
					// ViewWidth and Brightness reach their static fields only above 9, so a value
					// of exactly 9 is stored on the item alone.
					if (number > 9) App.Tree.ItemKind.TimeoutSeconds = number;
				}
				if (kind == App.Tree.ItemKind.ClipDirection.Brightness) {
					Brightness = number;
					if (number > 9) App.Tree.ItemKind.RetryInterval = number;
				}
				if (kind == App.Tree.ItemKind.ClipDirection.SpreadColumns) {
					SpreadColumns = number;
					// SpreadColumns and Duration need a positive value; zero or a negative number
					// updates only the item.
					if (number > 0) App.Tree.ItemKind.ThresholdDistance = number;
				}
				if (kind == App.Tree.ItemKind.ClipDirection.Duration) {
					Duration = number;
					if (number > 0) App.Tree.ItemKind.DelayMilliseconds = number;
				}
			}
        }


		/// <summary>
		/// Lists the three BaseName choices in their LookupKeyField form, in the same order
		/// SetValue checks them; any other key gives null.
		/// </summary>
		public string[] GetStringArray(App.Tree.ItemKind.ClipDirection kind)
        {
			if (kind == App.Tree.ItemKind.ClipDirection.BaseName) return new string[3]{ SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.W0KdqsU2hq), SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.RdbpBv0qgm), SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Jd1W1krKLa)};
			return null;
        }
	}
}
