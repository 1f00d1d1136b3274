/*
 * Sprite-sheet sprite used for UI elements. Update picks an animation frame from total game time,
 * starting at the selected or unselected start index, and moves worldLocation by velocity. Draw
 * either stamps the frame, centred, at up to four non-zero locations, or draws a horizontal fill
 * bar cut to a percentage. Collision tests use a centred bounding box or a circle, and both return
 * false when the sprite is inactive or not collidable.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;

namespace Avatar_Gold_Grab_Christmas
{
    class uISprite
    {
        //Vi skapar ett sprite objekt

        public SpriteSheet spriteSheet;

        /// <summary>
        /// Total game time in seconds, refreshed on each active Update and used to pick the
        /// animation frame.
        /// </summary>
        private float time;

        private int spriteIndex;

        public bool filler;
        public int filledValue;

        public Vector2 worldLocation = Vector2.Zero;
        public Vector2 worldLocation2 = Vector2.Zero;
        public Vector2 worldLocation3 = Vector2.Zero;
        public Vector2 worldLocation4 = Vector2.Zero;
        private Vector2 velocity = Vector2.Zero;

        /// <summary>
        /// The two start indices mark the first frame of each animation range; spriteIndex is
        /// offset from one of them every update.
        /// </summary>
        private int spriteIndexUnselected, startIndexSelected, startIndexUnselected;

        private int animationFrameCount = 1;
        private int animationFramesPerSecond;
        private float frameTime = 0.1f;
        private float timeForCurrentFrame = 0.0f;
        private Color tintColor = Color.White;
        private float rotation = 0.0f;
        public float scale = 1.0f;
        public bool active = false;


        public bool Animate = true;
        public bool AnimatedWhenStopped = true;

        public bool Collidable = true;

        public bool selected = false;

        public bool phantom = false;

        public int CollisionRadius = 0, BoundingXPadding = 0, BoundingYPadding = 0;



        public uISprite(SpriteSheet spriteSheet, int spriteIndexSelected, int spriteIndexUnselected, int animationFramesPerSecond, int animationFrameCount, Vector2 worldLocation, Vector2 velocity)
        {
            startIndexSelected = spriteIndexSelected;
            startIndexUnselected = spriteIndexUnselected;
            this.spriteSheet = spriteSheet;
            this.worldLocation = worldLocation;
            this.velocity = velocity;
            this.animationFrameCount = animationFrameCount;
            this.animationFramesPerSecond = animationFramesPerSecond;
            
        }

        public int AnimationFrameCount
        {
            get { return animationFrameCount; }
            set { animationFrameCount = value; }
        }

        /// <summary>
        /// Width of the frame currently chosen by spriteIndex, so it can change as the animation
        /// advances.
        /// </summary>
        public int frameWidht
        {
            get { return spriteSheet.SourceRectangle(spriteIndex).Width; }
        }

        public int frameHeight
        {
            get { return spriteSheet.SourceRectangle(spriteIndex).Height; }
        }
        //egenskapen för  färg
        public Color TintColor
        {
            get { return tintColor; }
            set { tintColor = value; }
        }
        //Egenskapen för rotation
        public float Rotation
        {
            get { return rotation; }
            // Wraps the angle into one turn. C# % keeps the sign, so 7 gives about 0.717 and -7
            // gives about -0.717.
            set { rotation = value % MathHelper.TwoPi; }
        }
        //frame spritesionindex
        public int Frame
        {
            get { return spriteIndex; }
            // Looks up the sheet index by the decimal string of the value; for example, 3 searches
            // for the name "3". The getter returns the raw sheet index, so it need not read back
            // as the value that was set.
            set { spriteIndex = spriteSheet.GetIndex(value.ToString()); }
        }

        //ser till att frametime inte är negativ
        public float FrameTime
        {
            get { return frameTime; }
            // Negative values are clamped to 0.
            set { frameTime = MathHelper.Max(0, value); }
        }

        public Rectangle Source
        {
            get { return spriteSheet.SourceRectangle(spriteIndex); }
        }

        public Vector2 WorldLocation
        {
            get { return worldLocation; }
            set { worldLocation = value; }
        }
        //set och get av Velocity value
        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }
        public Rectangle WorldRectangle
        {
            // Unlike BoundingBoxRect, this rectangle puts worldLocation at the top-left corner and
            // uses the full frame size without padding.
            get { return new Rectangle((int)worldLocation.X, (int)worldLocation.Y, spriteSheet.SourceRectangle(spriteIndex).Width, spriteSheet.SourceRectangle(spriteIndex).Height); }
        }
        //visningscentrum

        public Vector2 ScreenCenter
        {
            get { return worldLocation; }
        }

        public Vector2 RelativeCenter
        {
            // Integer division: a 65×40 frame gives (32, 20). Draw uses this as the origin, so
            // worldLocation ends up at the frame's centre.
            get { return new Vector2(spriteSheet.SourceRectangle(spriteIndex).Width / 2, spriteSheet.SourceRectangle(spriteIndex).Height / 2); }
        }

        public Vector2 WorldCenter
        {
            // worldLocation is drawn as the frame's centre, so it is the centre for collisions too.
            get { return worldLocation; }
        }

        public Rectangle BoundingBoxRect
        {
            // Starts half a frame up and left of worldLocation, the drawn centre. Padding shrinks
            // the box on both sides, so padding over half the frame size gives a negative width or
            // height.
            get { return new Rectangle((int)(worldLocation.X - RelativeCenter.X) + BoundingXPadding, (int)(worldLocation.Y - RelativeCenter.Y) + BoundingYPadding, spriteSheet.SourceRectangle(spriteIndex).Width - BoundingXPadding * 2, spriteSheet.SourceRectangle(spriteIndex).Height - BoundingYPadding * 2); }
        }

        //brukas för att kolla avståndet mellan objekten 
        public bool IsBoxColliding(Rectangle OtherBox){
            // Returns false while the sprite is inactive or not collidable, whatever the other box
            // is.
            if (Collidable && active)
                return BoundingBoxRect.Intersects(OtherBox);
            else
                return false;
        }

        public bool IsCircleColliding(Vector2 otherCenter, float otherRadius){
            if (Collidable && active)
            {
                // The test is strict, so circles that only touch do not count. With the default
                // CollisionRadius of 0, only the other radius counts.
                if (Vector2.Distance(WorldCenter, otherCenter) < CollisionRadius + otherRadius)
	                return(true);
                else
                    return(false);
            }
            else
                return (false);
        }
        //med denna döri kan vi sätta rotation av spriten 
        //Med vektorer
        public void RotateTo(Vector2 direction)
        {
            // Atan2 gives an angle in radians between -π and π, measured from the positive X axis.
            Rotation = (float)Math.Atan2(direction.Y, direction.X);
        }

        /// <summary>
        /// Does nothing while inactive, so frames, time and position all freeze.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (active)
            {
                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                timeForCurrentFrame += elapsed;

                time = (float)gameTime.TotalGameTime.TotalSeconds;
                // Overwrites the rate given to the constructor, so every sprite animates at 24
                // frames per second.
                animationFramesPerSecond = 24;

                if (Animate)
                {
                    // The range is chosen again every update, so changing selected switches
                    // animations on the next Update.
                    if (selected)
                        spriteIndex = startIndexSelected;//selected
                    else
                        spriteIndex = startIndexUnselected;//Not selected

                    // Example: start 10, 4 frames, total time 1.1 s gives (int)26.4 = 26, and 26 %
                    // 4 = 2, so the index is 12. An animationFrameCount of 0 throws
                    // DivideByZeroException. When Animate is false, spriteIndex keeps its last
                    // value.
                    spriteIndex += (((int)(time * animationFramesPerSecond)) % animationFrameCount);
                }
                //vi uppdaterar SpriteObjektet

                worldLocation += velocity * elapsed;
            }
        }

        //Sprite batch som ritar spriten
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Inactive sprites draw nothing.
            if (active)
            {
            // Fill-bar mode cuts both the source and the destination width to filledValue percent.
            // For example, a 200-pixel frame at 50% with size 1 gives a 100-pixel source and a
            // 100-pixel destination. This mode ignores tintColor and scale.
            if (filler)
            {
                spriteBatch.Draw(spriteSheet.Texture,
                    new Rectangle((int)ScreenCenter.X, (int)ScreenCenter.Y,
                    (int)(spriteSheet.SourceRectangle(spriteIndex).Width / 100f * filledValue * GlobalProperties.getSize()),
                    (int)(spriteSheet.SourceRectangle(spriteIndex).Height * GlobalProperties.getSize())),
                    new Rectangle(spriteSheet.SourceRectangle(spriteIndex).X, spriteSheet.SourceRectangle(spriteIndex).Y,
                    spriteSheet.SourceRectangle(spriteIndex).Width * filledValue / 100, spriteSheet.SourceRectangle(spriteIndex).Height),
                    Color.White, rotation, RelativeCenter, SpriteEffects.None, 0);
            }
            else
            {
                // Each location is drawn only when it is non-zero, so one sprite can appear up to
                // four times, and a location of exactly (0, 0) counts as unused.
                if(worldLocation != Vector2.Zero)
                    spriteBatch.Draw(spriteSheet.Texture, ScreenCenter, spriteSheet.SourceRectangle(spriteIndex), tintColor, rotation, RelativeCenter, GlobalProperties.getSize() * scale, SpriteEffects.None, 0);
                
                if(worldLocation2 != Vector2.Zero)
                    spriteBatch.Draw(spriteSheet.Texture, worldLocation2, spriteSheet.SourceRectangle(spriteIndex), tintColor, rotation, RelativeCenter, GlobalProperties.getSize() * scale, SpriteEffects.None, 0);
                
                if(worldLocation3 != Vector2.Zero)
                    spriteBatch.Draw(spriteSheet.Texture, worldLocation3, spriteSheet.SourceRectangle(spriteIndex), tintColor, rotation, RelativeCenter, GlobalProperties.getSize() * scale, SpriteEffects.None, 0);
                
                if(worldLocation4 != Vector2.Zero)
                    spriteBatch.Draw(spriteSheet.Texture, worldLocation4, spriteSheet.SourceRectangle(spriteIndex), tintColor, rotation, RelativeCenter, GlobalProperties.getSize() * scale, SpriteEffects.None, 0);
                }
            }
        }
    }
}
