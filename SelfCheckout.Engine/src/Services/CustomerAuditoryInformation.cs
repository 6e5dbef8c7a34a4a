/*
 * Plays configured sound files to the customer, chosen by message type and by the current culture.
 * At construction it reads the "AuditoryInformation" config children and registers each entry
 * whose file exists, into a library keyed first by language and then by type. PlayInformation
 * looks up the entry for the current culture and stops any playback still running. It then starts
 * the entry on a BackgroundWorker and returns a handle that can stop it. At most one handle is
 * stored at a time, and it is guarded by playerLocker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading;
using Core.Configuration;
using JetBrains.Annotations;
using log4net;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.Services
{
    internal class CustomerAuditoryInformation : ICustomerAuditoryInformation
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CustomerAuditoryInformation));

        /// <summary>
        /// Outer key is the culture name, inner key is the message type string; values hold the
        /// player and timing.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, AuditoryInformation>> informationLibrary =
            new Dictionary<string, Dictionary<string, AuditoryInformation>>();
        private readonly ICultureProvider cultureProvide = TranslationSource.Instance;
        private readonly object playerLocker = new object();

        /// <summary>
        /// The playback started last. A new PlayInformation call replaces it and stops it first.
        /// </summary>
        private PlaybackHandle playbackHandle = null;

        public CustomerAuditoryInformation()
        {
            // Nothing is registered if the section is missing, or if "EnableAuditoryInformation"
            // exists and is false; every later PlayInformation call then returns null.
            if (!Config.Root.HasNode("AuditoryInformation") ||
                (Config.Root.HasNode("EnableAuditoryInformation") &&
                 Config.Root["EnableAuditoryInformation"].GetBool() == false))
            {
                return;
            }

            foreach (Node node in Config.Root["AuditoryInformation"].Children)
            {
                ParseNode(node);
            }
        }

        public void RegisterAuditoryInformation(string language, string informationType, string messageFilePath, int? repeatInterval = null, int? playDelay = null)
        {
            if (!informationLibrary.ContainsKey(language))
            {
                informationLibrary.Add(language, new Dictionary<string, AuditoryInformation>());
            }

            // Dictionary.Add throws on a second entry with the same type for one language; when
            // the call comes from ParseNode, that exception is caught and logged.
            informationLibrary[language].Add(informationType,
                new AuditoryInformation(new SoundPlayer(messageFilePath), repeatInterval, playDelay));
        }

        public void RegisterAuditoryInformation(string informationType, string messageFilePath, int? repeatInterval = null, int? playDelay = null)
        {
            // Registers the same file under every available culture name, each time with its own
            // SoundPlayer.
            TranslationSource.Instance.GetAvailableCultures().ToList().ForEach(ci => RegisterAuditoryInformation(ci.Name, informationType, messageFilePath, repeatInterval, playDelay));
        }

        [CanBeNull]
        public ICustomerAuditoryInformationPlaybackHandle PlayInformation(AuditoryInformationType informationType) => PlayInformation(informationType.ToString());

        [CanBeNull]
        public ICustomerAuditoryInformationPlaybackHandle PlayInformation(string informationType)
        {
            if (!HasAuditoryInformation())
            {
                return null;
            }

            AuditoryInformation information = GetAuditoryInformation(informationType, cultureProvide.Get());
            PlaybackHandle handle = null;
            lock (playerLocker)
            {
                // The old playback is stopped even when the requested type has no entry, so asking
                // for an unknown type just silences the current sound and returns null.
                if (playbackHandle != null)
                {
                    playbackHandle.Stop();
                    playbackHandle = null;
                }
                if (information != null)
                {
                    // TryPlay returns null if starting the worker failed, which clears the stored
                    // handle too.
                    playbackHandle = handle = TryPlay(information);
                }
            }
            return handle;
        }

        private void ParseNode(Node node)
        {
            try
            {
                string path = node["Path"].GetString();
                // Entries whose file does not exist are skipped without a log message.
                if (File.Exists(path))
                {
                    string language = node["Language"].GetString();
                    string informationType = node["InformationType"].GetString();
                    int? repeatInterval = null;
                    int i;
                    // A missing or non-integer value leaves the setting null: no repeat, or no
                    // initial delay.
                    if (node.HasNode("RepeatInterval") &&
                        int.TryParse(node["RepeatInterval"].GetString(), out i))
                    {
                        repeatInterval = i;
                    }

                    int? playDelay = null;
                    if (node.HasNode("PlayDelay") &&
                        int.TryParse(node["PlayDelay"].GetString(), out i))
                    {
                        playDelay = i;
                    }

                    RegisterAuditoryInformation(language, informationType, path, repeatInterval, playDelay);
                }
            }
            catch (Exception e)
            {
                // A missing required child or a duplicate registration ends up here, so one bad
                // entry does not stop the other entries from loading.
                Logger.ErrorFormat("Exception while parsing configuration: {0}", e);
            }
        }

        private bool HasAuditoryInformation()
        {
            return informationLibrary != null && informationLibrary.Count > 0;
        }

        private AuditoryInformation GetAuditoryInformation(string informationType, string culture)
        {
            if (!HasAuditoryInformation() ||
                !informationLibrary.TryGetValue(culture, out Dictionary<string, AuditoryInformation> informations) ||
                !informations.TryGetValue(informationType, out AuditoryInformation item))
            {
                return null;
            }
            return item;
        }

        private static PlaybackHandle TryPlay(AuditoryInformation info)
        {
            try
            {
                // Cancellation is enabled so that PlaybackHandle.Stop can call CancelAsync.
                BackgroundWorker playerWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
                PlaybackHandle handle = new PlaybackHandle(info.Player, playerWorker);
                playerWorker.DoWork += (sender, args) =>
                {
                    try
                    {
                        // Example: Delay 500 and Interval 3000 wait 0.5 s, play, then start the
                        // sound again every 3 s until stopped. With Interval null the sound plays
                        // once and the loop ends.
                        if (info.Delay.HasValue)
                        {
                            Thread.Sleep(info.Delay.Value);
                        }
                        do
                        {
                            // Checked again after each sleep, so a Stop that comes during a sleep
                            // prevents the next play; the loop itself ends only once that sleep is
                            // over.
                            if (!handle.Finished && !playerWorker.CancellationPending)
                            {
                                info.Player.Play();
                            }

                            if (info.Interval == null)
                            {
                                break;
                            }
                            Thread.Sleep(info.Interval.Value);
                        } while (!handle.Finished && !playerWorker.CancellationPending);
                        Logger.Debug($"Player stopped repeating [{info.Delay ?? -1}] [{info.Interval ?? -1}] [{handle.Finished}] [{playerWorker.CancellationPending}]");
                    }
                    catch (Exception e)
                    {
                        Logger.ErrorFormat("Exception while playing {0}: {1}", info.Player.SoundLocation ?? "[NULL]", e);
                    }
                };
                playerWorker.RunWorkerAsync();
                return handle;
            }
            catch (Exception e)
            {
                // Catches failures in setting up or starting the worker. Errors inside the worker
                // are logged by the inner handler instead.
                Logger.ErrorFormat("Exception while playing {0}: {1}", info?.Player.SoundLocation ?? "[NULL]", e);
                return null;
            }
        }

        private class PlaybackHandle : ICustomerAuditoryInformationPlaybackHandle
        {
            private readonly SoundPlayer player;
            private readonly BackgroundWorker worker;

            internal PlaybackHandle(SoundPlayer player, BackgroundWorker worker)
            {
                this.player = player;
                this.worker = worker;
            }

            public void Stop()
            {
                // Repeated Stop calls do nothing after the first.
                if (Finished)
                {
                    return;
                }
                // Set before cancelling so the worker loop sees Finished at its next check.
                Finished = true;

                if (worker.WorkerSupportsCancellation)
                {
                    worker.CancelAsync();
                }
                player.Stop();
            }

            public bool Finished { get; private set; }
        }

        private class AuditoryInformation
        {
            public AuditoryInformation(SoundPlayer player, int? interval = null, int? delay = null)
            {
                Player = player;
                Interval = interval;
                Delay = delay;
            }

            internal SoundPlayer Player { get; }
            internal int? Interval { get; }
            internal int? Delay { get; }
        }
    }
}
