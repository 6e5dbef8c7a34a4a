namespace SelfCheckout.Drivers.Beams.UsbLaneLight
{
    using System.ComponentModel;

    /// <summary>
    /// The definition value for Buzzer pitch.
    /// </summary>
    public enum BuzzerPitch : byte
    {
        /// <summary>
        /// Buzzer sound OFF.
        /// </summary>
        [Description("Off")]
        BUZ_PITCH_OFF = 0x14,
        /// <summary>
        /// Buzzer sound pitch 1. Frequency: 1760.0Hz
        /// </summary>
        [Description("Frequency: 1760.0Hz")]
        BUZ_PITCH1,
        /// <summary>
        /// Buzzer sound pitch 2. Frequency: 1864.7Hz
        /// </summary>
        [Description("Frequency: 1864.7Hz")]
        BUZ_PITCH2,
        /// <summary>
        /// Buzzer sound pitch 3. Frequency: 1975.5Hz
        /// </summary>
        [Description("Frequency: 1975.5Hz")]
        BUZ_PITCH3,
        /// <summary>
        /// Buzzer sound pitch 4. Frequency: 2093.0Hz
        /// </summary>
        [Description("Frequency: 2093.0Hz")]
        BUZ_PITCH4,
        /// <summary>
        /// Buzzer sound pitch 5. Frequency: 2217.5Hz
        /// </summary>
        [Description("Frequency: 2217.5Hz")]
        BUZ_PITCH5,
        /// <summary>
        /// Buzzer sound pitch 6. Frequency: 2349.3Hz
        /// </summary>
        [Description("Frequency: 2349.3Hz")]
        BUZ_PITCH6,
        /// <summary>
        /// Buzzer sound pitch 7. Frequency: 2489.0Hz
        /// </summary>
        [Description("Frequency: 2489.0Hz")]
        BUZ_PITCH7,
        /// <summary>
        /// Buzzer sound pitch 8. Frequency: 2637.0Hz
        /// </summary>
        [Description("Frequency: 2637.0Hz")]
        BUZ_PITCH8,
        /// <summary>
        /// Buzzer sound pitch 9. Frequency: 2793.8Hz
        /// </summary>
        [Description("Frequency: 2793.8Hz")]
        BUZ_PITCH9,
        /// <summary>
        /// Buzzer sound pitch 10. Frequency: 2960.0Hz
        /// </summary>
        [Description("Frequency: 2960.0Hz")]
        BUZ_PITCH10,
        /// <summary>
        /// Buzzer sound pitch 11. Frequency: 3136.0Hz
        /// </summary>
        [Description("Frequency: 3136.0Hz")]
        BUZ_PITCH11,
        /// <summary>
        /// Buzzer sound pitch 12. Frequency: 3322.4Hz
        /// </summary>
        [Description("Frequency: 3322.4Hz")]
        BUZ_PITCH12,
        /// <summary>
        /// Buzzer sound pitch 13. Frequency: 3520.0Hz
        /// </summary>
        [Description("Frequency: 3520.0Hz")]
        BUZ_PITCH13,
        /// <summary>
        /// Buzzer sound OFF. (Default)
        /// </summary>
        BUZ_PITCH_DFLT = 0x3B
    }
}
