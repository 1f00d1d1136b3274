// Replaces the custom avatar animation runtime's content reader for clip .xnb files.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;

namespace CustomAvatarAnimation
{
    /// <summary>
    /// Reads a clip: name (string), length (Int64 ticks), Int32 keyframe count then per keyframe
    /// bone (Int32), time (Int64 ticks), transform (16 floats), Int32 expression keyframe count
    /// then per keyframe time (Int64 ticks).
    /// </summary>
    public class CustomAvatarAnimationDataReader : ContentTypeReader<CustomAvatarAnimationData>
    {
        /// <summary>Reads the clip.</summary>
        protected override CustomAvatarAnimationData Read(ContentReader input, CustomAvatarAnimationData existingInstance)
        {
            string name = input.ReadString();
            TimeSpan length = TimeSpan.FromTicks(input.ReadInt64());
            int count = input.ReadInt32();
            var keyframes = new List<Keyframe>(count);
            for (int i = 0; i < count; i++)
            {
                int bone = input.ReadInt32();
                TimeSpan time = TimeSpan.FromTicks(input.ReadInt64());
                keyframes.Add(new Keyframe(bone, time, input.ReadMatrix()));
            }
            count = input.ReadInt32();
            var expressionKeyframes = new List<ExpressionKeyframe>(count);
            for (int i = 0; i < count; i++)
            {
                expressionKeyframes.Add(new ExpressionKeyframe(TimeSpan.FromTicks(input.ReadInt64())));
            }
            return new CustomAvatarAnimationData(name, length, keyframes, expressionKeyframes);
        }
    }
}
