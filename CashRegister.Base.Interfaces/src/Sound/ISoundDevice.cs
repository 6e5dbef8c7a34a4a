/*
 * Sound output of a configured device: fixed signal sounds, a note sequence with an end callback,
 * and stopping.
 */
using System;

namespace CashRegister.Base.Interfaces.Sound
{
    public interface ISoundDevice : IDevice
    {
        void PlayError();

        void PlayWarning();

        void PlayInfo();

        void PlayKeyboardSound();

        void PlayCalling();

        void PlaySequence(Note[] sequence, Action sequenceEndObserver);

        void StopPlaying();
    }
}
