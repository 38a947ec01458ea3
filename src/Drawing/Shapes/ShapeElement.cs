/*
 * Holds one shape's identity, placement and rendering fields, and fills the text and transform
 * values from the attributes of an XML element. LoadFromXml compares each attribute name against
 * names looked up in Strings2.TextCatalog and App.Strings.AttributeNames. Angle and number values
 * go through AnimationTimelines.LayoutHelper, and one attribute carries a point list that is
 * parsed into Points. The loader never sets Visual, Fill, Outline, Figure, Markers, Index or
 * IsVisible.
 */
namespace Drawing.Shapes
{

    class ShapeElement
    {
        public string Id = null;
        public string Label = null;
        public string Description = null;
        public double Rotation = 0;
        /// <summary>
        /// OffsetX, OffsetY and Scale are not set in the constructor, so they stay at zero unless a
        /// matching attribute is read.
        /// </summary>
        public double OffsetY, Scale;
        public System.Windows.Media.DrawingVisual Visual = null;
        public int Index = 0;
        public System.Windows.Media.Brush Fill = null;
        public System.Windows.Media.Pen Outline = null;
        public System.Collections.ArrayList Markers = null;
        /// <summary>
        /// The constructor allocates this list and LoadFromXml only appends to it, so it must be
        /// non-null before loading, and loading twice adds to the points already there.
        /// </summary>
        public System.Collections.ArrayList Points;
        public System.Windows.Media.Geometry Figure = null;
        public bool IsVisible;
        public double OffsetX;

        public ShapeElement()
        {
            Id = null;
            Label = null;
            Description = null;
            Rotation = 0;
            Visual = null;
            Index = 0;
            Markers = null;
            Figure = null;
            IsVisible = false;
            Points = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each attribute is tested against every name separately, so unmatched attributes are
        /// ignored; Id can come from either of two names, and whichever appears later in the
        /// element wins.
        /// </summary>
        public void LoadFromXml(System.Xml.XmlNode node)
        {
            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {

                if (attribute.Name == Strings2.TextCatalog.GetText(44154))
                {
                    Id = attribute.Value;
                }
                if (attribute.Name == Strings2.TextCatalog.GetText(44180))
                {
                    Label = attribute.Value;
                }
                if (attribute.Name == Strings2.TextCatalog.GetText(44204))
                {
                    Description = attribute.Value;
                }
                if (attribute.Name == App.Strings.AttributeNames.Id)
                {
                    Id = attribute.Value;
                }

                if (attribute.Name == Strings2.TextCatalog.GetText(44230))
                {
                    Rotation = AnimationTimelines.LayoutHelper.ParseAngle(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.OffsetX)
                {
                    OffsetX = AnimationTimelines.LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.OffsetY)
                {
                    OffsetY = AnimationTimelines.LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Scale)
                {
                    Scale = AnimationTimelines.LayoutHelper.ParseNumber(attribute.Value);
                }

                if (attribute.Name == Strings2.TextCatalog.GetText(44252))
                {
                    // Entries are separated by commas and each entry is split on '-'; for example
                    // "3-4,5" gives (3,4) and then (5,5), because a lone number is used for both X
                    // and Y, and an entry with more than two pieces adds nothing.
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length > 0)
                    {
                        foreach (string part in parts)
                        {
                            string[] coords = part.Split('-');
                            // Conversion uses the invariant culture, so decimals need '.'; an
                            // entry that fails to convert is dropped by the empty catch, and the
                            // remaining entries are still parsed.
                            try
                            {
                                System.Windows.Point point = new System.Windows.Point();
                                if (coords.Length == 1)
                                {
                                    point.X = System.Convert.ToDouble(coords[0], System.Globalization.CultureInfo.InvariantCulture);
                                    point.Y = System.Convert.ToDouble(coords[0], System.Globalization.CultureInfo.InvariantCulture);
                                    Points.Add(point);
                                }
                                if (coords.Length == 2)
                                {
                                    point.X = System.Convert.ToDouble(coords[0], System.Globalization.CultureInfo.InvariantCulture);
                                    point.Y = System.Convert.ToDouble(coords[1], System.Globalization.CultureInfo.InvariantCulture);
                                    Points.Add(point);
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
        }
    }
}
