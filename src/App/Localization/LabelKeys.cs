using App.Strings;

namespace App.Localization
{
    /// <summary>
    /// The keys of the easing labels: the base label, the ten curves and the three modes. They
    /// are the keys BuildLabels looks up, so a label key made of a group and a suffix translates
    /// to the label BuildLabels gives at 1 + curve * 3 + mode.
    /// </summary>
    internal static class LabelKeys
    {
        public const string SingleKey = AttributeNames.BaseLabel;
        public const string Group1 = AttributeNames.FirstCurve;
        public const string Group2 = AttributeNames.SecondCurve;
        public const string Group3 = AttributeNames.ThirdCurve;
        public const string Group4 = AttributeNames.FourthCurve;
        public const string Group5 = AttributeNames.FifthCurve;
        public const string Group6 = AttributeNames.SixthCurve;
        public const string Group7 = AttributeNames.SeventhCurve;
        public const string Group8 = AttributeNames.EighthCurve;
        public const string Group9 = AttributeNames.NinthCurve;
        public const string Group10 = AttributeNames.TenthCurve;
        public const string Suffix1 = AttributeNames.ModeIn;
        public const string Suffix2 = AttributeNames.ModeOut;
        public const string Suffix3 = AttributeNames.ModeInOut;
    }
}
