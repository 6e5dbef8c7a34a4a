/*
 * Plays configured WAV files for the standard sound events instead of speaker beeps. Init reads
 * the five file paths from the configuration node, starts a worker thread and loads one
 * SoundPlayer for each path that exists on disk. The Play methods queue a sound type, keeping only
 * the newest pending one, and the worker plays it if a file was loaded for it. Note sequences are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using CashRegister.Base.Interfaces;
using CashRegister.Base.Interfaces.Sound;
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
    /// DeviceAdapter playing WAV files
    /// </summary>
    public class WavPlayerSoundDevice : ISoundDevice
    {
        public String ErrorSoundPath { get; set; }
        public String WarningSoundPath { get; set; }
        public String InfoSoundPath { get; set; }
        public String KeyboardSoundPath { get; set; }
        public String CallingSoundPath { get; set; }

        /// <summary>
        /// Filled only in Init, with one entry per sound type whose file exists. Types without a
        /// file have no entry and are skipped silently.
        /// </summary>
        private readonly Dictionary<SoundType, SoundPlayer> soundLibrary =
            new Dictionary<SoundType, SoundPlayer>();

        private readonly BlockingQueue<SoundType> queue = new BlockingQueue<SoundType>();
        private readonly ILog log = LogManager.GetLogger(typeof(WavPlayerSoundDevice));

        private enum SoundType
        {
            Error,
            Warning,
            Info,
            KeyboardSound,
            Calling,
        }

        #region IDevice members
        public void Init(Node node)
        {
            Autoconf.Assemble(this, node);

            ThreadManager.Instance.CreateAndStartThread(ProcessRequests);
            TryToLoadSound(ErrorSoundPath, SoundType.Error);
            TryToLoadSound(WarningSoundPath, SoundType.Warning);
            TryToLoadSound(InfoSoundPath, SoundType.Info);
            TryToLoadSound(KeyboardSoundPath, SoundType.KeyboardSound);
            TryToLoadSound(CallingSoundPath, SoundType.Calling);

            Singleton<SoundDeviceManager>.Instance.RegisterSoundDevice(this);
        }

        #endregion

        #region ISoundDevice Members

        public void PlayError()
        {
            AddToQueue(SoundType.Error);
        }

        public void PlayWarning()
        {
            AddToQueue(SoundType.Warning);
        }

        public void PlayInfo()
        {
            AddToQueue(SoundType.Info);
        }

        public void PlayKeyboardSound()
        {
            AddToQueue(SoundType.KeyboardSound);
        }

        public void PlayCalling()
        {
            AddToQueue(SoundType.Calling);
        }

        /// <summary>
        /// Plays sequence of notes
        /// </summary>
        /// <param name="sequence"> sequence of notes</param>
        public void PlaySequence(Note[] sequence, Action sequenceEndObserver)
        {
            // this implementation doesn't support notes sequences
        }

        public void StopPlaying()
        {
            // Stops every loaded player. The queue is left as it is, so a sound already waiting
            // will still play.
            foreach (var soundPlayer in soundLibrary)
            {
                soundPlayer.Value.Stop();
            }
        }

        #endregion

        public void Dispose()
        {
        }

        private void TryToLoadSound(string path, SoundType type)
        {
            // File.Exists is false for a missing, empty or null path, so an unset path simply
            // leaves that sound out.
            if (File.Exists(path))
            {
                soundLibrary.Add(type, new SoundPlayer(path));
            }
        }

        private void AddToQueue(SoundType job)
        {
            // Discards any sound still waiting, so rapid calls play only the most recent one.
            queue.Clear();
            queue.Put(job);
        }

        private void ProcessRequests()
        {
            ThreadManager.Instance.ShutdownEvent += () => queue.Abandon();
            while (ThreadManager.Instance.IsRunning)
            {
                try
                {
                    SoundType soundToPlay = queue.Get();
                    // Requests for sounds with no loaded file are dropped here.
                    if (soundLibrary.ContainsKey(soundToPlay))
                    {
                        // SoundPlayer.Play returns without waiting for the sound to finish, so the
                        // worker goes straight back to the queue.
                        soundLibrary[soundToPlay].Play();
                    }
                }
                catch
                {
                    // Any failure is logged with a fixed message, and the loop continues with the
                    // next request.
                    log.Error("Error while playing sound!");
                }
            }
        }
    }
}
