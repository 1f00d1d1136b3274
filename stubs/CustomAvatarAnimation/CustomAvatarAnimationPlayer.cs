// Replaces the custom avatar animation runtime's clip player; it only keeps time.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace CustomAvatarAnimation
{
    /// <summary>Plays a custom clip like a preset one: advances and wraps the position only.</summary>
    public class CustomAvatarAnimationPlayer : IAvatarAnimation
    {
        /// <summary>Creates a player for the clip; the keyframes are not used (no bone transforms are computed).</summary>
        public CustomAvatarAnimationPlayer(string name, TimeSpan length, IList<Keyframe> keyframes, IList<ExpressionKeyframe> expressionKeyframes)
        {
            Length = length;
        }

        /// <summary>The clip length.</summary>
        public TimeSpan Length { get; }

        /// <summary>The playback position.</summary>
        public TimeSpan CurrentPosition { get; set; }

        /// <summary>Advances the position, wrapping when looping and stopping at the end otherwise.</summary>
        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            TimeSpan position = CurrentPosition + elapsedAnimationTime;
            if (Length <= TimeSpan.Zero)
            {
                position = TimeSpan.Zero;
            }
            else if (loop)
            {
                long ticks = position.Ticks % Length.Ticks;
                position = TimeSpan.FromTicks(ticks < 0 ? ticks + Length.Ticks : ticks);
            }
            else if (position > Length)
            {
                position = Length;
            }
            else if (position < TimeSpan.Zero)
            {
                position = TimeSpan.Zero;
            }
            CurrentPosition = position;
        }
    }
}
