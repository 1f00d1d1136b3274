#region File Description
//-----------------------------------------------------------------------------
// Audio.cs
//
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

#endregion

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Class containing all of the audio logic
    /// </summary>
    public static class Audio
    {
        /// <summary>
        /// Music level shared by MediaPlayer.Volume and the held instance's volume, kept within 0
        /// to 1 by the clamp in SetMusicVolume; it starts at half volume.
        /// </summary>
        private static float musicVolume = 0.5f;
        public static int songNumber = 1;
        public static int state = 1;
        public static int menuNumber = 1;
        public static int combatNumber = 1;
        public static int happyChillNumber = 1;
        public static bool changed = false;
        public static bool playingSwing = false;
        public static bool teleportOn = false;

        /// <summary>
        /// Every SoundEffect here is null until Initialize loads it, so Initialize must run before
        /// any play method. The two songs are played only through the instance PlayMusic holds,
        /// while the other cues may also be fired directly.
        /// </summary>
        public static SoundEffect menuSong;
        public static SoundEffect gameOnSong;
        public static SoundEffect winnerSound;
        public static SoundEffect hitIt;
        public static SoundEffect goldSound;
        public static SoundEffect menuMoveSound;
        public static SoundEffect menuSelectSound;
        public static SoundEffect pausSound;
        public static SoundEffect readySound;
        public static SoundEffect gameSound;
        public static SoundEffect goodMarkerSound;
        public static SoundEffect badMarkerSound;
        public static SoundEffect goodHitSound;
        public static SoundEffect badHitSound;
        /// <summary>
        /// The single instance PlayMusic owns; each matched call disposes it and replaces it with a
        /// new one, so music and the PlayMusic cues never overlap through this field.
        /// </summary>
        public static SoundEffectInstance soundEffectInstanceInUse;
        public static Song forestDayAmbient;
        public static Song currentSong;

        /// <summary>
        /// Counts Update calls while soundIsPlaying is set and is the cooldown that playOnce
        /// checks.
        /// </summary>
        private static int soundIsPlayingTimer = 0;
        public static bool soundIsPlaying = false;

        /// <summary>
        /// Content paths are relative to the content manager's root directory, and every asset is
        /// loaded once here and reused on each play.
        /// </summary>
        public static void Initialize(ContentManager content)
        {
            menuSong = content.Load<SoundEffect>("audio\\music\\menuSong");
            gameOnSong = content.Load<SoundEffect>("audio\\music\\gameOnSong");
            winnerSound = content.Load<SoundEffect>("audio\\soundEffect\\Winner");

            hitIt = content.Load<SoundEffect>("audio\\soundEffect\\hitIt");
            goldSound = content.Load<SoundEffect>("audio\\soundEffect\\goldSound");
            menuMoveSound = content.Load<SoundEffect>("audio\\soundEffect\\menuMove");
            menuSelectSound = content.Load<SoundEffect>("audio\\soundEffect\\menuSelect");
            pausSound = content.Load<SoundEffect>("audio\\soundEffect\\pausSound");
            readySound = content.Load<SoundEffect>("audio\\soundEffect\\Ready");
            gameSound = content.Load<SoundEffect>("audio\\soundEffect\\Game");
            goodMarkerSound = content.Load<SoundEffect>("audio\\soundEffect\\Bra_Markor");
            badMarkerSound = content.Load<SoundEffect>("audio\\soundEffect\\InteBra_Markor");
            goodHitSound = content.Load<SoundEffect>("audio\\soundEffect\\Bra_Traeff");
            badHitSound = content.Load<SoundEffect>("audio\\soundEffect\\InteBra_Traeff");

            // MediaPlayer volume applies to Song playback only; the instance PlayMusic holds gets
            // the music level from SetMusicInstanceVolume, and playSoundEffect cues stay at full.
            MediaPlayer.Volume = musicVolume;
        }

        /// <summary>
        /// Advances the playOnce cooldown by one per call rather than by elapsed time. The timer
        /// runs 1, 2 … 301 and clears the flag when it passes 300, so playOnce stays blocked for
        /// 301 calls after it plays.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            if (soundIsPlaying == true)
            {
                soundIsPlayingTimer++;
                if (soundIsPlayingTimer > 300)
                {
                    soundIsPlayingTimer = 0;
                    soundIsPlaying = false;
                }

            }
        }
        /// <summary>
        /// Fire-and-forget cues: SoundEffect.Play is not tracked, so repeated calls overlap and
        /// cannot be stopped. Names that match no case play nothing.
        /// </summary>
        public static void playSoundEffect(string sound)
        {
            switch (sound)
            {
                case "winner":
                    winnerSound.Play();
                    break;
                case "goldSound":
                    break;
                case "menuMove":
                    menuMoveSound.Play();
                    break;
                case "menuSelect":
                    menuSelectSound.Play();
                    break;
                case "pausSound":
                    // Plays at half volume with pitch 1.0, which is one octave up, and pan 1.0,
                    // which is fully right.
                    pausSound.Play(0.5f, 1.0f, 1.0f);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Plays at most one sound per cooldown. The flag is set before the switch, so even an
        /// unmatched name starts the cooldown and blocks later calls until Update clears it.
        /// </summary>
        public static void playOnce(string soundName)
        {
            if (soundIsPlaying == false)
            {
                soundIsPlaying = true;
                switch (soundName)
                {

                    case "earlyHit":
                        hitIt.Play();
                        break;
                    case "winner":
                        winnerSound.Play();
                        break;


                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the held instance with a fresh one for the named sound. menuSong and gameOnSong
        /// loop, and the other cues play once. An unmatched name leaves the current instance
        /// playing and only reapplies its volume.
        /// </summary>
        public static void PlayMusic(string songName)
        {
            switch (songName)
            {
                case "menuSong":
                    // Covers the first call, made before any instance exists.
                    if (soundEffectInstanceInUse != null)
                    {
                        soundEffectInstanceInUse.Dispose();
                    }
                    soundEffectInstanceInUse = menuSong.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = true;
                    soundEffectInstanceInUse.Play();
                    break;
                case "gameOnSong":
                    soundEffectInstanceInUse.Dispose();
                    soundEffectInstanceInUse = gameOnSong.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = true;
                    soundEffectInstanceInUse.Play();
                    break;
                case "winner":
                    soundEffectInstanceInUse.Dispose();
                    soundEffectInstanceInUse = winnerSound.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = false;
                    soundEffectInstanceInUse.Play();
                    break;
                case "ready":
                    soundEffectInstanceInUse.Dispose();
                    soundEffectInstanceInUse = readySound.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = false;
                    soundEffectInstanceInUse.Play();
                    break;
                case "game":
                    soundEffectInstanceInUse.Dispose();
                    soundEffectInstanceInUse = gameSound.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = false;
                    soundEffectInstanceInUse.Play();
                    break;
                case "goodMark":
                    soundEffectInstanceInUse.Dispose();
                    soundEffectInstanceInUse = goodMarkerSound.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = false;
                    soundEffectInstanceInUse.Play();
                    break;
                case "badMark":
                    soundEffectInstanceInUse.Dispose();
                    soundEffectInstanceInUse = badMarkerSound.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = false;
                    soundEffectInstanceInUse.Play();
                    break;
                case "goodHit":
                    soundEffectInstanceInUse.Dispose();
                    soundEffectInstanceInUse = goodHitSound.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = false;
                    soundEffectInstanceInUse.Play();
                    break;
                case "badHit":
                    soundEffectInstanceInUse.Dispose();
                    soundEffectInstanceInUse = badHitSound.CreateInstance();
                    soundEffectInstanceInUse.IsLooped = false;
                    soundEffectInstanceInUse.Play();
                    break;

                default:
                    break;
            }
            // A fresh SoundEffectInstance starts at volume 1.0, so the music level or mute state
            // must be applied after every switch; otherwise a new track would ignore the user's
            // setting.
            SetMusicInstanceVolume();
        }

        /// <summary>
        /// A SoundEffectInstance follows neither MediaPlayer.Volume nor IsMuted, so the held
        /// instance is given the music level here, or silence while muted.
        /// </summary>
        private static void SetMusicInstanceVolume()
        {
            // Does nothing until PlayMusic has created an instance; the level set later is picked
            // up by the next PlayMusic call.
            if (soundEffectInstanceInUse != null)
                soundEffectInstanceInUse.Volume = MediaPlayer.IsMuted ? 0.0f : musicVolume;
        }
        

        public static void SetMusic(int state)
        {

        }

        /// <summary>
        /// Takes a change, not a target, and any change also unmutes. From 0.5 a call with 0.1
        /// gives 0.6; from 0.95 it gives 1.05, clamped to 1.0; and repeated negative steps stop at
        /// 0.
        /// </summary>
        public static void SetMusicVolume(float volume)
        {
            MediaPlayer.IsMuted = false;
            musicVolume += volume;
            musicVolume = MathHelper.Clamp(musicVolume, 0.0f, 1.0f);
            // Both outputs are updated together, so Song playback and the held instance stay at
            // the same level.
            MediaPlayer.Volume = musicVolume;
            SetMusicInstanceVolume();
        }

        /// <summary>
        /// Toggles mute on each call. The held instance is silenced to 0 by SetMusicInstanceVolume,
        /// and on unmute it gets musicVolume back, because musicVolume itself is never changed
        /// here.
        /// </summary>
        public static void MuteMusic()
        {
            if (!MediaPlayer.IsMuted) { MediaPlayer.IsMuted = true; }
            else{MediaPlayer.IsMuted = false;}
            SetMusicInstanceVolume();
        }
    }
}
