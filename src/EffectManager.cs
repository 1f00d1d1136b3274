/*
 * Loads one sprite sheet and builds two stretched effects from the same "whiteScreen" sprite,
 * keeping both in a shared public list. Update advances every effect in that list and Draw renders
 * all of them except CoveredEffect. The activate and deactivate methods only change
 * CoveredEffect's fade settings. Initialize must run before any other call, since the effect
 * fields stay null until then.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSheetRuntime;

namespace Avatar_Gold_Grab_Christmas
{
    static class EffectManager
    {
        #region variables
        public static List<Effect> effectList = new List<Effect>();

        private static SpriteSheet spriteSheet1;

        private static Vector2 ScreenSize = Vector2.Zero;

        public static Effect WhiteFrame;
        public static Effect CoveredEffect;
        #endregion

        #region create
        public static void Initialize(ContentManager Content)
        {
            spriteSheet1 = Content.Load<SpriteSheet>("Effects/effectSheet1");

            // Both effects use the same sprite for the selected and unselected index and have a
            // frame count of 1, so there is nothing to animate despite the 24 frames per second.
            WhiteFrame = addEffectSprite(spriteSheet1, "whiteScreen", "whiteScreen", 24, 1, new Vector2(GlobalProperties.getOneWidhtPercentage(50f), GlobalProperties.getOneHeightPercentage(40f)));
            CoveredEffect = addEffectSprite(spriteSheet1, "whiteScreen", "whiteScreen", 24, 1, new Vector2(GlobalProperties.getOneWidhtPercentage(50f), GlobalProperties.getOneHeightPercentage(40f)));
            
            WhiteFrame.stretcher = true;
            CoveredEffect.stretcher = true;

            // Adding the effects to the list is what lets Update and Draw reach them.
            effectList.Add(WhiteFrame);
            effectList.Add(CoveredEffect);
        }
        public static Effect addEffectSprite(SpriteSheet spriteSheet, string spriteIndexLocationSelected, string spriteIndexLocationUnselected, int animationFramesPerSecond, int animationFrameCount, Vector2 worldLocation)
        {
            // Sprite names are looked up by name, so each name must exist in the loaded sheet.
            int spriteIndexSelected = spriteSheet.GetIndex(spriteIndexLocationSelected);
            int spriteIndexUnselected = spriteSheet.GetIndex(spriteIndexLocationUnselected);

            return new Effect(spriteSheet, spriteIndexSelected, spriteIndexUnselected, animationFramesPerSecond, animationFrameCount, worldLocation, new Vector2(0f, 0f), GlobalProperties.getSize());
        }
        #endregion

        #region update and draw
        public static void Update(GameTime gameTime)
        {
            //update every effect.
            foreach (Effect theEffect in effectList)
            {
                theEffect.Update(gameTime);
            }
        }
        public static void Draw(SpriteBatch spriteBatch)
        {
            //draw every effect except the covered effect.
            foreach (Effect theEffect in effectList)
            {
                // CoveredEffect is still updated above, but this loop never draws it.
                if(theEffect != CoveredEffect)
                theEffect.Draw(spriteBatch);
            }
        }
        #endregion

        #region specific methods
        public static void activateCoveredEffect()
        {
            // Resetting alphaLevel to 0 starts the fade from zero each time, with black at 0.5
            // power as the target.
            CoveredEffect.alphaLevel = 0;
            CoveredEffect.targetColor = Color.Black;
            CoveredEffect.targetPower = .5f;
            CoveredEffect.reverseFading = true;
            CoveredEffect.active = true;
        }
        public static void deActivateCoveredEffect()
        {
            // alphaLevel is not reset here, so the effect continues from its current level toward
            // a target power of 0.
            CoveredEffect.targetPower = 0f;
            CoveredEffect.reverseFading = false;
            CoveredEffect.active = true;
        }
        #endregion
    }
}
