/*
 * Maps tooltip keys to display text and passes plain text through. ResolveText and GetMessage both
 * first compare ItemKind.Footer with AttributeNames.AlternateLanguageKey, and when the two are
 * equal they hand the whole request to AlternateToolTips. Otherwise GetMessage answers from one of
 * three sources. The first is a public static field filled by the static constructor from
 * TextCatalog. The second is a direct TextCatalog.GetText call made on each lookup, and the third
 * is AttributeNames.SharedToolTip. The runtime runs the static constructor once, before the first
 * member access, so the fields are loaded before GetMessage can read them.
 */
using App.Strings;
using App.Tree;
using Localization;
using Strings2;

namespace ToolTips
{
    internal partial class ToolTipStrings
    {
        /// <summary>
        /// Each field is filled once by the static constructor below and is read by GetMessage. The
        /// fields are public and not readonly, so a later assignment changes what GetMessage
        /// returns from then on.
        /// </summary>
        public static string Message104;
        /// <summary>
        /// These fields hold text as it stood when the type loaded. If TextCatalog.GetText can
        /// later return different text for the same id, these cached keys keep the old text while
        /// the direct-fetch keys in GetMessage pick up the new one.
        /// </summary>
        public static string Message0;
        public static string Message1;
        public static string Message2;
        public static string Message3;
        public static string Message4;
        public static string Message5;
        public static string Message7;
        /// <summary>
        /// Message6 is declared after Message7, and in the static constructor it is also assigned
        /// after Message7. Neither order matters, because each field gets its own independent
        /// GetText call.
        /// </summary>
        public static string Message6;
        public static string Message11;
        public static string Message12;
        public static string Message15;
        public static string Message13;
        public static string Message14;
        public static string Message16;
        public static string Message17;
        public static string Message18;
        public static string Message19;
        public static string Message20;
        public static string Message21;
        public static string Message22;
        public static string Message23;
        public static string Message24;
        public static string Message31;
        public static string Message32;
        public static string Message33;
        public static string Message34;
        public static string Message35;
        public static string Message37;
        public static string Message38;
        /// <summary>
        /// Message40 comes before Message39 here and in the constructor. GetMessage still maps
        /// Item39 to Message39 and Item40 to Message40 by name, so this order does not change any
        /// result.
        /// </summary>
        public static string Message40;
        public static string Message39;
        public static string Message41;
        public static string Message42;
        public static string Message43;
        public static string Message44;
        public static string Message45;
        public static string Message46;
        public static string Message47;
        public static string Message48;
        public static string Message49;
        public static string UnusedMessageA;
        public static string Message50;
        public static string Message53;
        /// <summary>
        /// Message51 is declared and assigned after Message53, and the switch pairs them by name.
        /// Reordering these lines would not change the output.
        /// </summary>
        public static string Message51;
        public static string Message54;
        public static string Message55;
        public static string Message56;
        public static string Message57;
        public static string Message58;
        public static string Message59;
        public static string Message60;
        public static string UnusedMessageB;
        public static string Message61;
        public static string Message63;
        public static string Message65;
        public static string Message66;
        public static string Message67;
        public static string Message68;
        public static string Message69;
        public static string Message70;
        public static string Message71;
        public static string Message79;
        public static string Message83;
        public static string Message85;
        public static string Message86;
        public static string Message87;
        public static string Message94;
        public static string Message93;
        public static string Message95;
        public static string Message96;
        public static string Message97;
        public static string Message98;
        public static string Message99;
        public static string Message100;
        /// <summary>
        /// Message101 is the last field the constructor assigns. Any field added after it needs its
        /// own assignment there, or it stays null and GetMessage would return null for its key.
        /// </summary>
        public static string Message101;

        /// <summary>
        /// Returns the given text unchanged unless the footer item kind equals the
        /// secondary-language attribute. When they match, AlternateToolTips decides the result
        /// instead.
        /// </summary>
        public static string ResolveText(string text)
        {
            // This comparison runs on every call and is never cached, so a change to either side
            // takes effect at the next lookup. GetMessage makes the same test; keep the two alike
            // so both lookups switch source together.
            if (ItemKind.Footer == AttributeNames.AlternateLanguageKey)
            {
                // The text is handed on unchanged to AlternateToolTips, and whatever that returns
                // is passed straight back to the caller. Null included, this method adds no check
                // of its own.
                return AlternateToolTips.ResolveText(text);
            }
            // For example, when ItemKind.Footer differs from AttributeNames.AlternateLanguageKey,
            // a call with "Save" returns that same string instance. A null argument likewise comes
            // back as null.
            return text;
        }

