/*
 * Holds every menu sprite as a static MenuChoice, built once from six sprite sheets, and lets
 * screens reach them by string name. Initialize must run before any lookup, Update or Draw,
 * because until then every choice field is null. It loads the sheets, positions each element as a
 * percentage of screen size through GlobalProperties, and sets initialized last. getMenuChoice,
 * Update and Draw each map the same string keys to the same fields with a switch. Unknown names
 * fall back to SinglePlayer in getMenuChoice but are silently ignored by Update and Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using SpriteSheetRuntime;

namespace Avatar_Gold_Grab_Christmas
{
    static class Menu
    {
        /// <summary>
        /// Set only at the end of Initialize, so a true value means every choice field has been
        /// built.
        /// </summary>
        static public bool initialized = false;

        static Vector2 ScreenSize = Vector2.Zero;

        /// <summary>
        /// Loaded from menu/menuSheet1 through menu/menuSheet6. Each choice is built from one of
        /// these sheets, which is passed to its MenuChoice constructor.
        /// </summary>
        static SpriteSheet spriteSheet1;
        static SpriteSheet spriteSheet2;
        static SpriteSheet spriteSheet3;
        static SpriteSheet spriteSheet4;
        static SpriteSheet spriteSheet5;
        static SpriteSheet spriteSheet6;

        /// <summary>
        /// Button choices, each with separate selected and unselected sprites and a frame count of
        /// 12 at 24 frames per second.
        /// </summary>
        static MenuChoice SinglePlayer;
        static MenuChoice Multiplayer;
        static MenuChoice BuyTheGame;
        static MenuChoice Exit;

        static MenuChoice Easy;
        static MenuChoice Medium;
        static MenuChoice Hard;

        static MenuChoice Yes;
        static MenuChoice No;

        static MenuChoice Local;
        static MenuChoice Live;

        static MenuChoice Resume;
        static MenuChoice Create;
        static MenuChoice Join;
        static MenuChoice Back;

        /// <summary>
        /// Decoration choices, each built with the same sprite name for both states and a frame
        /// count of 1.
        /// </summary>
        static MenuChoice FrameBkg;
        static MenuChoice FrameMpBkg;
        static MenuChoice Logo;
        static MenuChoice BuyTheGameBKG;
        static MenuChoice LoadingBarEmpty;
        static MenuChoice LoadingBarFilled;
        static MenuChoice Instructions;
        static MenuChoice Messagebackground;
        static MenuChoice Highscore;
        static MenuChoice AButton;
        static MenuChoice BButton;
        static MenuChoice PawnLogo;

        static public void Initialize(ContentManager content)
        {
            spriteSheet1 = content.Load<SpriteSheet>("menu/menuSheet1");
            spriteSheet2 = content.Load<SpriteSheet>("menu/menuSheet2");
            spriteSheet3 = content.Load<SpriteSheet>("menu/menuSheet3");
            spriteSheet4 = content.Load<SpriteSheet>("menu/menuSheet4");
            spriteSheet5 = content.Load<SpriteSheet>("menu/menuSheet5");
            spriteSheet6 = content.Load<SpriteSheet>("menu/menuSheet6");

            // Main buttons are centred horizontally and stacked at 60, 70 and 80 percent of screen
            // height; BuyTheGame and Exit share the 80 percent slot, and the main menu lists only
            // one of them at a time.
            SinglePlayer = AddMenuObject(spriteSheet1, "oneplayer_selected_01", "oneplayer_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(60)));
            Multiplayer = AddMenuObject(spriteSheet1, "multiplayer_selected_01", "multiplayer_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(70)));
            BuyTheGame = AddMenuObject(spriteSheet6, "buy_selected_01", "buy_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(80)));
            Exit = AddMenuObject(spriteSheet2, "exit_selected_01", "exit_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(80)));

            // When ScreenSize.X is below 670, the difficulty choices sit higher, at 87 percent
            // height, with x at 64, 79.5 and 96.5 percent (gaps of 15.5 and 17). Otherwise they
            // sit at 93 percent height, with x at 62, 75.5 and 89.5 percent (gaps of 13.5 and 14).
            if (GlobalProperties.ScreenSize.X < 670)
            {
                Easy = AddMenuObject(spriteSheet3, "easy_selected_01", "easy_unselected_01", 24, 12, new Vector2(GlobalProperties.getOneWidhtPercentage(64), GlobalProperties.getOneHeightPercentage(87)));
                Medium = AddMenuObject(spriteSheet3, "normal_selected_01", "normal_unselected_01", 24, 12, new Vector2(GlobalProperties.getOneWidhtPercentage(79.5f), GlobalProperties.getOneHeightPercentage(87)));
                Hard = AddMenuObject(spriteSheet4, "hard_selected_01", "hard_unselected_01", 24, 12, new Vector2(GlobalProperties.getOneWidhtPercentage(96.5f), GlobalProperties.getOneHeightPercentage(87)));
            }
            else
            {
                Easy = AddMenuObject(spriteSheet3, "easy_selected_01", "easy_unselected_01", 24, 12, new Vector2(GlobalProperties.getOneWidhtPercentage(62), GlobalProperties.getOneHeightPercentage(93)));
                Medium = AddMenuObject(spriteSheet3, "normal_selected_01", "normal_unselected_01", 24, 12, new Vector2(GlobalProperties.getOneWidhtPercentage(75.5f), GlobalProperties.getOneHeightPercentage(93)));
                Hard = AddMenuObject(spriteSheet4, "hard_selected_01", "hard_unselected_01", 24, 12, new Vector2(GlobalProperties.getOneWidhtPercentage(89.5f), GlobalProperties.getOneHeightPercentage(93)));
            }

            // Yes and No reuse the 70 and 80 percent rows of the main buttons.
            Yes = AddMenuObject(spriteSheet4, "yes_selected_01", "yes_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(70)));
            No = AddMenuObject(spriteSheet5, "no_selected_01", "no_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(80)));

            // Live sits above Local, at 60 and 70 percent.
            Live = AddMenuObject(spriteSheet2, "online_selected_01", "online_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(60)));
            Local = AddMenuObject(spriteSheet6, "local_selected_01", "local_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(70)));

            Resume = AddMenuObject(spriteSheet5, "resume_selected_01", "resume_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(80)));

            // Create and Join reuse the local and online sprites in swapped rows relative to Local
            // and Live (Create with the local sprite at 60, Join with the online sprite at 70).
            // Back reuses the no sprites at the same 80 percent as No.
            Create = AddMenuObject(spriteSheet6, "local_selected_01", "local_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(60)));
            Join = AddMenuObject(spriteSheet2, "online_selected_01", "online_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(70)));
            Back = AddMenuObject(spriteSheet5, "no_selected_01", "no_unselected_01", 24, 12, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(80)));

            // With identical selected and unselected names, both states resolve to the same sheet
            // index, and the frame count is 1 instead of the buttons' 12.
            FrameBkg = AddMenuObject(spriteSheet6, "MenuFrame", "MenuFrame", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(70)));
            FrameMpBkg = AddMenuObject(spriteSheet6, "multiplayer_frame", "multiplayer_frame", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(80)));

            Logo = AddMenuObject(spriteSheet6, "avatar_gold_grab_logo", "avatar_gold_grab_logo", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(25)));

            // Both loading-bar images share one position at 80 percent height; only the filled one
            // has filler set on its sprite base.
            LoadingBarEmpty = AddMenuObject(spriteSheet6, "gold_empty", "gold_empty", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(80)));

            LoadingBarFilled = AddMenuObject(spriteSheet6, "gold_filled", "gold_filled", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(80)));
            LoadingBarFilled.uISpriteObjectBase.filler = true;

            // Instructions, the purchase menu and the message background are all centred on the
            // screen; the purchase menu alone is enlarged to scale 1.8.
            Instructions = AddMenuObject(spriteSheet6, "instructions", "instructions", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getScreenHeightCenter()));

            BuyTheGameBKG = AddMenuObject(spriteSheet6, "purchase_menu", "purchase_menu", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getScreenHeightCenter()));
            BuyTheGameBKG.uISpriteObjectBase.scale = 1.8f;

            Messagebackground = AddMenuObject(spriteSheet6, "Messagebackground", "Messagebackground", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getScreenHeightCenter()));

            // Highscore at 83 percent width and PawnLogo at 17 percent mirror each other about the
            // vertical centre line (83 + 17 = 100), both at 73 percent height. MainMenuScreen.Draw
            // positions the record text from Highscore's world location.
            Highscore = AddMenuObject(spriteSheet6, "Highscore", "Highscore", 24, 1, new Vector2(GlobalProperties.getOneWidhtPercentage(83), GlobalProperties.getOneHeightPercentage(73)));

            Highscore.uISpriteObjectBase.scale = 1.25f;

            // Button prompts sit 2 percent of height below centre, with A 13 percent of width left
            // of centre and B 4 percent right of it, so the pair leans left; both are scaled to
            // 0.8.
            AButton = AddMenuObject(spriteSheet6, "button_a", "button_a", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter() - GlobalProperties.getOneWidhtPercentage(13), GlobalProperties.getScreenHeightCenter() + GlobalProperties.getOneHeightPercentage(2)));
            BButton = AddMenuObject(spriteSheet6, "button_b", "button_b", 24, 1, new Vector2(GlobalProperties.getScreenWidthCenter() + GlobalProperties.getOneWidhtPercentage(4), GlobalProperties.getScreenHeightCenter() + GlobalProperties.getOneHeightPercentage(2)));

            AButton.uISpriteObjectBase.scale = 0.8f;
            BButton.uISpriteObjectBase.scale = 0.8f;

            PawnLogo = AddMenuObject(spriteSheet6, "pawn_boxart", "pawn_boxart", 24, 1, new Vector2(GlobalProperties.getOneWidhtPercentage(17), GlobalProperties.getOneHeightPercentage(73)));
            PawnLogo.uISpriteObjectBase.scale = 1f;


            initialized = true;

            }
        /// <summary>
        /// Resolves both sprite names to indices in the given sheet and builds the choice with the
        /// global size factor from GlobalProperties.getSize(). The frames-per-second and
        /// frame-count values pass through unchanged, and when both names are the same the two
        /// indices are equal.
        /// </summary>
        static public MenuChoice AddMenuObject(SpriteSheet spriteSheet, string spriteIndexLocationSelected, string spriteIndexLocationUnselected,
                        int animationFramesPerSecond, int animationFrameCount,
                        Vector2 worldLocation)
        {
            int indexSelected = spriteSheet.GetIndex(spriteIndexLocationSelected);
            int indexUnselected = spriteSheet.GetIndex(spriteIndexLocationUnselected);

            return new MenuChoice(spriteSheet, indexSelected, indexUnselected,
                                                  animationFramesPerSecond,
                                                  animationFrameCount, worldLocation, GlobalProperties.getSize());
        }

        /// <summary>
        /// Maps a key to its choice. Any unmatched key returns SinglePlayer rather than null, so a
        /// misspelt key silently yields the single-player sprite.
        /// </summary>
        static public MenuChoice getMenuChoice ( string name )
        {
            // Keys are case-sensitive and mix styles, for example "frameBkg" and "buyTheGameBkg"
            // beside "messagebackground" and "buythegame", so callers must copy a key exactly.
            switch(name)
            {
                case "singleplayer":
                    return SinglePlayer;
                case "multiplayer":
                    return Multiplayer;
                case "buythegame":
                    return BuyTheGame;
                case "exit":
                    return Exit;
                case "local":
                    return Local;
                case "live":
                    return Live;
                case "frameBkg":
                    return FrameBkg;
                case "logo":
                    return Logo;
                case "frameMp":
                    return FrameMpBkg;
                case "loadingBarEmpty":
                    return LoadingBarEmpty;
                case "loadingBarFilled":
                    return LoadingBarFilled;
                case "instructions":
                    return Instructions;
                case "buyTheGameBkg":
                    return BuyTheGameBKG;
                case "easy":
                    return Easy;
                case "medium":
                    return Medium;
                case "hard":
                    return Hard;
                case "messagebackground":
                    return Messagebackground;
                case "highscore":
                    return Highscore;
                case "aButton":
                    return AButton;
                case "bButton":
                    return BButton;
                case "pawnLogo":
                    return PawnLogo;
                default:
                    return SinglePlayer;
            }
        }

        /// <summary>
        /// Advances one named choice. Unlike getMenuChoice, a key that matches no case does nothing
        /// here.
        /// </summary>
        static public void Update(GameTime gameTime, string name)
        {
            // Same key set as getMenuChoice and Draw; a new choice needs a case in all three
            // switches to be reachable by name everywhere.
            switch (name)
            {
                case "singleplayer":
                    SinglePlayer.Update(gameTime);
                    break;
                case "multiplayer":
                    Multiplayer.Update(gameTime);
                    break;
                case "buythegame":
                    BuyTheGame.Update(gameTime);
                    break;
                case "exit":
                    Exit.Update(gameTime);
                    break;
                case "local":
                    Local.Update(gameTime);
                    break;
                case "live":
                    Live.Update(gameTime);
                    break;
                case "frameBkg":
                    FrameBkg.Update(gameTime);
                    break;
                case "logo":
                    Logo.Update(gameTime);
                    break;
                case "frameMp":
                    FrameMpBkg.Update(gameTime);
                    break;
                case "loadingBarEmpty":
                    LoadingBarEmpty.Update(gameTime);
                    break;
                case "loadingBarFilled":
                    LoadingBarFilled.Update(gameTime);
                    break;
                case "instructions":
                    Instructions.Update(gameTime);
                    break;
                case "buyTheGameBkg":
                    BuyTheGameBKG.Update(gameTime);
                    break;
                case "easy":
                    Easy.Update(gameTime);
                    break;
                case "medium":
                    Medium.Update(gameTime);
                    break;
                case "hard":
                    Hard.Update(gameTime);
                    break;
                case "messagebackground":
                    Messagebackground.Update(gameTime);
                    break;
                case "highscore":
                    Highscore.Update(gameTime);
                    break;
                case "aButton":
                    AButton.Update(gameTime);
                    break;
                case "bButton":
                    BButton.Update(gameTime);
                    break;
                case "pawnLogo":
                    PawnLogo.Update(gameTime);
                    break;
            }
        }

        /// <summary>
        /// Draws one named choice, so draw order is the order of the calls, as in
        /// MainMenuScreen.Draw, which draws highscore before pawnLogo. An unknown key draws
        /// nothing.
        /// </summary>
        static public void Draw(SpriteBatch spriteBatch, string name)
        {
            switch (name)
            {
                case "singleplayer":
                    SinglePlayer.Draw(spriteBatch);
                    break;
                case "multiplayer":
                    Multiplayer.Draw(spriteBatch);
                    break;
                case "buythegame":
                    BuyTheGame.Draw(spriteBatch);
                    break;
                case "exit":
                    Exit.Draw(spriteBatch);
                    break;
                case "local":
                    Local.Draw(spriteBatch);
                    break;
                case "live":
                    Live.Draw(spriteBatch);
                    break;
                case "frameBkg":
                    FrameBkg.Draw(spriteBatch);
                    break;
                case "logo":
                    Logo.Draw(spriteBatch);
                    break;
                case "frameMp":
                    FrameMpBkg.Draw(spriteBatch);
                    break;
                case "loadingBarEmpty":
                    LoadingBarEmpty.Draw(spriteBatch);
                    break;
                case "loadingBarFilled":
                    LoadingBarFilled.Draw(spriteBatch);
                    break;
                case "instructions":
                    Instructions.Draw(spriteBatch);
                    break;
                case "buyTheGameBkg":
                    BuyTheGameBKG.Draw(spriteBatch);
                    break;
                case "easy":
                    Easy.Draw(spriteBatch);
                    break;
                case "medium":
                    Medium.Draw(spriteBatch);
                    break;
                case "hard":
                    Hard.Draw(spriteBatch);
                    break;
                case "messagebackground":
                    Messagebackground.Draw(spriteBatch);
                    break;
                case "highscore":
                    Highscore.Draw(spriteBatch);
                    break;
                case "aButton":
                    AButton.Draw(spriteBatch);
                    break;
                case "bButton":
                    BButton.Draw(spriteBatch);
                    break;
                case "pawnLogo":
                    PawnLogo.Draw(spriteBatch);
                    break;
            }
        }
    }
}
