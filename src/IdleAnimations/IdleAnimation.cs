/*
 * Declares an animation type that adds nothing to AnimationBase.
 */
using System.Windows.Media.Animation;
using ElementModels;

namespace IdleAnimations
{
    class IdleAnimation : AnimationBase
    {
        public IdleAnimation()
        {
        }
    }
}
