using MiscUtil.IO;
using MiscUtil.Conversion;
using System.Windows.Threading;
using System.Windows;
using Microsoft.Win32;

using System.Management;
using System.Windows.Media.Animation;

namespace AnimatedLayout
{
  partial class EffectHostBase
  {

            /// <summary>
            /// Keeps this method from being inlined into callers, so it stays its own frame in
            /// stack traces.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private string Canonicalize(string a)
    {
      // Lookups are recomputed on every call and never cached. A miss costs 61 LookupKeyField
      // calls: 1 for the base name plus 2 for each of the 30 prefix and suffix pairs.
      string getStr;
      // The first matching branch wins, so if two keys look up to the same display text, the
      // earlier one in this chain is returned. Reordering the branches can change the result.
      if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.BaseName)){
        // Matching uses string ==, an ordinal and case-sensitive comparison of the whole input.
        // Display text that differs from a lookup result only in case, or that has extra spaces
        // around it, is not recognised and comes back unchanged.
        getStr = App.Strings.AttributeNames.BaseName;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix1) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        // The returned value is the raw prefix joined to the raw suffix, not a lookup of that
        // joined text.
        getStr = App.Strings.AttributeNames.Prefix1 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix1) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        // Each branch compares the input with the display text of one prefix joined to the display
        // text of one suffix. Where the join falls is never checked, so two pairs with different
        // parts can join to the same text, and the earlier pair then takes it.
        getStr = App.Strings.AttributeNames.Prefix1 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix1) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix1 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix2) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        getStr = App.Strings.AttributeNames.Prefix2 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix2) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix2 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix2) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix2 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix3) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        getStr = App.Strings.AttributeNames.Prefix3 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix3) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix3 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix3) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix3 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix4) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        getStr = App.Strings.AttributeNames.Prefix4 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix4) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix4 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix4) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix4 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix5) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        getStr = App.Strings.AttributeNames.Prefix5 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix5) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix5 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix5) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix5 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix6) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        getStr = App.Strings.AttributeNames.Prefix6 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix6) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix6 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix6) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix6 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix7) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        getStr = App.Strings.AttributeNames.Prefix7 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix7) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix7 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix7) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix7 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix8) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        getStr = App.Strings.AttributeNames.Prefix8 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix8) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix8 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix8) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix8 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix9) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        getStr = App.Strings.AttributeNames.Prefix9 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix9) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix9 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix9) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        getStr = App.Strings.AttributeNames.Prefix9 + App.Strings.AttributeNames.Suffix3;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix10) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix1)){
        // Each of the ten prefixes is tried with Suffix1, Suffix2 and Suffix3, in that order. One
        // more suffix means ten more branches, one per prefix, and a miss goes from 61 to 81
        // lookups.
        getStr = App.Strings.AttributeNames.Prefix10 + App.Strings.AttributeNames.Suffix1;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix10) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix2)){
        getStr = App.Strings.AttributeNames.Prefix10 + App.Strings.AttributeNames.Suffix2;
      }
      else if (a == SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Prefix10) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Suffix3)){
        // This is the last pair tried. A new pair must go before the final else, and its place in
        // the chain decides which key it loses to when two display texts are equal.
        getStr = App.Strings.AttributeNames.Prefix10 + App.Strings.AttributeNames.Suffix3;
      }
      else{
        // Text that matches no display form comes back unchanged. Raw names pass through, unless a
        // raw name happens to equal some lookup result.
        getStr = a;
      }

      // A null input never throws. Concatenating two null lookups gives an empty string, not null,
      // so null can match only the base-name branch. Otherwise null falls through and is returned
      // as null.
      return getStr;
    }

    }
}
