/*
 * Copies one incoming setting value onto the matching property of Parent.Model or
 * Parent.RenderState, choosing the target from the ItemKind.ClipDirection member passed in. The
 * value's exact runtime type picks a group first (Color, bool, string or double), and the setting
 * member then picks the property within that group. Text settings store the result of
 * Canonicalize. Choice settings store an AttributeNames value, and only when the text equals that
 * name or the key field PropertyPaths.LookupKeyField gives for it. Doubles become TimeSpans in
 * seconds for the four durations, are truncated to int for the counts, and are stored unchanged
 * otherwise. A null value, an unlisted type or an unlisted pairing changes nothing.
 */
namespace AnimatedLayout {
    using System;
    using App.Strings;
    using App.Tree;
    using SettingsLookup;

    internal partial class EffectHostBase {

        #region Settings
        
        /// <summary>
        /// Keeps the JIT from inlining ApplySetting into its callers, so it always runs as its own
        /// call frame. The method returns nothing and reads nothing back from the model. It writes
        /// one property only when both the setting member and the value's runtime type match a
        /// listed pair. For instance, ApplySetting(Flag3, true) sets KeyFlag3, while
        /// ApplySetting(Flag3, 1.0) enters the double block, matches no member there and changes
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ApplySetting(
            ItemKind.ClipDirection setting, object value) {
            // A null value has no runtime type to dispatch on, so it is dropped before any GetType
            // call. It also means no property can be set to null through this method.
            if (value == null) {
                return;
            }

            // This compares exact types rather than using "is", so only a boxed
            // System.Windows.Media.Color matches here. A Color setting paired with any other value
            // type is skipped. The type blocks are separate ifs, but an object has one runtime
            // type, so at most one block runs per call.
            if (value.GetType() == typeof(System.Windows.Media.Color)) {
                // Color1 to Color3 map one-to-one onto ThemeColor1 to ThemeColor3; the unboxing
                // casts cannot fail because the type was just checked.
                if (setting == ItemKind.ClipDirection.Color1) {
                    Parent.Model.ThemeColor1 = (System.Windows.Media.Color)value;
                }
                if (setting == ItemKind.ClipDirection.Color2) {
                    Parent.Model.ThemeColor2 = (System.Windows.Media.Color)value;
                }
                if (setting == ItemKind.ClipDirection.Color3) {
                    Parent.Model.ThemeColor3 = (System.Windows.Media.Color)value;
                }
            }
                        
            // Only a boxed bool enters here; a nullable bool holding a value boxes to a plain bool
            // and also matches, while an empty one was already rejected as null.
            if (value.GetType() == typeof(bool)) {
                // Unboxed once and reused by all seven flag checks below.
                bool flag = (bool)value;
                // Flag1 to Flag7 each write the KeyFlag property with the same number; the checks
                // are independent ifs, so a setting outside this set simply matches none of them.
                if (setting == ItemKind.ClipDirection.Flag1) {
                    Parent.Model.KeyFlag1 = flag;
                }
                if (setting == ItemKind.ClipDirection.Flag2) {
                    Parent.Model.KeyFlag2 = flag;
                }
                if (setting == ItemKind.ClipDirection.Flag3) {
                    Parent.Model.KeyFlag3 = flag;
                }
                if (setting == ItemKind.ClipDirection.Flag4) {
                    Parent.Model.KeyFlag4 = flag;
                }
                if (setting == ItemKind.ClipDirection.Flag5) {
                    Parent.Model.KeyFlag5 = flag;
                }
                if (setting == ItemKind.ClipDirection.Flag6) {
                    Parent.Model.KeyFlag6 = flag;
                }
                if (setting == ItemKind.ClipDirection.Flag7) {
                    Parent.Model.KeyFlag7 = flag;
                }
            }
                        
            // A string goes either to free text (Text1, Text2) or to one of the eight Choice
            // settings; any other setting member paired with a string is ignored.
            if (value.GetType() == typeof(string)) {
                string text = (string)value;
                // Text1 and Text2 store Canonicalize(text) rather than the raw string, so these
                // two model properties hold whatever form Canonicalize returns for the input.
                if (setting == ItemKind.ClipDirection.Text1)
                    Parent.Model.kv13cgCbwY =
                    Canonicalize(text);
                if (setting == ItemKind.ClipDirection.Text2)
                    Parent.Model.ahv3x0xKhV =
                    Canonicalize(text);
                // Each Choice setting accepts only a fixed list of AttributeNames values. Text
                // matches an entry when it equals the name itself or the key field
                // PropertyPaths.LookupKeyField returns for it. The AttributeNames value is what
                // gets stored, so both spellings end up identical in the model. Text that matches
                // no entry leaves NfSxJhrPa at its previous value. The checks are independent ifs
                // with no else, so if text matched two entries, the later one would be left in the
                // property.
                if (setting == ItemKind.ClipDirection.Choice1) {
                    if (text == AttributeNames.ctRdJAPUjZ ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.ctRdJAPUjZ)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.ctRdJAPUjZ;
                    }
                    if (text == AttributeNames.QRDddjllVo ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.QRDddjllVo)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.QRDddjllVo;
                    }
                    if (text == AttributeNames.zg ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.zg)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.zg;
                    }
                    if (text == AttributeNames.PJT3KatxdZ ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.PJT3KatxdZ)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.PJT3KatxdZ;
                    }
                    if (text == AttributeNames.zp ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.zp)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.zp;
                    }
                    if (text == AttributeNames.p0WdWiSMjZ ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.p0WdWiSMjZ)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.p0WdWiSMjZ;
                    }
                    if (text == AttributeNames.cKSdlnSP7g ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.cKSdlnSP7g)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.cKSdlnSP7g;
                    }
                    if (text == AttributeNames.NpfdBtYsmq ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.NpfdBtYsmq)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.NpfdBtYsmq;
                    }
                    if (text == AttributeNames.dEOdpjYRmv ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.dEOdpjYRmv)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.dEOdpjYRmv;
                    }
                    // sbVdouqiFG and DGJdOIlBvE are also accepted by Choice2; each setting writes
                    // only its own property, so the same text sent with Choice1 or Choice2 lands
                    // in different fields.
                    if (text == AttributeNames.sbVdouqiFG ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.sbVdouqiFG)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.sbVdouqiFG;
                    }
                    if (text == AttributeNames.DGJdOIlBvE ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.DGJdOIlBvE)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.DGJdOIlBvE;
                    }
                    if (text == AttributeNames.OywdT0kHa1 ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.OywdT0kHa1)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.OywdT0kHa1;
                    }
                    if (text == AttributeNames.amnduK8FCS ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.amnduK8FCS)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.amnduK8FCS;
                    }
                    if (text == AttributeNames.SGfdaI0MjQ ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.SGfdaI0MjQ)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.SGfdaI0MjQ;
                    }
                    if (text == AttributeNames.e7jdy7TsNr ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.e7jdy7TsNr)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.e7jdy7TsNr;
                    }
                    if (text == AttributeNames.tecdcKGNDx ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.tecdcKGNDx)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.tecdcKGNDx;
                    }
                    if (text == AttributeNames.iHOiTEjSS ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.iHOiTEjSS)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.iHOiTEjSS;
                    }
                    // Last Choice1 entry; any text not matched by the eighteen entries ending here
                    // is ignored for this setting.
                    if (text == AttributeNames.SelectionPanel ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.SelectionPanel)) {
                            Parent.Model.NfSxJhrPa = AttributeNames.SelectionPanel;
                    }
                }
                // Choice2 accepts three names and writes uJqs2BcjC, using the same
                // name-or-key-field match as Choice1.
                if (setting == ItemKind.ClipDirection.Choice2) {
                    if (text == AttributeNames.sEFJhj9Xfu ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.sEFJhj9Xfu)) {
                            Parent.Model.uJqs2BcjC = AttributeNames.sEFJhj9Xfu;
                    }
                    if (text == AttributeNames.sbVdouqiFG ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.sbVdouqiFG)) {
                            Parent.Model.uJqs2BcjC = AttributeNames.sbVdouqiFG;
                    }
                    if (text == AttributeNames.DGJdOIlBvE ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.DGJdOIlBvE)) {
                            Parent.Model.uJqs2BcjC = AttributeNames.DGJdOIlBvE;
                    }
                }
                // Choice3 has just two accepted names, stored into NZ1ccun2f.
                if (setting == ItemKind.ClipDirection.Choice3) {
                    if (text == AttributeNames.HMyJRUWEeV ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.HMyJRUWEeV)) {
                            Parent.Model.NZ1ccun2f = AttributeNames.HMyJRUWEeV;
                    }
                    if (text == AttributeNames.kZaMib56Od ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.kZaMib56Od)) {
                            Parent.Model.NZ1ccun2f = AttributeNames.kZaMib56Od;
                    }
                }
                // Choice4, Choice5 and Choice6 all accept W0KdqsU2hq, AiUJNnRXwS and zp. Choice5
                // and Choice6 also share zz and F4id5fiMEf. Each setting still writes its own
                // property, here pa2bAM8QL.
                if (setting == ItemKind.ClipDirection.Choice4) {
                    if (text == AttributeNames.W0KdqsU2hq ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.W0KdqsU2hq)) {
                            Parent.Model.pa2bAM8QL = AttributeNames.W0KdqsU2hq;
                    }
                    if (text == AttributeNames.AiUJNnRXwS ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.AiUJNnRXwS)) {
                            Parent.Model.pa2bAM8QL = AttributeNames.AiUJNnRXwS;
                    }
                    if (text == AttributeNames.kMTJz81fiX ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.kMTJz81fiX)) {
                            Parent.Model.pa2bAM8QL = AttributeNames.kMTJz81fiX;
                    }
                    if (text == AttributeNames.jWidYDWR1b ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.jWidYDWR1b)) {
                            Parent.Model.pa2bAM8QL = AttributeNames.jWidYDWR1b;
                    }
                    // zp is accepted by Choice1, Choice4, Choice5 and Choice6 alike.
                    if (text == AttributeNames.zp ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.zp)) {
                            Parent.Model.pa2bAM8QL = AttributeNames.zp;
                    }
                }
                // Choice5 fills Q7SDt5Uct; compared with Choice6 below, aZ5dsGsNbD and CGPdkWgNGX
                // take the places of W5ZJD5NbPh and YeSJUH6gWE.
                if (setting == ItemKind.ClipDirection.Choice5) {
                    if (text == AttributeNames.W0KdqsU2hq ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.W0KdqsU2hq)) {
                            Parent.Model.Q7SDt5Uct = AttributeNames.W0KdqsU2hq;
                    }
                    if (text == AttributeNames.AiUJNnRXwS ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.AiUJNnRXwS)) {
                            Parent.Model.Q7SDt5Uct = AttributeNames.AiUJNnRXwS;
                    }
                    if (text == AttributeNames.zz ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.zz)) {
                            Parent.Model.Q7SDt5Uct = AttributeNames.zz;
                    }
                    if (text == AttributeNames.F4id5fiMEf ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.F4id5fiMEf)) {
                            Parent.Model.Q7SDt5Uct = AttributeNames.F4id5fiMEf;
                    }
                    if (text == AttributeNames.aZ5dsGsNbD ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.aZ5dsGsNbD)) {
                            Parent.Model.Q7SDt5Uct = AttributeNames.aZ5dsGsNbD;
                    }
                    if (text == AttributeNames.CGPdkWgNGX ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.CGPdkWgNGX)) {
                            Parent.Model.Q7SDt5Uct = AttributeNames.CGPdkWgNGX;
                    }
                    if (text == AttributeNames.zp ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.zp)) {
                            Parent.Model.Q7SDt5Uct = AttributeNames.zp;
                    }
                }
                // Choice6 fills GiQK26DTN under the same matching rule.
                if (setting == ItemKind.ClipDirection.Choice6) {
                    if (text == AttributeNames.W0KdqsU2hq ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.W0KdqsU2hq)) {
                            Parent.Model.GiQK26DTN = AttributeNames.W0KdqsU2hq;
                    }
                    if (text == AttributeNames.AiUJNnRXwS ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.AiUJNnRXwS)) {
                            Parent.Model.GiQK26DTN = AttributeNames.AiUJNnRXwS;
                    }
                    if (text == AttributeNames.zz ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.zz)) {
                            Parent.Model.GiQK26DTN = AttributeNames.zz;
                    }
                    if (text == AttributeNames.F4id5fiMEf ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.F4id5fiMEf)) {
                            Parent.Model.GiQK26DTN = AttributeNames.F4id5fiMEf;
                    }
                    if (text == AttributeNames.W5ZJD5NbPh ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.W5ZJD5NbPh)) {
                            Parent.Model.GiQK26DTN = AttributeNames.W5ZJD5NbPh;
                    }
                    if (text == AttributeNames.YeSJUH6gWE ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.YeSJUH6gWE)) {
                            Parent.Model.GiQK26DTN = AttributeNames.YeSJUH6gWE;
                    }
                    if (text == AttributeNames.zp ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.zp)) {
                            Parent.Model.GiQK26DTN = AttributeNames.zp;
                    }
                }
                // Choice7 accepts three names for rHh3wfxHJp.
                if (setting == ItemKind.ClipDirection.Choice7) {
                    if (text == AttributeNames.zx ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.zx)) {
                            Parent.Model.rHh3wfxHJp = AttributeNames.zx;
                    }
                    if (text == AttributeNames.snIdeaktNv ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.snIdeaktNv)) {
                            Parent.Model.rHh3wfxHJp = AttributeNames.snIdeaktNv;
                    }
                    if (text == AttributeNames.LFnd1C6Po5 ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.LFnd1C6Po5)) {
                            Parent.Model.rHh3wfxHJp = AttributeNames.LFnd1C6Po5;
                    }
                }
                // Choice8 accepts four names for lV5pRW9rP; unmatched text leaves that property
                // untouched here too.
                if (setting == ItemKind.ClipDirection.Choice8) {
                    if (text == AttributeNames.TOndfjpJaj ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.TOndfjpJaj)) {
                            Parent.Model.lV5pRW9rP = AttributeNames.TOndfjpJaj;
                    }
                    if (text == AttributeNames.aaf ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.aaf)) {
                            Parent.Model.lV5pRW9rP = AttributeNames.aaf;
                    }
                    if (text == AttributeNames.aaa ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.aaa)) {
                            Parent.Model.lV5pRW9rP = AttributeNames.aaa;
                    }
                    if (text == AttributeNames.yQ0dFPixRl ||
                        text == PropertyPaths.LookupKeyField(AttributeNames.yQ0dFPixRl)) {
                            Parent.Model.lV5pRW9rP = AttributeNames.yQ0dFPixRl;
                    }
                }
            }
            
            // Only a boxed double enters here. Numbers boxed as int, float or decimal fail this
            // exact type check and are ignored, even for the Count settings that store an int.
            // Callers must therefore pass a double for every numeric setting, whole numbers
            // included.
            if (value.GetType() == typeof(double)) {
                double number = (double)value;
                // Duration settings are given in seconds and land on Parent.RenderState rather
                // than the model; for example, 1.5 becomes a TimeSpan of one and a half seconds.
                // TimeSpan.FromSeconds throws for NaN and for values beyond the TimeSpan range,
                // and this method does not catch that exception.
                if (setting == ItemKind.ClipDirection.Duration1)
                    Parent.RenderState.TickInterval =
                    System.TimeSpan.FromSeconds(number);
                // Duration2 to Duration4 use the same seconds conversion and fill
                // EntranceDuration, DisplayDuration and ExitDuration in that order.
                if (setting == ItemKind.ClipDirection.Duration2)
                    Parent.RenderState.EntranceDuration =
                    System.TimeSpan.FromSeconds(number);
                if (setting == ItemKind.ClipDirection.Duration3)
                    Parent.RenderState.DisplayDuration = System.TimeSpan.FromSeconds(number);
                if (setting == ItemKind.ClipDirection.Duration4)
                    Parent.RenderState.ExitDuration = System.TimeSpan.FromSeconds(number);
                // Count settings truncate toward zero with an explicit int cast, so 2.9 stores 2
                // and -1.7 stores -1. In an unchecked context, NaN or a value outside the int
                // range yields an unspecified int rather than an exception.
                if (setting == ItemKind.ClipDirection.Count1)
                    Parent.Model.bhi = (int)number;
                if (setting == ItemKind.ClipDirection.Count2)
                    Parent.Model.bhh = (int)number;
                if (setting == ItemKind.ClipDirection.Count3)
                    Parent.Model.BDQkapENb = (int)number;
                if (setting == ItemKind.ClipDirection.Count4)
                    Parent.Model.FFFICOeQX = (int)number;
                if (setting == ItemKind.ClipDirection.Count5)
                    Parent.Model.fQLvkXFp3 = (int)number;
                // Value settings copy the double unchanged into the model, so fractional, negative
                // and non-finite numbers all pass through without any range check here.
                if (setting == ItemKind.ClipDirection.Value1)
                    Parent.Model.VHZt1XHjj = number;
                if (setting == ItemKind.ClipDirection.Value2)
                    Parent.Model.BVWzhiuss = number;
                if (setting == ItemKind.ClipDirection.Value3)
                    Parent.Model.DAMZIR7UN = number;
                if (setting == ItemKind.ClipDirection.Value4)
                    Parent.Model.CJ3O5ZIZ9 = number;
                if (setting == ItemKind.ClipDirection.Value5)
                    Parent.Model.VvrHGfBnY = number;
                if (setting == ItemKind.ClipDirection.Value6)
                    Parent.Model.i0R8HtknT = number;
                if (setting == ItemKind.ClipDirection.Value7)
                    Parent.Model.afZNPQZDx = number;
                if (setting == ItemKind.ClipDirection.Value8)
                    Parent.Model.tbdFiqJgj = number;
                if (setting == ItemKind.ClipDirection.Value9)
                    Parent.Model.UcWqAii7q = number;
                if (setting == ItemKind.ClipDirection.Value10)
                    Parent.Model.Property10 = number;
                if (setting == ItemKind.ClipDirection.Value11)
                    Parent.Model.lBaajdASY = number;
                if (setting == ItemKind.ClipDirection.Value12)
                    Parent.Model.Value12 = number;
                if (setting == ItemKind.ClipDirection.Value13)
                    Parent.Model.Value13 = number;
                if (setting == ItemKind.ClipDirection.Value14)
                    Parent.Model.Value14 = number;
                if (setting == ItemKind.ClipDirection.Value15)
                    Parent.Model.thw9ZhYP2 = number;
                if (setting == ItemKind.ClipDirection.Value16)
                    Parent.Model.Bo8GFlubB = number;
                if (setting == ItemKind.ClipDirection.Value17)
                    Parent.Model.wcoLYZJR5 = number;
                if (setting == ItemKind.ClipDirection.Value18)
                    Parent.Model.Zhs7rZBvI = number;
                if (setting == ItemKind.ClipDirection.Value19)
                    Parent.Model.Value19 = number;
                if (setting == ItemKind.ClipDirection.Value20)
                    Parent.Model.Value20 = number;
                if (setting == ItemKind.ClipDirection.Value21)
                    Parent.Model.Value21 = number;
                if (setting == ItemKind.ClipDirection.Value22)
                    Parent.Model.Value22 = number;
                if (setting == ItemKind.ClipDirection.Value23)
                    Parent.Model.Property23 = number;
                if (setting == ItemKind.ClipDirection.Value24)
                    Parent.Model.bhj = number;
                if (setting == ItemKind.ClipDirection.Value25)
                    Parent.Model.Value25 = number;
                if (setting == ItemKind.ClipDirection.Value26)
                    Parent.Model.IL63WIMATH = number;
                if (setting == ItemKind.ClipDirection.Value27)
                    Parent.Model.Value27 = number;
                if (setting == ItemKind.ClipDirection.Value28)
                    Parent.Model.Property28 = number;
                if (setting == ItemKind.ClipDirection.Value29)
                    Parent.Model.Property29 = number;
                if (setting == ItemKind.ClipDirection.Value30)
                    Parent.Model.Value30 = number;
                if (setting == ItemKind.ClipDirection.Value31)
                    Parent.Model.Value31 = number;
                // Count6 sits among the Value settings but, like the other Count settings,
                // truncates to int, and it writes o2A2PSwAW.
                if (setting == ItemKind.ClipDirection.Count6)
                    Parent.Model.o2A2PSwAW = (int)number;
                if (setting == ItemKind.ClipDirection.Value32)
                    Parent.Model.M0OiPeqaX = number;
                if (setting == ItemKind.ClipDirection.Value33)
                    Parent.Model.DeTeY3P9u = number;
                if (setting == ItemKind.ClipDirection.Value34)
                    Parent.Model.Property34 = number;
                if (setting == ItemKind.ClipDirection.Value35)
                    Parent.Model.ur63rCbqI9 = number;
                if (setting == ItemKind.ClipDirection.Value36)
                    Parent.Model.DdW37CcwIY = number;
                if (setting == ItemKind.ClipDirection.Value37)
                    Parent.Model.s4T354Lm5y = number;
                if (setting == ItemKind.ClipDirection.Value38)
                    Parent.Model.kfb3KjIxAu = number;
                if (setting == ItemKind.ClipDirection.Value39)
                    Parent.Model.lrk3B6JL5D = number;
                if (setting == ItemKind.ClipDirection.Value40)
                    Parent.Model.pYt3aEB0Tt = number;
                if (setting == ItemKind.ClipDirection.Value41)
                    Parent.Model.SBB3oeT0CF = number;
                if (setting == ItemKind.ClipDirection.Value42)
                    Parent.Model.bhm = number;
                // Value43 is the last listed pairing. A double sent with any setting member not
                // matched in this block, such as a Color, Flag, Text or Choice member, is ignored.
                if (setting == ItemKind.ClipDirection.Value43)
                    Parent.Model.Value43 = number;
            }
        }
        #endregion
    }
}
