/*
 * Manages eight Unity audio channels under one scene object: channel 1 carries music and channels
 * 2 to 8 carry sound effects. Assigning the GameObject property builds the channels. Every play,
 * stop and level call indexes Channels directly, so that assignment must come first. Music changes
 * track only when a different member is requested, while effects reuse a channel already playing
 * the same sound or take the first idle one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ApprenticeCore
{
    public static class DirectorSound
    {
        private static GameObject _GameObject;

        public static GameObject GameObject
        {
            get { return _GameObject; }
            set
            {
                // Every assignment rebuilds Channels from scratch under the new object.
                _GameObject = value;
                InitDirectorSound();
            }
        }

        private const int nrChannels = 8;
        public static Dictionary<int, DirectorChannel> Channels;

        private static void InitDirectorSound()
        {
            _GameObject.transform.position = new Vector3(Globals.movieWidth / 2, Globals.movieHeight / 2, 0);
            Channels = new Dictionary<int, DirectorChannel>();
            for (int i = 1; i <= nrChannels; i += 1)
            {
                DirectorChannel directorChannel = new DirectorChannel(GameObject, i);
                Channels.Add(i, directorChannel);
            }
            // sound channel
            Channels[1].AudioSource.volume = 0.0f;
            Channels[1].AudioSource.panStereo = 0.0f;
            Channels[1].AudioSource.Stop();
            // FX channel
            for (int i = 2; i <= nrChannels; i += 1)
            {
                // Effect volume uses the 0–255 scale of SetVolume: 150 gives 150/255 ≈ 0.588,
                // while a false playSFX mutes channels 2 to 8 without blocking later plays on
                // them.
                if (Globals.playSFX)
                {
                    Channels[i].SetVolume(150);
                }
                else
                {
                    Channels[i].SetVolume(0);
                }
                Channels[i].Pan = 0;
                Channels[i].AudioSource.Stop();
            }
        }
        public class DirectorChannel
        {
            public int SoundNr;
            public AudioSource AudioSource;
            public decimal Pan;

            public DirectorChannel(GameObject gameObject, int channelNr)
            {
                GameObject channelObject = new GameObject(string.Format("Channel {0}", channelNr));
                channelObject.AddComponent<AudioSource>();
                AudioSource = channelObject.GetComponent<AudioSource>();
                channelObject.transform.parent = gameObject.transform;
            }
            public void SetVolume(int volume)
            {
                // Divides in decimal before casting, mapping 0–255 onto Unity's 0–1 volume; 255
                // gives 1.0.
                AudioSource.volume = (float)(volume / 255.0m);
            }
        }

        /// <summary>
        /// Plays the member on channel 1 when nothing is playing, switches to it when a different
        /// member is playing, and does nothing when the same member is already playing. Because
        /// stopMusic runs before the clip lookup, a missing clip for a new member leaves channel 1
        /// silent.
        /// </summary>
        public static void playMusicNumber(int memberNr)
        {
            if (!Channels[1].AudioSource.isPlaying)
            {
                AudioClip soundClip = Library.GetSound(memberNr);
                if (soundClip != null)
                {
                    Channels[1].SoundNr = memberNr;
                    Channels[1].AudioSource.PlayOneShot(soundClip);
                }
            }
            else if (Channels[1].SoundNr != memberNr)
            {
                stopMusic();
                AudioClip soundClip = Library.GetSound(memberNr);
                if (soundClip != null)
                {
                    Channels[1].SoundNr = memberNr;
                    Channels[1].AudioSource.PlayOneShot(soundClip);
                }
            }
        }
        public static void setMusicLevel(object volume)
        {
            Channels[1].AudioSource.volume = Parser.ParseFloat(volume) / 255.0f;
        }
        public static void stopMusic()
        {
            Channels[1].AudioSource.Stop();
        }

        /// <summary>
        /// Two passes over channels 2 to 8: the first finds a channel already playing this sound
        /// (the highest-numbered match wins) and restarts it there; otherwise the second takes the
        /// first idle channel. If all seven are busy the sound is dropped, and a null clip still
        /// marks the free channel as taken, so no other channel is tried.
        /// </summary>
        public static void playSoundNumber(int soundNr)
        {
            bool firstFreeChannel = false;
            int channelNr = 0;
            for (int i = 2; i <= nrChannels; i += 1)
            {
                if (Channels[i].AudioSource.isPlaying && Channels[i].SoundNr == soundNr)
                {
                    channelNr = i;
                }
            }
            if (channelNr > 0)
            {
                AudioClip audioClip = Library.GetSound(soundNr);
                if (audioClip != null)
                {
                    Channels[channelNr].AudioSource.Stop();
                    Channels[channelNr].AudioSource.PlayOneShot(audioClip);
                    Channels[channelNr].SoundNr = soundNr;
                }
            }
            else
            {
                for (int i = 2; i <= nrChannels; i += 1)
                {
                    if (!Channels[i].AudioSource.isPlaying && !firstFreeChannel)
                    {
                        firstFreeChannel = true;
                        AudioClip audioClip = Library.GetSound(soundNr);
                        if (audioClip != null)
                        {
                            Channels[i].AudioSource.PlayOneShot(audioClip);
                            Channels[i].SoundNr = soundNr;
                        }
                    }
                }
            }
        }
    }
}
