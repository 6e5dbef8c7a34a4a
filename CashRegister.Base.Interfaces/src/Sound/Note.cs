namespace CashRegister.Base.Interfaces.Sound
{
    /// <summary>
    /// A tone of the given pitch (0 = silence) lasting the given time in milliseconds.
    /// </summary>
    public class Note
    {
        public int Pitch { get; }

        public int Length { get; }

        public Note(int pitch, int length)
        {
            Pitch = pitch;
            Length = length;
        }
    }
}
