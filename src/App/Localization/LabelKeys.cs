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
        public const string Group1 = AttributeNames.Back;
        public const string Group2 = AttributeNames.Circle;
        public const string Group3 = AttributeNames.Cubic;
        public const string Group4 = AttributeNames.Bounce;
        public const string Group5 = AttributeNames.Elastic;
        public const string Group6 = AttributeNames.Exponential;
        public const string Group7 = AttributeNames.Quadratic;
        public const string Group8 = AttributeNames.Quartic;
        public const string Group9 = AttributeNames.Quintic;
        public const string Group10 = AttributeNames.Sine;
        public const string Suffix1 = AttributeNames.EaseIn;
        public const string Suffix2 = AttributeNames.EaseOut;
        public const string Suffix3 = AttributeNames.EaseInOut;
    }
}
