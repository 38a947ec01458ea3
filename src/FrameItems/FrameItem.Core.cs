using System.Windows;
using System.Windows.Media.Animation;
using App.Tree;

namespace FrameItems
{
    internal partial class FrameItem
    {
        public Timeline Animation { get { return OpacityAnimation; } set { OpacityAnimation = value; } }
        public UIElement Frame { get { return Target; } set { Target = value; } }

        /// <summary>
        /// The frame's flag for a setting: whether it takes input.
        /// </summary>
        public bool GetFlag(ItemKind.ClipDirection setting)
        {
            return IsEnabled;
        }

        /// <summary>
        /// Writes the flag GetFlag reads.
        /// </summary>
        public void SetFlag(ItemKind.ClipDirection setting, bool flag)
        {
            IsEnabled = flag;
        }

        /// <summary>
        /// A copy with its own lists and no card.
        /// </summary>
        public FrameItem Clone()
        {
            return (FrameItem)CopyCard();
        }
    }
}
