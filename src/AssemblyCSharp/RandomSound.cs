/*
 * Keeps background audio playing from a clip list: whenever the AudioSource stops, Update asks
 * Next for a clip, then assigns it and plays it.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class RandomSound : MonoBehaviour
	{
		public AudioClip[] backgroundSounds;
        public bool startWithFirst;
		private AudioClip current;

		private AudioSource audioSource;

		private void Awake()
		{
			this.audioSource = base.GetComponent<AudioSource>();
		}

		public void Next()
		{
            // Only the very first pick, while current is still null, can be forced to index 0.
            if(current == null && startWithFirst)
            {
                current = backgroundSounds[0];
            } else {
                int num = UnityEngine.Random.Range(0, this.backgroundSounds.Length);
                // Picks again while the choice matches current. With a single clip the length
                // check ends the loop, so it cannot spin forever.
                while (this.backgroundSounds.Length > 1 && this.current == this.backgroundSounds[num])
                {
                    num = UnityEngine.Random.Range(0, this.backgroundSounds.Length);
                }
                this.current = this.backgroundSounds[num];
            }
		}

		private void Update()
		{
			if (!this.audioSource.isPlaying)
			{
				this.Next();
				this.audioSource.clip = this.current;
				this.audioSource.Play();
			}
		}
	}
}
