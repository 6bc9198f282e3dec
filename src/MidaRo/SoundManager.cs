using UnityEngine;

namespace MidaRo
{
    public class SoundManager : MonoBehaviour
    {
        private AudioSource audioSource;

        void Awake()
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Plays the named clip once. The game's sound art is missing: a blank clip of that name stands in.
        /// </summary>
        public void PlayEffect(string name)
        {
            audioSource.PlayOneShot(AudioClip.Create(name, 1, 1, 44100, false));
        }
    }
}
