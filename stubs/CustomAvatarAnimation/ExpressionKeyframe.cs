// Replaces the custom avatar animation runtime's facial expression keyframe (time only).
using System;

namespace CustomAvatarAnimation
{
    /// <summary>A facial expression change at a point in a clip (the expression itself is not kept).</summary>
    public class ExpressionKeyframe
    {
        /// <summary>Creates a keyframe.</summary>
        public ExpressionKeyframe(TimeSpan time)
        {
            Time = time;
        }

        /// <summary>When the keyframe applies.</summary>
        public TimeSpan Time { get; }
    }
}
