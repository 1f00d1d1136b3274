// Stand-in for the console's avatar services (Microsoft.Xna.Framework.GamerServices): avatar
// descriptions, preset animation clips and the avatar renderer. No avatar is drawn; clips only
// keep time so the game can tell when one has finished.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Built-in animation clips. The game uses 25 to 28.
    /// </summary>
    public enum AvatarAnimationPreset
    {
        MaleAngry = 25,
        MaleConfused = 26,
        MaleLaugh = 27,
        MaleCry = 28,
    }

    /// <summary>
    /// An animation clip an avatar can play.
    /// </summary>
    public interface IAvatarAnimation
    {
        void Update(TimeSpan elapsedAnimationTime, bool loop);

        TimeSpan CurrentPosition { get; set; }

        TimeSpan Length { get; }
    }

    /// <summary>
    /// A preset clip, two seconds long.
    /// </summary>
    public class AvatarAnimation : IAvatarAnimation
    {
        static readonly TimeSpan ClipLength = TimeSpan.FromSeconds(2);

        readonly TimeSpan length;

        public AvatarAnimation(AvatarAnimationPreset animationPreset)
            : this(ClipLength)
        {
        }

        /// <summary>
        /// A clip of the given length; custom clips play through this.
        /// </summary>
        protected AvatarAnimation(TimeSpan length)
        {
            this.length = length;
        }

        public TimeSpan CurrentPosition { get; set; }

        public TimeSpan Length
        {
            get { return length; }
        }

        /// <summary>
        /// Moves the clip on: wraps round when looping, otherwise stops at the end.
        /// </summary>
        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            TimeSpan position = CurrentPosition + elapsedAnimationTime;
            if (loop)
                position = TimeSpan.FromTicks(position.Ticks % Length.Ticks);
            else if (position > Length)
                position = Length;
            CurrentPosition = position;
        }
    }

    /// <summary>
    /// What an avatar looks like.
    /// </summary>
    public class AvatarDescription
    {
        AvatarDescription()
        {
        }

        public bool IsValid
        {
            get { return true; }
        }

        public static AvatarDescription CreateRandom()
        {
            return new AvatarDescription();
        }

        /// <summary>
        /// Fetches a gamer's avatar. Finishes at once and calls the callback straight away.
        /// </summary>
        public static IAsyncResult BeginGetFromGamer(Gamer gamer, AsyncCallback callback, object state)
        {
            IAsyncResult result = new CompletedAsyncResult(new AvatarDescription(), state);
            if (callback != null)
                callback(result);
            return result;
        }

        public static AvatarDescription EndGetFromGamer(IAsyncResult result)
        {
            return (AvatarDescription)((CompletedAsyncResult)result).Result;
        }
    }

    /// <summary>
    /// Draws an avatar; the stand-in draws nothing.
    /// </summary>
    public class AvatarRenderer : IDisposable
    {
        public AvatarRenderer(AvatarDescription avatarDescription)
        {
        }

        public Matrix World { get; set; }

        public Matrix View { get; set; }

        public Matrix Projection { get; set; }

        public void Draw(IAvatarAnimation animation)
        {
        }

        public void Dispose()
        {
        }
    }
}
