/*
 * Plays short beep sequences on the PC speaker through a single worker thread. Each request is a
 * list of notes plus a callback, and the public Play methods wrap fixed sequences. AddToQueue
 * drops anything still waiting and clears the playing flag, so a new request cuts off the current
 * sequence after its current note and only the newest request is played. The worker takes requests
 * off a blocking queue, plays their notes while the flag stays set, then runs the callback.
 */
using System;
using System.Collections.Generic;
using System.Media;
using CashRegister.Base.Interfaces;
using CashRegister.Base.Interfaces.Sound;
using CashRegister.Drivers.Others.W32PcSpeaker;
using Core.Configuration;
using Core.Multithreading;
using Core.Plugins;
using Core.Resources;
using Core.Types;
using log4net;
using SelfCheckout.Devices;

namespace CashRegister.Devices
{
    /// <summary>
    /// DeviceAdapter wrapping PC Speaker
    /// </summary>
    internal class SoundDevice : ISoundDevice
    {
        /// <summary>
        /// Holds at most one pending request, since each add clears it first.
        /// </summary>
        private readonly BlockingQueue<PlaySequenceRequest> queue = new BlockingQueue<PlaySequenceRequest>();

        /// <summary>
        /// Set by the worker when a sequence starts and cleared when it ends or a new request
        /// arrives. The note loop polls it before each note.
        /// </summary>
        private bool playingSequence;
        private readonly object syncRoot = new object();

        private IPcSpeakerDriver driver;

        #region Config properties

        public IPcSpeakerDriver Driver
        {
            get { return driver; }
            set { driver = value; }
        }

        #endregion Config properties

        #region IDevice members

        public void Init(Node node)
        {
            Autoconf.Assemble(this, node);

            // Starts the worker that plays queued requests. Driver must already be set by the
            // assembly above.
            ThreadManager.Instance.CreateAndStartThread(ProcessRequests);
            Singleton<SoundDeviceManager>.Instance.RegisterSoundDevice(this);
        }

        public void Dispose()
        {
            try
            {
                driver.Dispose();
            }
            catch (Exception exc)
            {
                log.Error("SoundDevice: " + exc.Message);
            }
        }
        #endregion

        #region ISoundDevice Members

        public void PlayError()
        {
            AddToQueue(new PlaySequenceRequest(SoundSequenceRepository.ErrorSequence));
        }

        public void PlayWarning()
        {
            AddToQueue(new PlaySequenceRequest(SoundSequenceRepository.WarningSequence));
        }

        public void PlayInfo()
        {
            AddToQueue(new PlaySequenceRequest(SoundSequenceRepository.InfoSequence));
        }

        public void PlayKeyboardSound()
        {
            AddToQueue(new PlaySequenceRequest(SoundSequenceRepository.KeyboardSoundSequence));
        }

        public void PlayCalling()
        {
            AddToQueue(new PlaySequenceRequest(SoundSequenceRepository.CallingSequence));
        }

        /// <summary>
        /// Plays sequence of notes
        /// </summary>
        /// <param name="sequence"> sequence of notes</param>
        public void PlaySequence(Note[] sequence, Action sequenceEndObserver)
        {
            AddToQueue(new PlaySequenceRequest(sequence, sequenceEndObserver));
        }

        public void StopPlaying()
        {
            // Stopping works by queuing a one-note sequence built from the Pause note, which
            // interrupts the current sequence like any other request.
            AddToQueue(new PlaySequenceRequest(SoundSequenceRepository.SilenceSequence));
        }


        private void AddToQueue(PlaySequenceRequest job)
        {
            lock (syncRoot)
            {
                // Clearing the flag together with the queue under one lock lets the running
                // sequence see the interruption.
                playingSequence = false;
                queue.Clear();
                queue.Put(job);
            }
        }

        private void ProcessRequests()
        {
            ThreadManager.Instance.ShutdownEvent += () => queue.Abandon();
            while (ThreadManager.Instance.IsRunning)
            {
                PlaySequenceRequest job = queue.Get();
                InternalPlaySequence(job.Sequence, job.NotifySequenceEnd);
            }
        }

        private void InternalPlaySequence(IEnumerable<Note> sequence, Action notifySequenceEnd)
        {
            lock (syncRoot)
            {
                playingSequence = true;
            }

            var enumerator = sequence.GetEnumerator();
            // The flag is checked before each note, so an interruption takes effect once the note
            // being played returns. For example, a new request during the second note of
            // ErrorSequence leaves the remaining six notes unplayed.
            while (playingSequence && enumerator.MoveNext())
            {
                PlayNote(enumerator.Current);
            }

            lock (syncRoot)
            {
                playingSequence = false;
            }

            // The callback runs whether the sequence finished or was cut off, and it runs on the
            // worker thread.
            notifySequenceEnd();
        }

        private void PlayNote(Note uverture)
        {
            driver.Beep(uverture.Pitch, uverture.Length);
        }
        #endregion

        private class PlaySequenceRequest
        {
            public IEnumerable<Note> Sequence { get; private set; }
            public Action NotifySequenceEnd { get; private set; }

            /// <summary>
            /// Requests without an observer get an empty callback, so the worker can always invoke
            /// it without a null check.
            /// </summary>
            public PlaySequenceRequest(IEnumerable<Note> sequence)
                : this(sequence, () => { })
            {
            }

            public PlaySequenceRequest(IEnumerable<Note> sequence, Action notifySequenceEnd)
            {
                Sequence = sequence;
                NotifySequenceEnd = notifySequenceEnd;
            }
        }

        private readonly ILog log = LogManager.GetLogger(typeof(SoundDevice));

        private static class SoundSequenceRepository
        {
            private static readonly Note High = new Note(200, 150);
            private static readonly Note Low = new Note(80, 200);
            private static readonly Note Pause = new Note(0, 200);
            private static readonly Note KeyDown = new Note(400, 22);

            /// <summary>
            /// Each property builds a new array on every access. The error sequence repeats High
            /// and Low three times with pauses between, for eight notes in all.
            /// </summary>
            public static IEnumerable<Note> ErrorSequence => new[]
            {
                High, Low, Pause, High, Low, Pause, High, Low
            };

            public static IEnumerable<Note> WarningSequence => new[]
            {
                High
            };

            public static IEnumerable<Note> InfoSequence => new[]
            {
                Low
            };

            public static IEnumerable<Note> KeyboardSoundSequence => new[]
            {
                KeyDown
            };

            public static IEnumerable<Note> SilenceSequence => new[]
            {
                Pause
            };

            /// <summary>
            /// Three groups of three High notes separated by two pauses, eleven notes in all.
            /// </summary>
            public static IEnumerable<Note> CallingSequence => new[]
            {
                High, High, High, Pause, High, High, High, Pause, High, High, High
            };
        }
    }
}
