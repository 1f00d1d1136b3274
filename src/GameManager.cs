/*
 * Holds process-wide game state in static fields: the running PawnGame, set by Initialize, plus
 * the current game state, game mode and scene state. Paired Get and Set methods convert the scene
 * and game states to and from fixed integer codes, so a state can travel as a plain int and be
 * restored. The codes follow their own order, not the enums' declaration order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Avatar_Gold_Grab_Christmas
{
    static class GameManager
    {

        /// <summary>
        /// Null until Initialize runs, so any reader of Game depends on Initialize having been
        /// called first.
        /// </summary>
        public static PawnGame Game;

        public static void Initialize(PawnGame game)
        {
            GameManager.Game = game;
        }

        public enum GameState { Menu, GamePaused, GameRunning, GameOver, AreYouSure }
        public enum GameMode { SinglePlayer, MultiplayerLocal, MultiplayerOnline}
        public enum SceneState { NewRound, gameOver, FightScene, GetReady, WhaitingForPrize, ShowingPrize, CheckingForWinner, ShowingInstructions, levelEditor, ChooseTypeOfMultiplayer, MultiPlayerJoiningState};

        /// <summary>
        /// Startup values: the menu, single-player mode and a new round.
        /// </summary>
        public static GameState gameState = GameState.Menu;
        public static GameMode gameMode = GameMode.SinglePlayer;
        public static SceneState sceneState = SceneState.NewRound;



        /// <summary>
        /// The codes 1 to 11 are set by this switch and are unrelated to enum ordinals: NewRound is
        /// ordinal 0 but code 8. A value outside the named members falls to default and yields 1,
        /// the same code as CheckingForWinner.
        /// </summary>
        public static int GetSceneStateINT()
        {
            switch (sceneState)
            {
                case GameManager.SceneState.CheckingForWinner:
                    return 1;
                case GameManager.SceneState.ChooseTypeOfMultiplayer:
                    return 2;
                case GameManager.SceneState.FightScene:
                    return 3;
                case GameManager.SceneState.gameOver:
                    return 4;
                case GameManager.SceneState.GetReady:
                    return 5;
                case GameManager.SceneState.levelEditor:
                    return 6;
                case GameManager.SceneState.MultiPlayerJoiningState:
                    return 7;
                case GameManager.SceneState.NewRound:
                    return 8;
                case GameManager.SceneState.ShowingInstructions:
                    return 9;
                case GameManager.SceneState.ShowingPrize:
                    return 10;
                case GameManager.SceneState.WhaitingForPrize:
                    return 11;
                    
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Inverse of GetSceneStateINT: SetSceneStateINT(8) sets NewRound, and GetSceneStateINT
        /// then returns 8. A number outside 1 to 11 matches no case and leaves sceneState
        /// unchanged.
        /// </summary>
        public static void SetSceneStateINT(int sceneNR)
        {
            switch(sceneNR)
            {

                case 1:
                    GameManager.sceneState = SceneState.CheckingForWinner;
                    break;
                case 2:
                    GameManager.sceneState = SceneState.ChooseTypeOfMultiplayer;
                    break;
                case 3:
                    GameManager.sceneState = SceneState.FightScene;
                    break;
                case 4:
                    GameManager.sceneState = SceneState.gameOver;
                    break;
                case 5:
                    GameManager.sceneState = SceneState.GetReady;
                    break;
                case 6:
                    GameManager.sceneState = SceneState.levelEditor;
                    break;
                case 7:
                    GameManager.sceneState = SceneState.MultiPlayerJoiningState;
                    break;
                case 8:
                    GameManager.sceneState = SceneState.NewRound;
                    break;
                case 9:
                    GameManager.sceneState = SceneState.ShowingInstructions;
                    break;
                case 10:
                    GameManager.sceneState = SceneState.ShowingPrize;
                    break;
                case 11:
                    GameManager.sceneState = SceneState.WhaitingForPrize;
                    break;
                
            }
       
        }


        /// <summary>
        /// These codes 1 to 5 also differ from ordinals: Menu is ordinal 0 but code 5. An unnamed
        /// value also yields 1, the code shared with AreYouSure.
        /// </summary>
        public static int GetGameStateINT()
        {
            switch (gameState)
            {
                case GameManager.GameState.AreYouSure:
                    return 1;
                case GameManager.GameState.GameOver:
                    return 2;
                case GameManager.GameState.GamePaused:
                    return 3;
                case GameManager.GameState.GameRunning:
                    return 4;
                case GameManager.GameState.Menu:
                    return 5;

                default:
                    return 1;
            }
        }

        /// <summary>
        /// Inverse of GetGameStateINT: SetGameStateINT(5) restores Menu, and a number outside 1 to
        /// 5 leaves gameState as it was.
        /// </summary>
        public static void SetGameStateINT(int stateNR)
        {
            switch(stateNR)
            {

                 case 1:
                    GameManager.gameState = GameState.AreYouSure;
                    break;
                case 2:
                    GameManager.gameState = GameState.GameOver;
                    break;
                case 3:
                    GameManager.gameState = GameState.GamePaused;
                    break;
                case 4:
                    GameManager.gameState = GameState.GameRunning;
                    break;
                case 5:
                    GameManager.gameState = GameState.Menu;
                    break;
                
            }
        }

  
    }
}
