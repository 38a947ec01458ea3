/*
 * Builds a fixed catalogue of 32 ClipBinding objects and returns them in a new list. Every entry
 * uses ClipKind 3, a ClipDirection cast from an integer literal, a label, and the caller's size
 * passed through unchanged. Each entry then gets one SetBounds call, with three numbers and false,
 * before it is added. Labels come from PropertyPaths.LookupKeyField results, AttributeNames
 * suffixes and TextCatalog strings, joined with plain string concatenation. Nothing is shared
 * between calls, so the method can be called any number of times.
 */
namespace ParameterCatalog {
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using App.Tree;
    using App.Visuals;
    using App.Strings;
    using SettingsLookup;
    
    
    internal partial class ParameterFactory {
        
        /// <summary>
        /// The attribute stops the JIT from inlining this method, so it always runs as its own call
        /// frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ClipBinding> CreateParameters(System.Windows.Size size) {
            // The list holds entries in the order of the Add calls below, not in numeric
            // ClipDirection order; for example, 123 comes before 93, and 2 and 3 come last.
            List<ClipBinding> list = new List<ClipBinding>();
            // The label for this entry is a single looked-up field name; several later labels join
            // two lookups or a lookup and a suffix instead.
            ClipBinding item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)123, PropertyPaths.LookupKeyField(AttributeNames.CountKey), size);
            // Only this entry and the last two pass 1 as the third SetBounds argument and have
            // whole-number first two arguments (3 and 500 here, 3 and 10000 at the end); every
            // other entry passes 0.01 as the third.
            item.SetBounds(3, 500, 1, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)93, PropertyPaths.LookupKeyField(AttributeNames.AmountKey), size);
            item.SetBounds(0.01, 1, 0.01, false);
            list.Add(item);
            // Directions 124 and 125 receive identical SetBounds arguments (0.01, 0.5, 0.01), so
            // changing one of them does not change the other.
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)124, PropertyPaths.LookupKeyField(AttributeNames.SpreadKey), size);
            item.SetBounds(0.01, 0.5, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)125, PropertyPaths.LookupKeyField(AttributeNames.OffsetKey), size);
            item.SetBounds(0.01, 0.5, 0.01, false);
            list.Add(item);
            // The label is two lookups joined with no separator, e.g. the RelativeKey result
            // followed directly by the WidthKey result; the next two entries reuse the same
            // RelativeKey prefix.
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)145, PropertyPaths.LookupKeyField(AttributeNames.RelativeKey) + PropertyPaths.LookupKeyField(AttributeNames.WidthKey), size);
            item.SetBounds(0.01, 0.99, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)146, PropertyPaths.LookupKeyField(AttributeNames.RelativeKey) + PropertyPaths.LookupKeyField(AttributeNames.HeightKey), size);
            item.SetBounds(0.01, 0.99, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)147, PropertyPaths.LookupKeyField(AttributeNames.RelativeKey) + PropertyPaths.LookupKeyField(AttributeNames.ScaleKey), size);
            item.SetBounds(0.1, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)150, PropertyPaths.LookupKeyField(AttributeNames.RatioKey), size);
            item.SetBounds(0.01, 0.99, 0.01, false);
            list.Add(item);
            // Here the first SetBounds argument is 0 rather than 0.01 as in the entries above.
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)97, PropertyPaths.LookupKeyField(AttributeNames.OriginKey) + PropertyPaths.LookupKeyField(AttributeNames.PositionKey), size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            // Directions 151 to 162 form ten entries that alternate FirstSuffix and SecondSuffix,
            // each followed by a TextCatalog string whose id increases by 6 per entry (42730,
            // 42736, and so on).
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)151, AttributeNames.FirstSuffix + TextCatalog.GetString(42730), size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)152, AttributeNames.SecondSuffix + TextCatalog.GetString(42736), size);
            // Every SecondSuffix entry in this run takes -1 and 2 as its first two SetBounds
            // arguments, while every FirstSuffix entry takes 0 and 1.
            item.SetBounds(-1, 2, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)153, AttributeNames.FirstSuffix + TextCatalog.GetString(42742), size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)154, AttributeNames.SecondSuffix + TextCatalog.GetString(42748), size);
            item.SetBounds(-1, 2, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)155, AttributeNames.FirstSuffix + TextCatalog.GetString(42754), size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)156, AttributeNames.SecondSuffix + TextCatalog.GetString(42760), size);
            item.SetBounds(-1, 2, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)157, AttributeNames.FirstSuffix + TextCatalog.GetString(42766), size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)158, AttributeNames.SecondSuffix + TextCatalog.GetString(42772), size);
            item.SetBounds(-1, 2, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)159, AttributeNames.FirstSuffix + TextCatalog.GetString(42778), size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)160, AttributeNames.SecondSuffix + TextCatalog.GetString(42784), size);
            item.SetBounds(-1, 2, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)161, AttributeNames.FirstSuffix + TextCatalog.GetString(42790), size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)162, AttributeNames.SecondSuffix + TextCatalog.GetString(42796), size);
            item.SetBounds(-1, 2, 0.01, false);
            list.Add(item);
            // From direction 163 onward the suffix is placed after the looked-up name, whereas in
            // the run above it came before the catalog text.
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)163, PropertyPaths.LookupKeyField(AttributeNames.StartKey) + AttributeNames.FirstSuffix, size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)164, PropertyPaths.LookupKeyField(AttributeNames.StartKey) + AttributeNames.SecondSuffix, size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)165, PropertyPaths.LookupKeyField(AttributeNames.EndKey) + AttributeNames.FirstSuffix, size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)166, PropertyPaths.LookupKeyField(AttributeNames.EndKey) + AttributeNames.SecondSuffix, size);
            item.SetBounds(0, 1, 0.01, false);
            list.Add(item);
            // Directions 167 to 169 are the only entries whose first two SetBounds arguments are
            // -1 and 1.
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)167, PropertyPaths.LookupKeyField(AttributeNames.ShiftKey), size);
            item.SetBounds(-1, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)168, PropertyPaths.LookupKeyField(AttributeNames.OriginKey) + AttributeNames.FirstSuffix, size);
            item.SetBounds(-1, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)169, PropertyPaths.LookupKeyField(AttributeNames.OriginKey) + AttributeNames.SecondSuffix, size);
            item.SetBounds(-1, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)170, PropertyPaths.LookupKeyField(AttributeNames.CenterKey) + AttributeNames.FirstSuffix, size);
            // 0.0001 is the smallest first argument in the list and appears only for the two
            // CenterKey entries, 170 and 171.
            item.SetBounds(0.0001, 1, 0.01, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)171, PropertyPaths.LookupKeyField(AttributeNames.CenterKey) + AttributeNames.SecondSuffix, size);
            item.SetBounds(0.0001, 1, 0.01, false);
            list.Add(item);
            // Directions 2 and 3 are appended after 171 and share SetBounds(3, 10000, 1, false).
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)2, PropertyPaths.LookupKeyField(AttributeNames.WidthKey), size);
            item.SetBounds(3, 10000, 1, false);
            list.Add(item);
            item = new ClipBinding((ItemKind.ClipKind)3, (ItemKind.ClipDirection)3, PropertyPaths.LookupKeyField(AttributeNames.HeightKey), size);
            item.SetBounds(3, 10000, 1, false);
            list.Add(item);
            // A new list and new bindings are created on each call, so a caller can modify the
            // result without affecting later calls.
            List<ClipBinding> result = list;
            return result;
        }
    }
}