        /// <summary>
        /// Maps a tooltip key to its text. Most keys read a field cached when the type loads. The
        /// keys that call TextCatalog.GetText directly fetch their text anew on each call.
        /// </summary>
        public static string GetMessage(ToolTipKey key)
        {
            // This is a static member, so the first call here runs the static constructor. Every
            // cached field is therefore loaded even when the alternative source answers.
            if (ItemKind.Footer == AttributeNames.AlternateLanguageKey)
            {
                // The switch below is skipped entirely, so neither the direct TextCatalog lookups
                // nor SharedToolTip are read on this path. Any key, even one with no case below,
                // goes to AlternateToolTips.
                return AlternateToolTips.GetMessage(key);
            }

            // Cases are matched by enum value, not by their position in the list, so reordering
            // them has no effect. A value given twice would not compile, which keeps each key
            // bound to one source.
            switch (key)
            {
                // Trace for Item0: the constructor has already stored TextCatalog.GetText(27974)
                // in Message0, so this case returns that stored string without calling TextCatalog
                // again.
                case ToolTipKey.Item0: return Message0;
                case ToolTipKey.Item1: return Message1;
                case ToolTipKey.Item2: return Message2;
                case ToolTipKey.Item3: return Message3;
                case ToolTipKey.Item4: return Message4;
                case ToolTipKey.Item5: return Message5;
                case ToolTipKey.Item6: return Message6;
                case ToolTipKey.Item7: return Message7;
                // Texts fetched this way are not held in a field. To cache one instead, the new
                // field must also be assigned in the static constructor, or this case will return
                // null.
                case ToolTipKey.Item8: return TextCatalog.GetText(27292);
                // Like Item8, this key and Item10 call TextCatalog on every lookup, so each call
                // costs one catalog read. A tooltip shown many times repeats that read each time.
                case ToolTipKey.Item9: return TextCatalog.GetText(27318);
                case ToolTipKey.Item10: return TextCatalog.GetText(27336);
                case ToolTipKey.Item11: return Message11;
                case ToolTipKey.Item12: return Message12;
                case ToolTipKey.Item13: return Message13;
                case ToolTipKey.Item14: return Message14;
                case ToolTipKey.Item15: return Message15;
                case ToolTipKey.Item16: return Message16;
                case ToolTipKey.Item17: return Message17;
                case ToolTipKey.Item18: return Message18;
                case ToolTipKey.Item19: return Message19;
                case ToolTipKey.Item20: return Message20;
                case ToolTipKey.Item21: return Message21;
                case ToolTipKey.Item22: return Message22;
                case ToolTipKey.Item23: return Message23;
                case ToolTipKey.Item24: return Message24;
                // Item25 through Item30 form a run of direct lookups. None of them has a field, so
                // their text can differ between two calls if the catalog's answer changes.
                case ToolTipKey.Item25: return TextCatalog.GetText(27358);
                case ToolTipKey.Item26: return TextCatalog.GetText(27370);
                case ToolTipKey.Item27: return TextCatalog.GetText(27400);
                case ToolTipKey.Item28: return TextCatalog.GetText(27428);
                case ToolTipKey.Item29: return TextCatalog.GetText(27460);
                case ToolTipKey.Item30: return TextCatalog.GetText(27492);
                case ToolTipKey.Item31: return Message31;
                case ToolTipKey.Item32: return Message32;
                case ToolTipKey.Item33: return Message33;
                case ToolTipKey.Item34: return Message34;
                case ToolTipKey.Item35: return Message35;
                // Item36 is the only direct lookup between the cached keys on either side of it.
                // Item35 and Item37 read fields set at type load.
                case ToolTipKey.Item36: return TextCatalog.GetText(27526);
                case ToolTipKey.Item37: return Message37;
                case ToolTipKey.Item38: return Message38;
                case ToolTipKey.Item39: return Message39;
                case ToolTipKey.Item40: return Message40;
                case ToolTipKey.Item41: return Message41;
                case ToolTipKey.Item42: return Message42;
                case ToolTipKey.Item43: return Message43;
                case ToolTipKey.Item44: return Message44;
                case ToolTipKey.Item45: return Message45;
                case ToolTipKey.Item46: return Message46;
                case ToolTipKey.Item47: return Message47;
                case ToolTipKey.Item48: return Message48;
                case ToolTipKey.Item49: return Message49;
                case ToolTipKey.Item50: return Message50;
                case ToolTipKey.Item51: return Message51;
                // Item52 shares its text with Item49, so changing Message49 changes both tooltips.
                case ToolTipKey.Item52: return Message49;
                // Item53 reads Message53. In the constructor that field is filled before
                // Message51, which has no effect on either key.
                case ToolTipKey.Item53: return Message53;
                case ToolTipKey.Item54: return Message54;
                case ToolTipKey.Item55: return Message55;
                case ToolTipKey.Item56: return Message56;
                case ToolTipKey.Item57: return Message57;
                case ToolTipKey.Item58: return Message58;
                case ToolTipKey.Item59: return Message59;
                case ToolTipKey.Item60: return Message60;
                case ToolTipKey.Item61: return Message61;
                // Item63 returns the field of the same number. Keys here and below keep that
                // pairing except where a direct lookup or a shared text is noted.
                case ToolTipKey.Item63: return Message63;
                // This text comes from AttributeNames rather than from this catalog. It is read at
                // call time and follows whatever that member holds then.
                case ToolTipKey.Item64: return AttributeNames.SharedToolTip;
                case ToolTipKey.Item65: return Message65;
                case ToolTipKey.Item66: return Message66;
                case ToolTipKey.Item67: return Message67;
                case ToolTipKey.Item68: return Message68;
                case ToolTipKey.Item69: return Message69;
                case ToolTipKey.Item70: return Message70;
                case ToolTipKey.Item71: return Message71;
                // Item72 through Item78 are all fetched directly. A change to any of these texts
                // in the catalog shows at the next call, with no reload of this type.
                case ToolTipKey.Item72: return TextCatalog.GetText(27542);
                case ToolTipKey.Item73: return TextCatalog.GetText(27554);
                case ToolTipKey.Item74: return TextCatalog.GetText(27568);
                case ToolTipKey.Item75: return TextCatalog.GetText(27580);
                case ToolTipKey.Item76: return TextCatalog.GetText(27604);
                case ToolTipKey.Item77: return TextCatalog.GetText(27630);
                case ToolTipKey.Item78: return TextCatalog.GetText(27648);
                // Item79 and Item83 are single cached keys inside the runs of direct lookups. Only
                // these two here depend on the values stored by the constructor.
                case ToolTipKey.Item79: return Message79;
                case ToolTipKey.Item80: return TextCatalog.GetText(27670);
                case ToolTipKey.Item81: return TextCatalog.GetText(27702);
                case ToolTipKey.Item82: return TextCatalog.GetText(27730);
                case ToolTipKey.Item83: return Message83;
                case ToolTipKey.Item84: return TextCatalog.GetText(27750);
                case ToolTipKey.Item85: return Message85;
                case ToolTipKey.Item86: return Message86;
                case ToolTipKey.Item87: return Message87;
                // Item88 through Item92 are fetched on every call. Item93 onward goes back to
                // cached fields.
                case ToolTipKey.Item88: return TextCatalog.GetText(27772);
                case ToolTipKey.Item89: return TextCatalog.GetText(27782);
                case ToolTipKey.Item90: return TextCatalog.GetText(27794);
                case ToolTipKey.Item91: return TextCatalog.GetText(27810);
                case ToolTipKey.Item92: return TextCatalog.GetText(27826);
                case ToolTipKey.Item93: return Message93;
                // Item94 reads Message94, which the constructor assigns just before Message93.
                // Each assignment stands alone, so the order does not affect what either key
                // returns.
                case ToolTipKey.Item94: return Message94;
                case ToolTipKey.Item95: return Message95;
                case ToolTipKey.Item96: return Message96;
                case ToolTipKey.Item97: return Message97;
                case ToolTipKey.Item98: return Message98;
                case ToolTipKey.Item99: return Message99;
                case ToolTipKey.Item100: return Message100;
                case ToolTipKey.Item101: return Message101;
                // Item102 through Item104 are the last explicit cases, and all three are fetched
                // directly. Item104 uses GetText(27890) and not the Message104 field, so it
                // differs from the default case below.
                case ToolTipKey.Item102: return TextCatalog.GetText(27854);
                case ToolTipKey.Item103: return TextCatalog.GetText(27876);
                case ToolTipKey.Item104: return TextCatalog.GetText(27890);
                // Any key without a case of its own gets Message104. That includes values not
                // named in ToolTipKey, so a newly added key shows this fallback until it has a
                // case.
                default: return Message104;
            }
        }

