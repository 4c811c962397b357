/*
 * Plays one audio file through a DirectShow filter graph and exposes the graph's position, rate
 * and volume. Poll must be called regularly: it drains the graph's pending events, and when
 * playback completes it either rewinds and restarts the file (Repeat) or unregisters from its
 * SoundManager and releases the graph (EndRelease). Repeat and EndRelease exclude each other,
 * because setting either one true clears the other; with both false, Poll does nothing.
 */
using System;
using QuartzTypeLib;

namespace Zalletix.Sound {
    public class SoundBuffer {
        /// <summary>
        /// DirectShow completion event code, signalled when the rendered stream reaches its end.
        /// </summary>
        private const int EventComplete = 1;

        /// <summary>
        /// Created with the buffer, but Open must render a file into it before Play has anything to
        /// run.
        /// </summary>
        private FilgraphManager filegraphManager = new FilgraphManagerClass();
        private bool endRelease = true;
        private bool repeat;
        private SoundManager manager;

        public SoundBuffer() {
        }

        internal SoundManager Manager {
            get {
                return manager;
            }
            set {
                manager = value;
            }
        }
        public double CurrentPosition {
            get {
                return (filegraphManager as IMediaPosition).CurrentPosition;
            }
            set {
                (filegraphManager as IMediaPosition).CurrentPosition = value;
            }
        }

        public double Rate {
            get {
                return (filegraphManager as IMediaPosition).Rate;
            }
            set {
                (filegraphManager as IMediaPosition).Rate = value;
            }
        }

        /// <summary>
        /// DirectShow volume is in hundredths of a decibel, where 0 is full volume and -10000 is
        /// silence.
        /// </summary>
        public int Volume {
            get {
                return (filegraphManager as IBasicAudio).Volume;
            }
            set {
                (filegraphManager as IBasicAudio).Volume = value;
            }
        }

        public bool EndRelease {
            get {
                return endRelease;
            }
            set {
                endRelease = value;
                if (endRelease) {
                    repeat = false;
                }
            }
        }

        public bool Repeat {
            get {
                return repeat;
            }
            set {
                repeat = value;
                if (repeat) {
                    endRelease = false;
                }
            }
        }

        /// <summary>
        /// RenderFile builds the graph for the file; the position is then rewound to the start and
        /// the rate set to normal speed, 1.0.
        /// </summary>
        public void Open(string fileName) {
            filegraphManager.RenderFile(fileName);
            this.CurrentPosition = 0.0;
            this.Rate = 1.0;
        }
        public void Play() {
            filegraphManager.Run();
        }
        public void Stop() {
            filegraphManager.Stop();
        }

        public void Poll() {
            if (this.Repeat || this.EndRelease) {
                // GetEvent uses a zero timeout, so the loop takes each queued event and leaves at
                // the first exception, which is how it stops once the queue is empty.
                while (true) {
                    try {
                        int evCode, evParam1, evParam2;
                        IMediaEvent evnt = filegraphManager as IMediaEvent;
                        evnt.GetEvent(out evCode, out evParam1, out evParam2, 0);
                        evnt.FreeEventParams(evCode, evParam1, evParam2);
                        if (evCode == EventComplete) {
                            if (this.Repeat) {
                                this.CurrentPosition = 0.0;
                                this.Play();
                            } else if (this.EndRelease) {
                                // This only queues the removal; SoundManager.Poll drops the buffer
                                // after its loop over the buffers finishes.
                                manager.DeleteSoundBuffer(this);
                                manager = null;
                                // Nothing plays this buffer again, so its graph is stopped and the
                                // COM object released.
                                this.Stop();
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(filegraphManager);
                            }
                        }
                    } catch (Exception) {
                        break;
                    }
                }
            }
        }

    }
}
