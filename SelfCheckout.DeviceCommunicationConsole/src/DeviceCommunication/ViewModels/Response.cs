namespace DeviceCommunication.ViewModels
{
    /// <summary>
    /// One line a device reported, with the time it came.
    /// </summary>
    internal class Response
    {
        public string Time { get; set; }

        public string Text { get; set; }
    }
}
