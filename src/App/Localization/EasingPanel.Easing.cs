/*
 * Translates easing names between two key spellings and builds WPF easing functions from them.
 * NormalizeEasingName compares its input with pairs of PropertyPaths.LookupKeyField results (an
 * easing family followed by a mode) and returns the matching pair of AttributeNames constants
 * instead. CreateEasingFunction works on the LookupKeyField spelling: it picks an
 * EasingFunctionBase subclass from the name's prefix and an EasingMode from its suffix. The two
 * static methods share no state and can be called in any order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using App.Strings;
using SettingsLookup;

namespace App.Localization {
  internal partial class EasingPanel : Canvas {
  /// <summary>
  /// Maps a LookupKeyField-spelled name to its AttributeNames spelling by testing exact equality,
  /// first against None and then against the ten families, each with EaseIn, EaseOut and EaseInOut
  /// in that order; the first equal key wins. NoInlining keeps the JIT from folding this method
  /// into its callers. Example: a name equal to LookupKeyField(Back)+LookupKeyField(EaseOut)
  /// returns AttributeNames.Back+AttributeNames.EaseOut.
  /// </summary>
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public static string NormalizeEasingName(string name) {
    // None is matched on its own, with no mode suffix, so it maps to AttributeNames.None alone.
    if (name == PropertyPaths.LookupKeyField(AttributeNames.None)) return AttributeNames.None;
    // Each key is rebuilt from two lookups on every call. The test is ordinal string equality, so
    // a name that differs in case or spacing falls through to the end.
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Back)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Back+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Back)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Back+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Back)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Back+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Circle)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Circle+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Circle)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Circle+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Circle)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Circle+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Cubic)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Cubic+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Cubic)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Cubic+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Cubic)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Cubic+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Bounce)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Bounce+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Bounce)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Bounce+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Bounce)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Bounce+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Elastic)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Elastic+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Elastic)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Elastic+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Elastic)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Elastic+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Exponential)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Exponential+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Exponential)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Exponential+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Exponential)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Exponential+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quadratic)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Quadratic+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quadratic)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Quadratic+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quadratic)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Quadratic+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quartic)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Quartic+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quartic)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Quartic+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quartic)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Quartic+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quintic)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Quintic+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quintic)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Quintic+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Quintic)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Quintic+AttributeNames.EaseInOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Sine)+PropertyPaths.LookupKeyField(AttributeNames.EaseIn)) return AttributeNames.Sine+AttributeNames.EaseIn;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Sine)+PropertyPaths.LookupKeyField(AttributeNames.EaseOut)) return AttributeNames.Sine+AttributeNames.EaseOut;
    if (name == PropertyPaths.LookupKeyField(AttributeNames.Sine)+PropertyPaths.LookupKeyField(AttributeNames.EaseInOut)) return AttributeNames.Sine+AttributeNames.EaseInOut;
    // A name that equals no key comes back unchanged, and so does null, because == with null gives
    // false.
    return name;
    
  }

  /// <summary>
  /// Builds a new easing instance for a LookupKeyField-spelled name, or returns null when no family
  /// prefix matches. A null name throws NullReferenceException at the first StartsWith call. Each
  /// call creates a fresh object that is not shared with anything else.
  /// </summary>
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public static EasingFunctionBase CreateEasingFunction(string name) {
    // Stays null unless one of the prefix tests below succeeds.
    EasingFunctionBase easing=null;

    // The ten tests are not exclusive, and each match overwrites easing, so if one family key were
    // a prefix of another, the later test in this list would decide the type. StartsWith(string)
    // compares using the current culture.
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Back))) easing=new BackEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Bounce))) easing=new BounceEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Sine))) easing=new SineEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Quadratic))) easing=new QuadraticEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Cubic))) easing=new CubicEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Exponential))) easing=new ExponentialEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Quartic))) easing=new QuarticEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Quintic))) easing=new QuinticEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Circle))) easing=new CircleEase();
    if (name.StartsWith(PropertyPaths.LookupKeyField(AttributeNames.Elastic))) easing=new ElasticEase();

    // The mode is applied only to a created instance, so a name with a known suffix but no known
    // prefix still yields null.
    if (easing!=null) {
      // As with the prefixes, a later suffix test overwrites an earlier one. A name ending in none
      // of the three keys keeps the WPF default mode, EaseOut. Example: prefix
      // LookupKeyField(Cubic) with suffix LookupKeyField(EaseIn) gives a CubicEase whose
      // EasingMode is EaseIn.
      if (name.EndsWith(PropertyPaths.LookupKeyField(AttributeNames.EaseIn))) easing.EasingMode=EasingMode.EaseIn;
      if (name.EndsWith(PropertyPaths.LookupKeyField(AttributeNames.EaseOut))) easing.EasingMode=EasingMode.EaseOut;
      if (name.EndsWith(PropertyPaths.LookupKeyField(AttributeNames.EaseInOut))) easing.EasingMode=EasingMode.EaseInOut;
    }
    // Family-specific properties such as BackEase.Amplitude or ElasticEase.Oscillations keep their
    // WPF defaults.
    return easing;
  }

}
}
