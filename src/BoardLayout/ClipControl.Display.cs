/*
 * Fills a text box or text block with the current value of the object held in Formula, located by
 * the settings in Address. ShowFormulaValue checks Formula's runtime type against a long chain of
 * candidates. It reads a number or an object through that type's own accessor, keyed by
 * Address.Property, Address.Binding or the cell's grid column. It then writes the result as text,
 * usually formatted with a format string from TextCatalog. ShowLabelText does the same job for an
 * audio item's source name. Apart from giving a parameter factory its source, both methods only
 * read Formula and Address and write the control they are given.
 */
#pragma warning disable 1591

using SettingsFilters;
using ListFormulas;
using ElementModels;
using AudioItems;
using ValueRanges;
using LabelItems;
using Formulas;
using Bitmaps;
using TextFilters;
using StripControls;
using LayoutItems;
using FrameItems;
using FilterDialogs;
using ShapeEntries;
using TextEntries;
using Albums;
using Dialogs;

namespace BoardLayout
{
    internal partial class ClipControl : global::System.Windows.Controls.Canvas
    {
        /// <summary>
        /// Picks one branch by comparing Formula.GetType() with each listed type for exact
        /// equality, so Formula must be non-null. An instance of a subclass of a listed type
        /// matches none of these branches, and can only be caught by the AnimationBase check at the
        /// end. If no branch matches, the text box keeps whatever text it had. Each numeric branch
        /// uses its own TextCatalog format string, so the display format of one source type can
        /// change without touching the others.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowFormulaValue(global::System.Windows.Controls.TextBox textBox)
        {
            // The editor window is read only by Address.Binding; Address.Property is ignored for
            // this type.
            if (Formula.GetType() == typeof(CanvasEditor.EditorWindow))
            {
                CanvasEditor.EditorWindow editorWindow = (CanvasEditor.EditorWindow)Formula;
                double value = editorWindow.GetBindingValue(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44546));
            }
            else if (Formula.GetType() == typeof(MediaViewer.BoxItem))
            {
                MediaViewer.BoxItem boxItem = (MediaViewer.BoxItem)Formula;
                // For types that accept both keys, a non-null Address.Property takes precedence
                // and Address.Binding is used only when Property is null.
                if (Address.Property != null)
                {
                    double value = boxItem.GetPropertyDouble(Address.Property);
                    textBox.Text = value.ToString(TextCatalog.GetString(44558));
                }
                else
                {
                    double value = boxItem.GetDouble(Address.Binding);
                    textBox.Text = value.ToString(TextCatalog.GetString(44570));
                }
            }
            else if (Formula.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                PhotoSlideshow.PhotoSlide photoSlide = (PhotoSlideshow.PhotoSlide)Formula;
                if (Address.Property != null)
                {
                    double value = photoSlide.GetPropertyMetric(Address.Property);
                    textBox.Text = value.ToString(TextCatalog.GetString(44584));
                }
                else
                {
                    double value = photoSlide.GetMetric(Address.Binding);
                    textBox.Text = value.ToString(TextCatalog.GetString(44596));
                }
            }
            else if (Formula.GetType() == typeof(FrameItem))
            {
                FrameItem frameItem = (FrameItem)Formula;
                double value = frameItem.GetPropertyValue(Address.Property);
                textBox.Text = value.ToString(TextCatalog.GetString(44610));
            }
            else if (Formula.GetType() == typeof(LabelItem))
            {
                LabelItem labelItem = (LabelItem)Formula;
                double value = labelItem.GetPropertyValue(Address.Property);
                textBox.Text = value.ToString(TextCatalog.GetString(44622));
            }
            else if (Formula.GetType() == typeof(PhotoAlbum))
            {
                PhotoAlbum album = (PhotoAlbum)Formula;
                if (Address.Property != null)
                {
                    double value = album.GetPropertyValue(Address.Property);
                    // IsSelected switches to a scaled form. The value is multiplied by 100, turned
                    // to text with the default culture-dependent ToString, and followed by a
                    // catalog string. For example, 0.375 becomes "37.5" and then the catalog text,
                    // in a culture that uses '.' as the decimal separator.
                    if (Address.IsSelected)
                    {
                        textBox.Text = (value*100).ToString() + TextCatalog.GetString(44634);
                    }
                    else
                    {
                        textBox.Text = value.ToString(TextCatalog.GetString(44640));
                    }
                }
                else
                {
                    // An album without a Property key falls back to a binding lookup and always
                    // uses the plain format, whatever IsSelected says.
                    double value = album.GetBindingValue(Address.Binding);
                    textBox.Text = value.ToString(TextCatalog.GetString(44652));
                }
            }
            else if (Formula.GetType() == typeof(BitmapItem))
            {
                BitmapItem bitmapItem = (BitmapItem)Formula;
                double value = bitmapItem.GetPropertyValue(Address.Property);
                // Bitmap items have no Binding fallback. IsSelected alone decides between the
                // scaled-by-100 form and the catalog-formatted form.
                if (Address.IsSelected)
                {
                    textBox.Text = (value*100).ToString() + TextCatalog.GetString(44666);
                }
                else
                {
                    textBox.Text = value.ToString(TextCatalog.GetString(44672));
                }
            }
            else if (Formula.GetType() == typeof(FourthGroupEntry))
            {
                FourthGroupEntry fourthEntry = (FourthGroupEntry)Formula;
                double value = fourthEntry.GetValue(Address.Property);
                if (Address.IsSelected)
                {
                    textBox.Text = (value*100).ToString() + TextCatalog.GetString(44684);
                }
                else
                {
                    textBox.Text = value.ToString(TextCatalog.GetString(44690));
                }
            }
            else if (Formula.GetType() == typeof(FifthGroupEntry))
            {
                FifthGroupEntry fifthEntry = (FifthGroupEntry)Formula;
                double value = fifthEntry.GetPropertyValue(Address.Property);
                if (Address.IsSelected)
                {
                    textBox.Text = (value*100).ToString() + TextCatalog.GetString(44702);
                }
                else
                {
                    textBox.Text = value.ToString(TextCatalog.GetString(44708));
                }
            }
            else if (Formula.GetType() == typeof(AnimatedLayout.EffectHostBase))
            {
                AnimatedLayout.EffectHostBase effectHost = (AnimatedLayout.EffectHostBase)Formula;
                if (Address.Property != null)
                {
                    double value = effectHost.GetPropertyValue(Address.Property);
                    textBox.Text = value.ToString(TextCatalog.GetString(44720));
                }
                else
                {
                    // With no Property key, a value is shown only when the effect host has a
                    // Parent. Otherwise the text box is left unchanged rather than cleared.
                    if (effectHost.Parent != null)
                    {
                        double value = effectHost.GetTotalSeconds(Address.Binding);
                        textBox.Text = value.ToString(TextCatalog.GetString(44734));
                    }
                }
            }
            else if (Formula.GetType() == typeof(PathEditor.PathNode))
            {
                PathEditor.PathNode pathNode = (PathEditor.PathNode)Formula;
                if (Address.Property != null)
                {
                    double value = pathNode.ReadDoubleProperty(Address.Property);
                    textBox.Text = value.ToString(TextCatalog.GetString(44748));
                }
                else
                {
                    double value = pathNode.GetDoubleValue(Address.Binding);
                    textBox.Text = value.ToString(TextCatalog.GetString(44762));
                }
            }
            else if (Formula.GetType() == typeof(CountFormula))
            {
                // Count and sum formulas are read by Binding. The count comes back as a double, so
                // it goes through the same catalog formatting as any other number.
                CountFormula countFormula = (CountFormula)Formula;
                double value = countFormula.GetCount(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44776));
            }
            else if (Formula.GetType() == typeof(AudioItem))
            {
                AudioItem audioItem = (AudioItem)Formula;
                // ReadProperty returns an object. Only string and int results are written here; a
                // null result or any other type, including double, leaves the previous text in
                // place.
                object result = audioItem.ReadProperty(Address.Property);
                if (result != null)
                {
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                    // These checks are separate ifs rather than else-ifs, but a value has only one
                    // runtime type, so at most one of them assigns the text.
                    if (result.GetType() == typeof(int))
                    {
                        textBox.Text = ((int)result).ToString();
                    }
                }
            }
            else if (Formula.GetType() == typeof(LayoutItem))
            {
                LayoutItem layoutItem = (LayoutItem)Formula;
                // Layout items extend the audio-item handling with a double case. That double is
                // written with the default ToString, not with a catalog format.
                object result = layoutItem.ReadProperty(Address.Property);
                if (result != null)
                {
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                    if (result.GetType() == typeof(int))
                    {
                        textBox.Text = ((int)result).ToString();
                    }
                    if (result.GetType() == typeof(double))
                    {
                        textBox.Text = ((double)result).ToString();
                    }
                }
            }
            else if (Formula.GetType() == typeof(SumFormula))
            {
                SumFormula sumFormula = (SumFormula)Formula;
                double value = sumFormula.GetSum(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44790));
            }
            else if (Formula.GetType() == typeof(MatchFormula))
            {
                MatchFormula matchFormula = (MatchFormula)Formula;
                // Unlike the audio and layout item branches, a null result here clears the text
                // box, so no stale value stays on screen.
                object result = matchFormula.GetResult(Address.Binding);
                if (result != null)
                {
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                    if (result.GetType() == typeof(int))
                    {
                        textBox.Text = ((int)result).ToString();
                    }
                    if (result.GetType() == typeof(double))
                    {
                        // Only the double case gets a catalog format; string and int results are
                        // written as they are.
                        textBox.Text = ((double)result).ToString(TextCatalog.GetString(44804));
                    }
                }
                else
                {
                    textBox.Text = null;
                }
            }
            else if (Formula.GetType() == typeof(Editors.AlbumEditorPage))
            {
                Editors.AlbumEditorPage albumPage = (Editors.AlbumEditorPage)Formula;
                // The album editor page and slider item branches handle string and double results
                // only. A non-null int or other type leaves the old text.
                object result = albumPage.GetBindingResult(Address.Binding);
                if (result != null)
                {
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                    if (result.GetType() == typeof(double))
                    {
                        textBox.Text = ((double)result).ToString(TextCatalog.GetString(44818));
                    }
                }
                else
                {
                    textBox.Text = null;
                }
            }
            else if (Formula.GetType() == typeof(SliderItem))
            {
                SliderItem sliderItem = (SliderItem)Formula;
                object result = sliderItem.GetResult(Address.Binding);
                if (result != null)
                {
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                    if (result.GetType() == typeof(double))
                    {
                        textBox.Text = ((double)result).ToString(TextCatalog.GetString(44832));
                    }
                }
                else
                {
                    textBox.Text = null;
                }
            }
            else if (Formula.GetType() == typeof(ChoiceFormula))
            {
                ChoiceFormula choiceFormula = (ChoiceFormula)Formula;
                object result = choiceFormula.GetResult(Address.Binding);
                if (result != null)
                {
                    // Choice and boolean formulas show only string results. A non-null result of
                    // any other type leaves the text unchanged, and null clears it.
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                }
                else
                {
                    textBox.Text = null;
                }
            }
            else if (Formula.GetType() == typeof(BooleanFormula))
            {
                BooleanFormula booleanFormula = (BooleanFormula)Formula;
                object result = booleanFormula.GetResult(Address.Binding);
                if (result != null)
                {
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                }
                else
                {
                    textBox.Text = null;
                }
            }
            else if (Formula.GetType() == typeof(ColumnFormula))
            {
                ColumnFormula columnFormula = (ColumnFormula)Formula;
                // The text box must sit directly inside a Border, or this cast throws. The
                // border's Grid column number, which is 0 when no column was set, is passed
                // together with Address.Property to choose the column value.
                global::System.Windows.Controls.Border cell = (global::System.Windows.Controls.Border)textBox.Parent;
                double value = columnFormula.GetColumnValue(Address.Property, global::System.Windows.Controls.Grid.GetColumn(cell));
                textBox.Text = value.ToString(TextCatalog.GetString(44846));
            }
            else if (Formula.GetType() == typeof(App.Localization.EasingPanel))
            {
                App.Localization.EasingPanel easingPanel = (App.Localization.EasingPanel)Formula;
                // The easing panel and the power, inverse, ref and string filter formulas all read
                // one double by Binding. Each is formatted with its own catalog string.
                double value = easingPanel.ReadNumber(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44860));
            }
            else if (Formula.GetType() == typeof(ValueItem))
            {
                ValueItem valueItem = (ValueItem)Formula;
                // The value comes straight from the item without using Address. It is written with
                // its own default ToString and no catalog format.
                textBox.Text = valueItem.Value.ToString();
            }
            else if (Formula.GetType() == typeof(PowerFormula))
            {
                PowerFormula powerFormula = (PowerFormula)Formula;
                double value = powerFormula.GetResult(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44874));
            }
            else if (Formula.GetType() == typeof(ArrayFormula))
            {
                ArrayFormula arrayFormula = (ArrayFormula)Formula;
                // The array formula and board window branches handle string, int and double
                // results. Only double gets a catalog format, and null clears the text.
                object result = arrayFormula.GetResult(Address.Binding);
                if (result != null)
                {
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                    if (result.GetType() == typeof(int))
                    {
                        textBox.Text = ((int)result).ToString();
                    }
                    if (result.GetType() == typeof(double))
                    {
                        textBox.Text = ((double)result).ToString(TextCatalog.GetString(44888));
                    }
                }
                else
                {
                    textBox.Text = null;
                }
            }
            else if (Formula.GetType() == typeof(App.Board.BoardWindow))
            {
                App.Board.BoardWindow boardWindow = (App.Board.BoardWindow)Formula;
                object result = boardWindow.GetResult(Address.Binding);
                if (result != null)
                {
                    if (result.GetType() == typeof(string))
                    {
                        textBox.Text = (string)result;
                    }
                    if (result.GetType() == typeof(int))
                    {
                        textBox.Text = ((int)result).ToString();
                    }
                    if (result.GetType() == typeof(double))
                    {
                        textBox.Text = ((double)result).ToString(TextCatalog.GetString(44902));
                    }
                }
                else
                {
                    textBox.Text = null;
                }
            }
            else if (Formula.GetType() == typeof(PercentFormula))
            {
                PercentFormula percentFormula = (PercentFormula)Formula;
                double value = percentFormula.GetValue(Address.Property);
                // The percent formula uses the same IsSelected scaling as bitmap items. For
                // example, 1.2 is shown as "120" followed by the catalog text.
                if (Address.IsSelected)
                {
                    textBox.Text = (value * 100).ToString() + TextCatalog.GetString(44916);
                }
                else
                {
                    textBox.Text = value.ToString(TextCatalog.GetString(44922));
                }
            }
            else if (Formula.GetType() == typeof(ParameterCatalog.ParameterFactory))
            {
                ParameterCatalog.ParameterFactory parameterFactory = (ParameterCatalog.ParameterFactory)Formula;
                // SetSource is called on the factory before GetValue, so the value is read after
                // the factory has been given this control's Address.Source. Reordering the two
                // calls would change which source is set when the read happens.
                parameterFactory.SetSource(Address.Source);
                double value = parameterFactory.GetValue(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44934));
            }
            else if (Formula.GetType() == typeof(InverseFormula))
            {
                InverseFormula inverseFormula = (InverseFormula)Formula;
                double value = inverseFormula.GetResult(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44948));
            }
            else if (Formula.GetType() == typeof(RefFilter))
            {
                RefFilter refFilter = (RefFilter)Formula;
                double value = refFilter.GetResult(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44962));
            }
            else if (Formula.GetType() == typeof(StringFilter))
            {
                StringFilter stringFilter = (StringFilter)Formula;
                double value = stringFilter.GetResult(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44976));
            }
            else if (Formula.GetType() == typeof(ChildFilter))
            {
                // The child filter reads by Binding through GetValue rather than GetResult, and
                // uses its own format string.
                ChildFilter childFilter = (ChildFilter)Formula;
                double value = childFilter.GetValue(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(44990));
            }
            else if (AnimationBase.IsAnimation(Formula))
            {
                AnimationBase animation = (AnimationBase)Formula;
                double value = animation.GetValue(Address.Binding);
                textBox.Text = value.ToString(TextCatalog.GetString(45004));
            }
        }

        /// <summary>
        /// Sets a text block to an audio item's source name and does nothing for any other Formula
        /// type. Formula must be non-null because its type is checked first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowLabelText(global::System.Windows.Controls.TextBlock textBlock)
        {
            if (Formula.GetType() == typeof(AudioItem))
            {
                AudioItem audioItem = (AudioItem)Formula;
                string sourceName = audioItem.SourceName;
                // A null or empty source name returns at once, so the text block keeps its
                // previous text.
                if(sourceName == null || sourceName.Length < 1)
                {
                    return;
                }
                // The prefix that is tested comes from TextCatalog. A name that starts with it is
                // shown with part of its start removed; any other name is shown in full.
                if(sourceName.StartsWith(TextCatalog.GetString(45020)))
                {
                    // Drops the first seven characters and keeps the rest. For example, a
                    // 12-character name that passes the prefix test is shown as its last 5
                    // characters.
                    textBlock.Text = sourceName.Substring(7, sourceName.Length - 7);
                }
                else
                {
                    textBlock.Text = audioItem.SourceName;
                }
            }
        }
    }
}

#pragma warning restore 1591
