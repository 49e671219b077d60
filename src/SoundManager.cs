using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace NextWar
{
    public class SoundDefinition : INamedDefinition
    {
        public string Name { get; set; }

        public string AssetName { get; set; }

        public bool IsUI { get; set; }

        public int Limit { get; set; }

        public float VolumeMin { get; set; }
        public float VolumeMax { get; set; }

        public float PitchMin { get; set; }
        public float PitchMax { get; set; }

        public float PanMin { get; set; }
        public float PanMax { get; set; }
    }

    public class SoundType
    {
        // Loaded version of the sound in SoundDefinition
        public SoundEffect SoundEffect { get; set; }

        // Loaded versions of the info from SoundDefinition
        public bool IsUI { get; set; }

        public int Limit { get; set; }

        public float VolumeMin { get; set; }
        public float VolumeMax { get; set; }

        public float PitchMin { get; set; }
        public float PitchMax { get; set; }

        public float PanMin { get; set; }
        public float PanMax { get; set; }

        public SoundType(SoundDefinition def)
        {
            this.IsUI = def.IsUI;
            this.Limit = def.Limit;
            this.VolumeMin = def.VolumeMin;
            this.VolumeMax = def.VolumeMax;
            this.PitchMin = def.PitchMin;
            this.PitchMax = def.PitchMax;
            this.PanMin = def.PanMin;
            this.PanMax = def.PanMax;
            this.SoundEffect = Game.AsyncLoader.Load<SoundEffect>(def.AssetName);
        }
    }


    public class SoundManager
    {
        /// <summary>
        /// Tracks the live instances of one sound type so the number playing at once can be capped
        /// by Limit.
        /// </summary>
        private class EffectInfo
        {
            public List<SoundEffectInstance> Instances { get; private set; }

            public int Count { get { return this.Instances.Count; } }

            public EffectInfo()
            {
                this.Instances = new List<SoundEffectInstance>();
            }

            public void Update()
            {
                // Stopped instances are dropped here, which frees slots for PlaySound's Limit
                // check.
                this.Instances.RemoveAll(x => x.State == SoundState.Stopped);
            }
        }

        //
        // Data
        //
        private const float GlobalPanScale = 0.5f;
        /// <summary>
        /// Distance in view units within which a sound plays unattenuated; beyond it, volume falls
        /// off with the inverse square of the distance.
        /// </summary>
        private const float GlobalVolumeAttenuationScale = 1024.0f;
        private const float GlobalZoomScale = 1024.0f;

        // Effects
        private Dictionary<SoundType, EffectInfo> effectInfoMap = new Dictionary<SoundType, EffectInfo>();

        // Track what range of sounds we are playing
        private GameCamera camera;

        // Mute
        private bool mute;
        private AnimationFloat volume;

        // Songs for playing in background
        private Dictionary<string, Song> musicDictionary = new Dictionary<string, Song>();
        private List<string> musicPathList;
        private int currentlyPlayingMusicIndex;
        private bool loopMusic;
        private Song currentlyPlaying;
        private bool startedPlaying;

        //
        // Constructor
        //
        public SoundManager(GameCamera camera)
        {
            this.camera = camera;
        }

        //
        // Methods
        //
        public void Update()
        {
            // Update effects
            foreach (var effectInfo in this.effectInfoMap.Values)
                effectInfo.Update();

            // Check if song has stopped
            if (currentlyPlaying != null)
            {
                // MediaPlayer may not report Playing straight after Play, so end-of-track
                // detection waits until playback has actually started once.
                if (startedPlaying)
                {
                    if (MediaPlayer.State == MediaState.Playing)
                        startedPlaying = false;
                }
                else
                {
                    if (MediaPlayer.State != MediaState.Playing)
                    {
                        if (this.musicPathList != null)
                        {
                            // Play next song, and loop if necessary
                            currentlyPlayingMusicIndex++;
                            // Passing the end either wraps to the first track or clears the list,
                            // which stops any further advancing.
                            if (currentlyPlayingMusicIndex >= this.musicPathList.Count)
                            {
                                if (loopMusic)
                                    currentlyPlayingMusicIndex = 0;
                                else
                                    this.musicPathList = null;
                            }

                            if (this.musicPathList != null)
                                PlayMusic(musicPathList[currentlyPlayingMusicIndex]);
                        }
                    }
                }
            }

            // Check if the music volume/sound volume has sifted
            float musicVol = (float)Game.Options.MusicVolume / 20.0f;
            if (musicVol != MediaPlayer.Volume)
            {
                MediaPlayer.Volume = musicVol;
            }

            // While muted, SFXVolume changes are ignored; after Unmute, the options value is
            // applied again straight away on the next update.
            if (this.mute)
            {
                // If muted, ramp down the volume until it is zero
                this.volume.Update();

                if (SoundEffect.MasterVolume != this.volume.Value)
                {
                    SoundEffect.MasterVolume = this.volume.Value;
                }
            }
            else
            {
                // Sound effect volume
                float soundVol = (float)Game.Options.SFXVolume / 20.0f;
                if (SoundEffect.MasterVolume != soundVol)
                {
                    SoundEffect.MasterVolume = soundVol;
                }
            }
        }

        public void Mute()
        {
            // Animate to mute
            this.volume = new AnimationFloat(
                new ControlPoint<float>(
                    (float)Game.Options.SFXVolume / 20.0f, 0, TransitionType.Lerp),
                new ControlPoint<float>(0.0f, 60, TransitionType.Lerp));

            // Set it
            this.mute = true;
        }

        public void Unmute()
        {
            this.mute = false;
        }

        private float Calculate3DPan(Vector2 viewPosition)
        {
            // Get the pan based on the x-coordinate of the position in view sapce
            // seperation, compare with the screen size (1280x720)
            float pan = (viewPosition.X / Game.WindowWidth) * 2.0f;

            // Scale the effect back a bit
            pan *= SoundManager.GlobalPanScale;

            // Clamp to [-1, 1]
            pan = GameMath.Clamp(pan, -1, 1);

            return pan;
        }

        private float Calculate3DVolumeAttenuation(Vector2 viewPosition)
        {
            float attenuation = 1.0f;

            // Get the distance from the camera, being careful not to use view space,
            // because this is affected by zoom
            float distance = viewPosition.LengthSquared();
            float w = this.camera.Zoom * SoundManager.GlobalZoomScale;
            distance += w * w;

            // The scale is per unit, so take out the square root of the recip.
            // Then normalize
            if ((float)Math.Sqrt(distance) > SoundManager.GlobalVolumeAttenuationScale)
            {
                // Note: Attenuation is done as a square of the distance to get the
                // fade off

                // Ensure that sound stays at full volume
                attenuation *= SoundManager.GlobalVolumeAttenuationScale * SoundManager.GlobalVolumeAttenuationScale;

                // This equals 1 at the threshold and falls with the square of the distance; for
                // example, twice the distance gives a quarter of the volume.
                attenuation /= distance;
            }

            return attenuation;
        }

        //
        // Play Sfx
        //
        public void PlaySound(SoundType type)
        {
            // With the camera position as the source, the sound plays at the centre of the view
            // with no pan.
            this.PlaySound(type, this.camera.Position);
        }

        public void PlaySound(SoundType type, Vector2 position)
        {
            if (type == null)
            {
                return;
            }

            // Get the effect info
            if (!this.effectInfoMap.ContainsKey(type))
            {
                this.effectInfoMap.Add(type, new EffectInfo());
            }

            EffectInfo effectInfo = this.effectInfoMap[type];

            // Check if we have a free instance to play
            if (effectInfo.Count >= type.Limit)
            {
                return;
            }

            // Determine variation in volume, pitch and pan
            float volume = Rand.GetFloat(type.VolumeMin, type.VolumeMax);
            float pitch = Rand.GetFloat(type.PitchMin, type.PitchMax);
            SoundEffectInstance instance;

            // UI sounds ignore the camera and use the random pan range, while world sounds get
            // their pan from the on-screen position.
            if (type.IsUI)
            {
                // Play sound with variation intact
                float pan = Rand.GetFloat(type.PanMin, type.PanMax);
                instance = Play(type.SoundEffect, volume, pitch, pan);
            }
            else
            {
                // Transform into view space
                Vector2 viewPosition = camera.TransformViewProjection(position);

                // Pan according to the position in view space
                float pan = Calculate3DPan(viewPosition);

                // Apply zoom factor to loudness
                float vA = Calculate3DVolumeAttenuation(viewPosition);

                instance = Play(type.SoundEffect, (volume * vA), pitch, pan);
            }

            effectInfo.Instances.Add(instance);
        }

        /// <summary>
        /// Plays a new instance of the effect once; the volume is clamped to the 0 to 1 the device takes.
        /// </summary>
        private static SoundEffectInstance Play(SoundEffect effect, float volume, float pitch, float pan)
        {
            SoundEffectInstance instance = effect.CreateInstance();
            instance.Volume = MathHelper.Clamp(volume, 0f, 1f);
            instance.Pitch = pitch;
            instance.Pan = pan;
            instance.Play();
            return instance;
        }

        //
        // Music
        //
        private void PlayMusic(string path)
        {
            // Load in song if needed
            if (!this.musicDictionary.ContainsKey(path))
                this.musicDictionary.Add(path, Game.AsyncLoader.Load<Song>(path));

            // Play track
            Song song = this.musicDictionary[path];
            MediaPlayer.Play(song);
            this.currentlyPlaying = song;
            this.startedPlaying = true;
        }

        public void PlayMusicPlaylist(MusicPlaylist pl)
        {
            // Empty or missing playlists are ignored and leave any current music as it is; nothing
            // plays while Game.Record is set.
            if (pl == null || pl.PathList == null || pl.PathList.Count == 0 || Game.Record)
                return;

            // A copy is taken so that shuffling does not reorder the caller's playlist.
            this.musicPathList = new List<string>(pl.PathList);
            this.loopMusic = pl.Loop;

            // Now we have the list, shuffle it if necessary
            if (pl.Shuffle)
            {
                for (int i = 0; i < this.musicPathList.Count - 1; ++i)
                {
                    // Swap with a random slot from this one to the end, this one included
                    int swapIndex = Rand.Get(i, this.musicPathList.Count);
                    string temp = this.musicPathList[i];
                    this.musicPathList[i] = this.musicPathList[swapIndex];
                    this.musicPathList[swapIndex] = temp;
                }
            }

            // Now we have the list ready prepopulated, play first song
            this.currentlyPlayingMusicIndex = 0;
            PlayMusic(this.musicPathList[0]);
        }

        public void StopPlayingMusic()
        {
            MediaPlayer.Stop();
            // Clearing currentlyPlaying stops Update from advancing the playlist after a manual
            // stop.
            this.currentlyPlaying = null;
        }
    }
}
