// Stands in for Unity's UnityEngine.AudioSource: plays a clip. Nothing is heard here; whether it
// plays, and with what, is kept, and a clip that does not loop stops at its end.
namespace UnityEngine
{
    /// <summary>Plays an AudioClip.</summary>
    public sealed class AudioSource : Behaviour
    {
        private float startedAt;

        /// <summary>The clip played.</summary>
        public AudioClip clip { get; set; }

        /// <summary>Loudness from 0 to 1.</summary>
        public float volume { get; set; } = 1f;

        /// <summary>Speed of play.</summary>
        public float pitch { get; set; } = 1f;

        /// <summary>Whether it starts again at the end.</summary>
        public bool loop { get; set; }

        private bool playing;

        /// <summary>True while it plays: until Stop, or until a clip that does not loop has ended.</summary>
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip != null && pitch > 0f && Time.time - startedAt >= clip.length / pitch)
                {
                    playing = false;
                }

                return playing && clip != null && isActiveAndEnabled;
            }
        }

        /// <summary>Plays the clip from its start.</summary>
        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        /// <summary>Stops playing.</summary>
        public void Stop()
        {
            playing = false;
        }
    }
}
