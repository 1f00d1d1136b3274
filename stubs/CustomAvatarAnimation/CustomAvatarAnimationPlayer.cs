// Replaces the custom avatar animation runtime's clip player; it only keeps time.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace CustomAvatarAnimation
{
    /// <summary>Plays a custom clip like a preset one: advances and wraps the position only.</summary>
    public class CustomAvatarAnimationPlayer : AvatarAnimation
    {
        /// <summary>Creates a player for the clip; the keyframes are not used (no bone transforms are computed).</summary>
        public CustomAvatarAnimationPlayer(string name, TimeSpan length, IList<Keyframe> keyframes, IList<ExpressionKeyframe> expressionKeyframes)
            : base(length)
        {
        }
    }
}
