// Replaces the custom avatar animation runtime's clip data loaded from content.
using System;
using System.Collections.Generic;

namespace CustomAvatarAnimation
{
    /// <summary>A loaded avatar clip: name, length and keyframes.</summary>
    public class CustomAvatarAnimationData
    {
        /// <summary>Creates the clip data.</summary>
        public CustomAvatarAnimationData(string name, TimeSpan length, List<Keyframe> keyframes, List<ExpressionKeyframe> expressionKeyframes)
        {
            Name = name;
            Length = length;
            Keyframes = keyframes;
            ExpressionKeyframes = expressionKeyframes;
        }

        /// <summary>The clip name.</summary>
        public string Name { get; }

        /// <summary>The clip length.</summary>
        public TimeSpan Length { get; }

        /// <summary>Bone keyframes.</summary>
        public List<Keyframe> Keyframes { get; }

        /// <summary>Expression keyframes.</summary>
        public List<ExpressionKeyframe> ExpressionKeyframes { get; }
    }
}
