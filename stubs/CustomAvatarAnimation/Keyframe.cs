// Replaces the custom avatar animation runtime's bone keyframe.
using System;
using Microsoft.Xna.Framework;

namespace CustomAvatarAnimation
{
    /// <summary>A bone transform at a point in a clip.</summary>
    public class Keyframe
    {
        /// <summary>Creates a keyframe.</summary>
        public Keyframe(int bone, TimeSpan time, Matrix transform)
        {
            Bone = bone;
            Time = time;
            Transform = transform;
        }

        /// <summary>The avatar bone index.</summary>
        public int Bone { get; }

        /// <summary>When the keyframe applies.</summary>
        public TimeSpan Time { get; }

        /// <summary>The bone transform.</summary>
        public Matrix Transform { get; }
    }
}
