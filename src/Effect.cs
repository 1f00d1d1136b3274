/*
 * Holds one animated, fading sprite taken from a sprite sheet. While active it moves by its
 * velocity, cycles through a run of frames chosen by the selected flag, and fades its alpha toward
 * targetPower. Update advances the fade, the frame and the position, and a forward fade that
 * reaches its target clears active. Draw then renders the current frame centred on worldLocation
 * in one of three modes: stretched over the screen, cropped as a fill bar, or scaled by
 * GlobalSize. Nothing updates, draws or collides until active is set, and the collision checks use
 * the same centred geometry as Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using SpriteSheetRuntime;

namespace Avatar_Gold_Grab_Christmas
{
    class Effect
    {
        public SpriteSheet spriteSheet;
        float time;
        private Vector2 worldLocation = Vector2.Zero;
        Vector2 velocity = Vector2.Zero;
        /// <summary>
        /// Index of the frame currently drawn. It stays 0 after construction until Update with
        /// Animate, or the Frame setter, assigns it.
        /// </summary>
        int spriteIndex;
        int spriteIndexUnselected;
        /// <summary>
        /// First frame index of the run shown while selected; startIndexUnselected is the run shown
        /// otherwise. Each run is animationFrameCount frames long.
        /// </summary>
        int startIndexSelected;
        int startIndexUnselected;
        /// <summary>
        /// Scale used by the plain and filler draw modes; the stretcher mode ignores it.
        /// </summary>
        float GlobalSize = 0;
        /// <summary>
        /// Multiplies targetColor in Draw, so 0 is invisible and 1 is fully opaque. Update moves it
        /// toward targetPower.
        /// </summary>
        public float alphaLevel = 0;        
        public float targetPower = 0;
        int animationFrameCount = 1;
        int animationFramesPerSecond;
        float frameTime = 0.1f;
        float timeForCurrentFrame = 0;
        Color tintColor = Color.White;
        public Color targetColor = Color.White;
        float rotation = 0;

        /// <summary>
        /// Draw checks stretcher before filler, so an effect with both set is drawn stretched.
        /// </summary>
        public bool filler;
        public bool stretcher;

        public bool active = false;
        public bool Animate = true;
        public bool AnimatedWhenStopped = true;
        public bool Collidable = true;
        public bool selected = false;
        public bool reverseFading = false;

        public int CollisionRadius = 0;
        public int BoundingXPadding = 0;
        public int BoundingYPadding = 0;
        /// <summary>
        /// Fill percentage, read only in filler mode. At 0 the drawn strip has zero width, and at
        /// 100 it is the full frame width.
        /// </summary>
        public int filledValue = 0;

        /// <summary>
        /// Shared by every Effect, so changing it alters the fade speed of all of them at once.
        /// </summary>
        public static float alphaChangeRate = 0.02f;

        public Effect(SpriteSheet spriteSheet, int spriteIndexSelected, int spriteIndexUnselected, int animationFramesPerSecond,
            int animationFrameCount, Vector2 worldLocation, Vector2 velocity, float globalSize)
        {

            startIndexSelected = spriteIndexSelected;
            startIndexUnselected = spriteIndexUnselected;
            this.spriteSheet = spriteSheet;
            this.worldLocation = worldLocation;
            this.velocity = velocity;
            this.animationFrameCount = animationFrameCount;
            this.animationFramesPerSecond = animationFramesPerSecond;
            this.GlobalSize = globalSize;   
        }

        public int AnimationFrameCount
        {
            get { return animationFrameCount; }
            set { animationFrameCount = value; }
        }

        public int frameWidht
        {
            get
            {
                return spriteSheet.SourceRectangle(spriteIndex).Width;
            }
        }

        public int frameHeight
        {
            get
            {
                return spriteSheet.SourceRectangle(spriteIndex).Height;
            }
        }

        public Color TintColor
        {
            get { return tintColor; }
            set { tintColor = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set
            {
                // The C# remainder keeps the sign, so the result lies between -2π and 2π. Setting
                // 7 stores about 0.717, and setting -7 stores about -0.717.
                rotation = value % MathHelper.TwoPi;
            }
        }

        public int Frame
        {
            get { return spriteIndex; }
            set
            {
                // The number is looked up as a frame name, so Frame = 3 finds the frame named "3".
                // The getter returns the resolved sheet index, which need not equal the value set.
                spriteIndex = spriteSheet.GetIndex(value.ToString());
            }
        }

        public float FrameTime
        {
            get { return frameTime; }
            // Negative values are clamped to 0.
            set { frameTime = MathHelper.Max(0, value); }
        }

        public Rectangle Source
        {
            get
            {
                return spriteSheet.SourceRectangle(spriteIndex);
            }
        }

        public Vector2 WorldLocation
        {
            get { return worldLocation; }
            set { worldLocation = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public Rectangle WorldRectangle
        {
            get
            {
                return new Rectangle(
                    (int)worldLocation.X,
                    (int)worldLocation.Y,
                    spriteSheet.SourceRectangle(spriteIndex).Width,
                    spriteSheet.SourceRectangle(spriteIndex).Height);
            }
        }

        /// <summary>
        /// Draw passes this together with RelativeCenter as origin, so the sprite is drawn centred
        /// on worldLocation. WorldRectangle instead starts its rectangle at worldLocation.
        /// </summary>
        public Vector2 ScreenCenter
        {
            get { return worldLocation; }
        }

        public Vector2 RelativeCenter
        {
            get
            {
                // Integer division, so a 33-pixel-wide frame gives an origin of 16.
                return new Vector2(
                    spriteSheet.SourceRectangle(spriteIndex).Width / 2,
                    spriteSheet.SourceRectangle(spriteIndex).Height / 2);
            }
        }

        public Vector2 WorldCenter
        {
            get
            {
                return worldLocation;
            }
        }

        /// <summary>
        /// The frame around the drawn centre, with padding removed from both sides. A
        /// 64-pixel-wide frame with BoundingXPadding 8 gives a box starting 8 pixels in and 48
        /// pixels wide.
        /// </summary>
        public Rectangle BoundingBoxRect
        {
            get
            {
                return new Rectangle(
                    (int)(worldLocation.X - RelativeCenter.X) + BoundingXPadding,
                    (int)(worldLocation.Y - RelativeCenter.Y) + BoundingYPadding,
                    spriteSheet.SourceRectangle(spriteIndex).Width - BoundingXPadding * 2,
                    spriteSheet.SourceRectangle(spriteIndex).Height - BoundingYPadding * 2);
            }
        }

        public bool IsBoxColliding(Rectangle OtherBox)
        {
            // An effect that is inactive or not Collidable never reports a hit, whatever its
            // rectangle.
            if (Collidable && active)
            {
                return BoundingBoxRect.Intersects(OtherBox);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses WorldCenter, the drawn centre. The comparison is strict, so circles that exactly
        /// touch do not collide.
        /// </summary>
        public bool IsCircleColliding(Vector2 otherCenter, float otherRadius)
        {
            if (Collidable && active)
            {
                if (Vector2.Distance(WorldCenter, otherCenter)
                    < (CollisionRadius + otherRadius))
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        public void RotateTo(Vector2 direction)
        {
            // Atan2 takes Y first. With screen Y pointing down, direction (0, 1) gives π/2, and a
            // zero vector gives 0.
            Rotation = (float)Math.Atan2(direction.Y, direction.X);
        }

        /// <summary>
        /// Alpha moves by alphaChangeRate per update call, not per second. A forward fade that
        /// starts at or below targetPower deactivates at once.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (active)
            {
                if (!reverseFading)
                {
                    if (alphaLevel > targetPower)
                    {
                        // Clamped at 0, so alpha cannot go negative when targetPower is 0.
                        alphaLevel = MathHelper.Max(0, alphaLevel - alphaChangeRate);
                    }
                }
                else
                {
                    // A reverse fade rises until it reaches or passes targetPower and may
                    // overshoot by one step: 0.99 heading for 1.0 ends at 1.01. Unlike a forward
                    // fade, it leaves the effect active.
                    if (alphaLevel < targetPower)
                    {
                        alphaLevel = MathHelper.Max(0, alphaLevel + alphaChangeRate);
                    }
                }


                // A forward fade ends once alpha reaches or passes the target; float steps seldom
                // land on a target such as 0.5 exactly.
                if (alphaLevel <= targetPower && reverseFading == false)
                    active = false;

                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                timeForCurrentFrame += elapsed;
                // Frames come from total game time, not from when the effect was activated.
                // Effects with the same runs therefore animate in step, and the first frame shown
                // depends on the clock.
                time = (float)gameTime.TotalGameTime.TotalSeconds;
                animationFramesPerSecond = 24;

                if (Animate)
                {
                    if (selected)
                        spriteIndex = startIndexSelected;
                    else
                        spriteIndex = startIndexUnselected;
                    // Offset within the run: at 2.5 seconds, 2.5 × 24 = 60, and with 8 frames 60 %
                    // 8 = 4, so the fifth frame of the run is drawn.
                    spriteIndex += (int)(time * animationFramesPerSecond) % animationFrameCount;
                }
                // Velocity is in pixels per second, scaled by this frame's elapsed seconds.
                worldLocation += (velocity * elapsed);
            }

        }

        /// <summary>
        /// In filler mode the source is cropped to filledValue percent of the frame width, and the
        /// destination to the same share scaled by GlobalSize. A 200-pixel frame at 40 and size 1
        /// gives an 80-pixel strip. The origin stays the full frame's centre, so the strip's left
        /// edge stays put while it grows rightward.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (active)
            {
                if (stretcher)
                {
                    // The destination is twice the screen size and the origin is the frame centre,
                    // so the image is centred on worldLocation. On a 1280×720 screen it is
                    // 2560×1440 and covers the whole screen from any on-screen location.
                    spriteBatch.Draw(this.spriteSheet.Texture,
                                new Rectangle((int)ScreenCenter.X, (int)ScreenCenter.Y,
                                (int)GlobalProperties.ScreenSize.X * 2, (int)GlobalProperties.ScreenSize.Y * 2),
                                new Rectangle(spriteSheet.SourceRectangle(spriteIndex).X,
                                spriteSheet.SourceRectangle(spriteIndex).Y,
                                spriteSheet.SourceRectangle(spriteIndex).Width,
                                spriteSheet.SourceRectangle(spriteIndex).Height),
                            targetColor * alphaLevel,
                            rotation,
                            RelativeCenter,
                            SpriteEffects.None,
                            0.0f);

                }
                else if (filler)
                {
                    // filledValue is a percentage of the frame width.
                    spriteBatch.Draw(this.spriteSheet.Texture,
                                new Rectangle((int)ScreenCenter.X, (int)ScreenCenter.Y,
                                (int)((spriteSheet.SourceRectangle(spriteIndex).Width / 100f) * (filledValue * GlobalSize)),
                                (int)(spriteSheet.SourceRectangle(spriteIndex).Height * GlobalSize)),
                                new Rectangle(spriteSheet.SourceRectangle(spriteIndex).X,
                                spriteSheet.SourceRectangle(spriteIndex).Y,
                                spriteSheet.SourceRectangle(spriteIndex).Width * filledValue / 100,
                                spriteSheet.SourceRectangle(spriteIndex).Height),
                            targetColor * alphaLevel,
                            rotation,
                            RelativeCenter,
                            SpriteEffects.None,
                            0.0f);

                }
                else
                    spriteBatch.Draw(this.spriteSheet.Texture,
                                ScreenCenter,
                                 spriteSheet.SourceRectangle(spriteIndex),
                                targetColor * alphaLevel,
                                rotation,
                                RelativeCenter,
                                GlobalSize,
                                SpriteEffects.None,
                                0.0f);
            }
        }
    }
}
