/*
 * Turns a label key into display text. A key that matches one of thirty composite forms (a group
 * key followed by a suffix key) is translated in two parts that are then joined. The single key is
 * translated directly, and any other key comes back unchanged. The static method keeps no state
 * and calls KeyResolver.Translate at most twice per call, returning after the first match.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using App.Strings;
using SettingsLookup;

namespace App.Localization
{
    internal partial class EasingPanel : Canvas
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers, so each caller
        /// makes a real call to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string TranslateCompositeKey(string key)
        {
            // String == here is an ordinal, case-sensitive comparison. This test runs before all
            // the composite ones, so if SingleKey ever equals a group-plus-suffix string, the
            // single translation wins.
            if (key == LabelKeys.SingleKey)
            {
                // The whole key is translated as one unit, unlike the composite cases below, which
                // translate their parts separately.
                return KeyResolver.Translate(LabelKeys.SingleKey);
            }

            // Every composite test builds group + suffix with no separator and compares the result
            // with the whole key. A string concatenation is never null, so a null key can only
            // match the SingleKey test above.
            if (key == LabelKeys.Group1 + LabelKeys.Suffix1)
            {
                // Each part is translated on its own and the results are joined with nothing
                // between them. For example, if the group translates to "Ease" and the suffix to
                // "In", the result is "EaseIn", so any spacing must come from the translations
                // themselves.
                return KeyResolver.Translate(LabelKeys.Group1) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group1 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group1) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group1 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group1) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            // The tests run through groups in order from 1 to 10, with suffixes 1 to 3 inside each
            // group. If two group-plus-suffix pairs happen to concatenate to the same string, the
            // earlier pair decides the result.
            if (key == LabelKeys.Group2 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group2) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group2 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group2) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group2 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group2) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            // Every block follows the same pattern, so adding a group or a suffix means adding
            // matching blocks in each place, keeping the test and the two Translate calls in
            // agreement.
            if (key == LabelKeys.Group3 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group3) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group3 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group3) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group3 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group3) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            if (key == LabelKeys.Group4 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group4) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group4 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group4) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group4 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group4) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            if (key == LabelKeys.Group5 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group5) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group5 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group5) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group5 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group5) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            if (key == LabelKeys.Group6 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group6) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group6 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group6) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group6 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group6) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            if (key == LabelKeys.Group7 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group7) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group7 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group7) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group7 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group7) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            if (key == LabelKeys.Group8 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group8) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group8 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group8) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group8 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group8) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            if (key == LabelKeys.Group9 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group9) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group9 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group9) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group9 + LabelKeys.Suffix3)
            {
                return KeyResolver.Translate(LabelKeys.Group9) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            // Group 10 is the last group tested. A key that matches none of the tests ends up at
            // the final return.
            if (key == LabelKeys.Group10 + LabelKeys.Suffix1)
            {
                return KeyResolver.Translate(LabelKeys.Group10) + KeyResolver.Translate(LabelKeys.Suffix1);
            }
            if (key == LabelKeys.Group10 + LabelKeys.Suffix2)
            {
                return KeyResolver.Translate(LabelKeys.Group10) + KeyResolver.Translate(LabelKeys.Suffix2);
            }
            if (key == LabelKeys.Group10 + LabelKeys.Suffix3)
            {
                // This is the thirtieth and last composite case, covering ten groups times three
                // suffixes.
                return KeyResolver.Translate(LabelKeys.Group10) + KeyResolver.Translate(LabelKeys.Suffix3);
            }

            // A key with no match is returned as given, without being translated. This covers a
            // null key when SingleKey is not null, and any key built from a suffix outside the
            // three tested.
            return key;
        }
    }
}
