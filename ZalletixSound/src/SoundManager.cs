/*
 * Owns the SoundBuffers it creates and drives them from Poll, which polls each buffer and then
 * removes the ones queued for deletion. One buffer at a time serves as looping background music.
 */
using System.Collections;

namespace Zalletix.Sound {
    public class SoundManager {
        private Hashtable buffers = new Hashtable();
        /// <summary>
        /// Deletions wait here because SoundBuffer.Poll calls DeleteSoundBuffer while Poll is
        /// enumerating buffers, and removing from a Hashtable during foreach would throw.
        /// </summary>
        private ArrayList deleteBuffers = new ArrayList();
        private SoundBuffer bgm;

        public SoundManager() {
        }

        public SoundBuffer CreateSoundBuffer() {
            SoundBuffer buffer = new SoundBuffer();
            this.buffers.Add(buffer, buffer);
            buffer.Manager = this;
            return buffer;
        }

        public void DeleteSoundBuffer(SoundBuffer buffer) {
            this.deleteBuffers.Add(buffer);
        }

        public void Poll() {
            foreach (DictionaryEntry entry in this.buffers) {
                SoundBuffer buffer = (SoundBuffer)entry.Value;
                buffer.Poll();
            }
            // A buffer queued twice is harmless, since Hashtable.Remove ignores a missing key.
            foreach (SoundBuffer buffer in this.deleteBuffers) {
                this.buffers.Remove(buffer);
            }
            this.deleteBuffers.Clear();
        }

        public void PlayBGM(string fileName) {
            this.StopBGM();
            SoundBuffer buffer = this.CreateSoundBuffer();
            // Setting Repeat also clears EndRelease, so Poll restarts the music at its end instead
            // of releasing it.
            buffer.Repeat = true;
            buffer.Open(fileName);
            buffer.Play();
            this.bgm = buffer;
        }

        public void StopBGM() {
            if (this.bgm != null) {
                this.bgm.Stop();
                this.DeleteSoundBuffer(this.bgm);
            }
        }

    }
}
