/*
 * Reads an XML settings file and copies its values into the static properties of ItemKind and the
 * fields and lists of AboutDialog. The constructor does all the work: it bootstraps the app, loads
 * the file, and passes each child of the document element to ExecuteSettings. ExecuteSettings
 * picks a block by element name and parses that element's attributes by name, handing queue
 * elements to ReadQueueEntries. A file that cannot be loaded changes nothing. A value that fails
 * to parse stops the walk at that point, leaving earlier values applied, and is reported in a
 * message box.
 */
using System;
using System.Collections.Generic;
using ThemeModels;
using AnimationTimelines;
using App.Tree;
using App.Strings;
using AppSettings;
using Bootstrap;
using PhotoSlideshow;
using Strings2;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace SettingsFiles
{
    /// <summary>
    /// Has no fields of its own; all results land in shared static state, so building an instance
    /// is what applies the settings.
    /// </summary>
    class SettingsLoader
    {
        /// <summary>
        /// Runs the whole load inside the constructor, in this order: bootstrap, load the file,
        /// then apply each top-level element in document order, so a later element of the same name
        /// overwrites values set by an earlier one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SettingsLoader()
        {

            // Runs before ItemKind.PrimaryLabel is read to build the path below.
            AppBootstrapper.Initialize();
            // The file name is ItemKind.PrimaryLabel joined to a catalog string with the
            // platform's directory separator, so the path is relative unless PrimaryLabel is
            // rooted.
            String fileName = ItemKind.PrimaryLabel + System.IO.Path.DirectorySeparatorChar + TextCatalog.b5Q3ja976(1036);
            // Declared outside the try so the loaded document is still in scope after it.
            System.Xml.XmlDocument document = null;
            try
            {
                document = new XmlDocument();
                // With no resolver, DTDs and external entities that the file refers to are not
                // fetched.
                document.XmlResolver = null;
                document.Load(fileName);
            }
            catch
            {
                // Any load failure, such as a missing file or malformed XML, returns silently and
                // leaves every setting at its prior value.
                return;
            }

            // The settings root is taken to be the document element, whatever declaration or
            // comments come before it. If there is no such element, the null surfaces inside the
            // try below and is reported.
            XmlNode rootNode = document.DocumentElement;
            // One try covers every element, so the first exception ends the whole walk and later
            // elements are never applied.
            try
            {
                foreach (XmlNode subNode in rootNode.ChildNodes)
                {
                    // A node whose name matches none of the checks in ExecuteSettings changes
                    // nothing.
                    ExecuteSettings(subNode);
                }
            }
            catch (Exception ex)
            {
                // The message is a catalog string followed by the exception text. Attributes
                // already applied from the failing element stay applied.
                MessageBox.Show(TextCatalog.b5Q3ja976(1062) + ex.Message);
            }
        }
        /// <summary>
        /// Tests the node's name against each block with separate ifs, not else-if, and within a
        /// block tests every attribute against every known name. Unknown attributes are ignored,
        /// and an attribute absent from the file leaves its property unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExecuteSettings(System.Xml.XmlNode paramNode)
        {
            if (paramNode.Name == AttributeNames.YtE314Zmhg)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    if (subAttr.Name == AttributeNames.egnM8nPGN2) { ItemKind.Footer = subAttr.Value; }
                    // Some attribute names are built by joining two constants, and the same
                    // constants come back in other blocks, so a name's meaning depends on the
                    // element it sits in.
                    if (subAttr.Name == AttributeNames.kBbCKXcQE + AttributeNames.zo) { ItemKind.MarginLeft = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.YtE314Zmhg + AttributeNames.zo) { ItemKind.MarginTop = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.Grip + AttributeNames.zo) { ItemKind.PaddingRight = LayoutHelper.ParseNumber(subAttr.Value); }
                }
            }
            if (paramNode.Name == AttributeNames.Zpq3sG1abI)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    // ColorConverter accepts hex forms such as "#80FF0000" (alpha 0x80, red 255)
                    // or named colors; an unparsable string throws and ends the load through the
                    // outer catch.
                    if (subAttr.Name == AttributeNames.FI6V5rZ6AR) { ItemKind.PrimaryColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    if (subAttr.Name == AttributeNames.T00l6YluUU) { ItemKind.BackgroundColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    if (subAttr.Name == AttributeNames.aaz) { ItemKind.HoverColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    if (subAttr.Name == AttributeNames.n7jlZD1EIU) { ItemKind.PressedColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    if (subAttr.Name == AttributeNames.nr5VQ6J4Q5) { ItemKind.ForegroundColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    if (subAttr.Name == AttributeNames.N91lfmQ32u) { ItemKind.BorderColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    if (subAttr.Name == AttributeNames.w7qlGc4Zxf) { ItemKind.AccentColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    if (subAttr.Name == AttributeNames.qE8eoTwMgA) { ItemKind.IconColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    if (subAttr.Name == AttributeNames.rjim3BVT60) { ItemKind.DisabledColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                }
            }
            if (paramNode.Name == AttributeNames.uQ8lwTV8eT)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    // Size.Parse takes "width,height", so "32,24" gives Width 32 and Height 24; a
                    // negative component throws.
                    if (subAttr.Name == AttributeNames.ys) { ItemKind.ButtonSize = System.Windows.Size.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.Onv9M3mCo) { ItemKind.IconSize = System.Windows.Size.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.ck0NNcAvp) { ItemKind.LargeButtonSize = System.Windows.Size.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.HZBDqX8Dc) { ItemKind.FourthExtent = System.Windows.Size.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.JtGReepmo) { ItemKind.TrackSize = System.Windows.Size.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.oKN3VOcncJ) { ItemKind.ThumbSize = System.Windows.Size.Parse(subAttr.Value); }
                }
            }
            // Reuses the attribute names of the size block above, but each name is read here as a
            // Point, "x,y", so "10,20" gives X 10 and Y 20.
            if (paramNode.Name == AttributeNames.BjEMQi3BEF)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    if (subAttr.Name == AttributeNames.ys) { ItemKind.CursorPosition = System.Windows.Point.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.Onv9M3mCo) { ItemKind.DragStartPoint = System.Windows.Point.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.ck0NNcAvp) { ItemKind.LastMousePoint = System.Windows.Point.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.HZBDqX8Dc) { ItemKind.FourthAnchor = System.Windows.Point.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.JtGReepmo) { ItemKind.ThirdAnchor = System.Windows.Point.Parse(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.oKN3VOcncJ) { ItemKind.AnchorPoint = System.Windows.Point.Parse(subAttr.Value); }
                }
            }
            // Same attribute names again, this time parsed as single numbers through
            // LayoutHelper.ParseNumber.
            if (paramNode.Name == AttributeNames.jPxJTSw2vx)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    if (subAttr.Name == AttributeNames.ys) { ItemKind.ButtonSpacing = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.Onv9M3mCo) { ItemKind.SecondStart = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.ck0NNcAvp) { ItemKind.Duration = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.HZBDqX8Dc) { ItemKind.FourthStart = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.JtGReepmo) { ItemKind.Opacity = LayoutHelper.ParseNumber(subAttr.Value); }
                }
            }
            if (paramNode.Name == AttributeNames.wZ2lMsXQhp)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    if (subAttr.Name == AttributeNames.ys) { ItemKind.FirstDuration = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.Onv9M3mCo) { ItemKind.MinZoom = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.ck0NNcAvp) { ItemKind.MaxZoom = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.HZBDqX8Dc) { ItemKind.AnimationSpeed = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.JtGReepmo) { ItemKind.FadeDuration = LayoutHelper.ParseNumber(subAttr.Value); }
                }
            }
            if (paramNode.Name == AttributeNames.aew)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    // Counts go through LayoutHelper.ParseInt rather than ParseNumber.
                    if (subAttr.Name == AttributeNames.kBbCKXcQE) { ItemKind.ColumnCount = LayoutHelper.ParseInt(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.iepMqpZKdf) { ItemKind.RowCount = LayoutHelper.ParseInt(subAttr.Value); }
                }
            }
            if (paramNode.Name == AttributeNames.yx)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    if (subAttr.Name == AttributeNames.aax) { ItemKind.StatusText = (subAttr.Value); }
                    if (subAttr.Name == AttributeNames.wXDJyRPX4o) { ItemKind.PlaybackRate = LayoutHelper.ParseNumber(subAttr.Value); }
                }
            }
            if (paramNode.Name == AttributeNames.GfK1W0OFaI)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    if (subAttr.Name == AttributeNames.qfK6v9lyQ + AttributeNames.dw7locp2wh) { ItemKind.PaddingBottom = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.crjd9Xj1m1 + AttributeNames.dw7locp2wh) { ItemKind.LineHeight = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.OGTVN1bFxS + AttributeNames.dw7locp2wh) { ItemKind.LetterSpacing = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.aad) { ItemKind.BorderThickness = LayoutHelper.ParseNumber(subAttr.Value); }
                    // Convert.ToBoolean accepts "True" or "False" in any case and throws on other
                    // text.
                    if (subAttr.Name == AttributeNames.KORp8vdQJD) { ItemKind.ShowTooltips = System.Convert.ToBoolean(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.KORp8vdQJD + AttributeNames.s4ZJndZMA0) { ItemKind.ElapsedSeconds = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.PfgV3QX4vt) { ItemKind.ThresholdDistance = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.L2SVdcvSHe) { ItemKind.DelayMilliseconds = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.wN0VYESjqI + AttributeNames.Ykr34pJyuW) { ItemKind.TimeoutSeconds = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.wN0VYESjqI + AttributeNames.ze) { ItemKind.RetryInterval = LayoutHelper.ParseNumber(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.rbnpnOm0Sw) { ItemKind.IsOverlayVisible = System.Convert.ToBoolean(subAttr.Value); }
                    if (subAttr.Name == AttributeNames.Onv9M3mCo + AttributeNames.Zpq3sG1abI) { ItemKind.ShadowColor = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(subAttr.Value)); }
                    // IsDragging is always set to the opposite of IsRunning, so after this
                    // attribute the two never agree.
                    if (subAttr.Name == AttributeNames.DGJdOIlBvE) { ItemKind.IsRunning = LayoutHelper.ParseFlag(subAttr.Value); ItemKind.IsDragging = !ItemKind.IsRunning; }
                    // Maps known text values onto PanelState by number; a value that matches
                    // neither leaves Timeline unchanged.
                    if (subAttr.Name == AttributeNames.aae)
                    {
                        if (subAttr.Value == AttributeNames.sbVdouqiFG) { ItemKind.Timeline = (PhotoSlide.PanelState)0; }
                        if (subAttr.Value == AttributeNames.DGJdOIlBvE) { ItemKind.Timeline = (PhotoSlide.PanelState)1; }
                    }
                    // Same approach for DragState with four values, 0 to 3; unmatched text leaves
                    // Markers as it was.
                    if (subAttr.Name == AttributeNames.ZqLd6NSYgx)
                    {
                        if (subAttr.Value == AttributeNames.TOndfjpJaj) { ItemKind.Markers = (PhotoSlide.DragState)0; }
                        if (subAttr.Value == AttributeNames.aaf) { ItemKind.Markers = (PhotoSlide.DragState)1; }
                        if (subAttr.Value == AttributeNames.EQKdtxER7U) { ItemKind.Markers = (PhotoSlide.DragState)2; }
                        if (subAttr.Value == AttributeNames.yFBdrMdaPr) { ItemKind.Markers = (PhotoSlide.DragState)3; }

                    }
                }
            }
            // Queue entries have child elements, so they are handled in their own method.
            if (paramNode.Name == AttributeNames.pLEt5XeKc)
            {
                ReadQueueEntries(paramNode);
            }

            if (paramNode.Name == AttributeNames.KmqpCh5M0j)
            {
                foreach (XmlAttribute subAttr in paramNode.Attributes)
                {
                    // Scalar AboutDialog fields are overwritten by the last element that sets
                    // them.
                    if (subAttr.Name == AttributeNames.x1rpSHAS9F) { AboutDialog.arv = subAttr.Value; }
                    if (subAttr.Name == AttributeNames.lnHWWCwpSD) { AboutDialog.Zb5LWl4PG = subAttr.Value; }
                }

                // The three AboutDialog lists only grow: this method calls Add and never clears
                // them, so repeated elements or a second load append duplicates.
                foreach (XmlNode subNode in paramNode.ChildNodes)
                {
                    if (subNode.Name == AttributeNames.BCOWBVuexO)
                    {
                        foreach (XmlAttribute subAttr in subNode.Attributes)
                        {
                            if (subAttr.Name == AttributeNames.RO2Wgs991d) { AboutDialog.SZHHwOIZ2.Add(subAttr.Value); }
                        }
                    }
                    if (subNode.Name == AttributeNames.a2lWe4wwde)
                    {
                        foreach (XmlAttribute subAttr in subNode.Attributes)
                        {
                            if (subAttr.Name == AttributeNames.hjQWnEPwAN) { AboutDialog.sNCZXtCuy.Add(subAttr.Value); }
                        }
                    }
                    // This element name is a prefix joined to the previous block's name, and it
                    // feeds a separate list.
                    if (subNode.Name == AttributeNames.vkYlkFsN9y + AttributeNames.a2lWe4wwde)
                    {
                        foreach (XmlAttribute subAttr in subNode.Attributes)
                        {
                            if (subAttr.Name == AttributeNames.hjQWnEPwAN) { AboutDialog.uidh2x3Sf.Add(subAttr.Value); }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Builds ItemKind.QueueItems from the node's children, one QueueEntry per child whose name
        /// matches, keeping document order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadQueueEntries(System.Xml.XmlNode paramNode)
        {
            // With no child nodes the existing list is left as it was; otherwise it is replaced,
            // not merged.
            if (paramNode.ChildNodes.Count > 0)
            {
                // The new list is assigned before any entry is parsed, so a parse failure partway
                // leaves a list holding only the entries before it.
                ItemKind.QueueItems = new List<QueueEntry>();
                foreach (XmlNode subNode in paramNode.ChildNodes)
                {
                    if (subNode.Name == AttributeNames.aei)
                    {
                        // Attributes absent from the element leave the field at whatever
                        // QueueEntry's constructor gave it.
                        QueueEntry tickerjp = new QueueEntry();
                        foreach (XmlAttribute subAttr in subNode.Attributes)
                        {
                            if (subAttr.Name == AttributeNames.PfgV3QX4vt) { tickerjp.unU3xKsT4 = LayoutHelper.ParseInt(subAttr.Value); }
                            if (subAttr.Name == AttributeNames.L2SVdcvSHe) { tickerjp.VgDJpN1NL = LayoutHelper.ParseInt(subAttr.Value); }
                            // Rect.Parse takes "x,y,width,height", so "0,0,100,50" gives a 100 by
                            // 50 rectangle at the origin; a negative width or height throws.
                            if (subAttr.Name == AttributeNames.aej) { tickerjp.R28d98nsP = Rect.Parse(subAttr.Value); }
                        }
                        // Added even when none of its attributes matched.
                        ItemKind.QueueItems.Add(tickerjp);
                    }
                }
            }
        }
    }
}