        /// <summary>
        /// Runs once, before the first use of any member of this type. If a GetText call throws
        /// here, the type fails to initialize, and every later use of it throws
        /// TypeInitializationException.
        /// </summary>
        static ToolTipStrings()
        {
            // This is the fallback that the default case of GetMessage returns.
            Message104 = TextCatalog.GetText(27922);
            // Assignments run top to bottom in one pass. If one GetText call throws, the fields
            // after it are never set, and the type-load failure described above follows.
            Message0 = TextCatalog.GetText(27974);
            Message1 = TextCatalog.GetText(28018);
            Message2 = TextCatalog.GetText(28058);
            Message3 = TextCatalog.GetText(28100);
            Message4 = TextCatalog.GetText(28142);
            Message5 = TextCatalog.GetText(28186);
            Message7 = TextCatalog.GetText(28226);
            Message6 = TextCatalog.GetText(28276);
            Message11 = TextCatalog.GetText(28322);
            Message12 = TextCatalog.GetText(28358);
            Message15 = TextCatalog.GetText(28394);
            Message13 = TextCatalog.GetText(28420);
            Message14 = TextCatalog.GetText(28440);
            Message16 = TextCatalog.GetText(28458);
            Message17 = TextCatalog.GetText(28496);
            Message18 = TextCatalog.GetText(28526);
            Message19 = TextCatalog.GetText(28564);
            Message20 = TextCatalog.GetText(28620);
            Message21 = TextCatalog.GetText(28666);
            Message22 = TextCatalog.GetText(28716);
            Message23 = TextCatalog.GetText(28764);
            Message24 = TextCatalog.GetText(28802);
            Message31 = TextCatalog.GetText(28848);
            Message32 = TextCatalog.GetText(28884);
            Message33 = TextCatalog.GetText(28934);
            Message34 = TextCatalog.GetText(28990);
            Message35 = TextCatalog.GetText(29044);
            Message37 = TextCatalog.GetText(29098);
            Message38 = TextCatalog.GetText(29166);
            Message40 = TextCatalog.GetText(29246);
            Message39 = TextCatalog.GetText(29294);
            Message41 = TextCatalog.GetText(29348);
            Message42 = TextCatalog.GetText(29426);
            Message43 = TextCatalog.GetText(29502);
            Message44 = TextCatalog.GetText(29586);
            Message45 = TextCatalog.GetText(29636);
            Message46 = TextCatalog.GetText(29672);
            Message47 = TextCatalog.GetText(29740);
            Message48 = TextCatalog.GetText(29812);
            // Message49 feeds two keys, Item49 and Item52. Reassigning this field at runtime
            // changes both tooltips at once.
            Message49 = TextCatalog.GetText(29876);
            // The constructor loads this field like the others, but no case in GetMessage returns
            // it. Its value is reachable only by reading the public field directly.
            UnusedMessageA = TextCatalog.GetText(29916);
            Message50 = TextCatalog.GetText(29944);
            Message53 = TextCatalog.GetText(29972);
            Message51 = TextCatalog.GetText(30000);
            Message54 = TextCatalog.GetText(30080);
            Message55 = TextCatalog.GetText(30166);
            Message56 = TextCatalog.GetText(30262);
            Message57 = TextCatalog.GetText(30326);
            Message58 = TextCatalog.GetText(30388);
            Message59 = TextCatalog.GetText(30450);
            Message60 = TextCatalog.GetText(30510);
            // This field is loaded in the same way, and no case in GetMessage returns it. Only a
            // direct read of the public field reaches its value.
            UnusedMessageB = TextCatalog.GetText(30566);
            Message61 = TextCatalog.GetText(30608);
            Message63 = TextCatalog.GetText(30654);
            Message65 = TextCatalog.GetText(30708);
            Message66 = TextCatalog.GetText(30778);
            Message67 = TextCatalog.GetText(30844);
            Message68 = TextCatalog.GetText(30890);
            Message69 = TextCatalog.GetText(30936);
            Message70 = TextCatalog.GetText(30984);
            Message71 = TextCatalog.GetText(31032);
            Message79 = TextCatalog.GetText(31098);
            Message83 = TextCatalog.GetText(31152);
            Message85 = TextCatalog.GetText(31254);
            Message86 = TextCatalog.GetText(31294);
            Message87 = TextCatalog.GetText(31360);
            Message94 = TextCatalog.GetText(31430);
            Message93 = TextCatalog.GetText(31456);
            Message95 = TextCatalog.GetText(31496);
            Message96 = TextCatalog.GetText(31532);
            Message97 = TextCatalog.GetText(31594);
            Message98 = TextCatalog.GetText(31660);
            Message99 = TextCatalog.GetText(31718);
            Message100 = TextCatalog.GetText(31756);
            // When this line finishes, the constructor is done. Only then do other threads that
            // touch the type continue, because the runtime blocks them until the static
            // constructor completes.
            Message101 = TextCatalog.GetText(31844);
        }
    }
}
