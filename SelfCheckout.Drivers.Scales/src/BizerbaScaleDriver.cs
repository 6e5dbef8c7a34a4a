/*
 * Drives a scale over a serial port by exchanging short byte messages, each one a nested
 * ScaleMessage subclass that owns a fixed output buffer and keeps the last reply it received.
 * BeginWeighing runs the exchange in a fixed order: two checksum rounds, where the second takes
 * its seeds from the previous data reply, then a price message, then DoWeighing. DoWeighing polls
 * data replies until one carries a weight and checks that weight against the limits. Whenever a
 * reply is refused, the status message is sent and its reply is turned into a ScaleErrorCode.
 * Results stay in the shared fields savedWeight and communicationError, which GetWeight and
 * GetErrorCode read, so those calls are only meaningful after BeginWeighing.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO.Ports;
using System.Reactive.Linq;
using System.Text;
using CashRegister.Base.Interfaces;
using CashRegister.Drivers.Interfaces;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;

namespace SelfCheckout.Drivers.Scales
{
    /// <summary>
    /// Driver wagi Bizerba CSB/DE
    /// </summary>
    /// <remarks>
    /// <para>
    /// Wiele typów wag może pracować wg tego protokołu. Należą do nich 
    /// </para>
    /// <list type="bullet">
    /// <item>Bizerba CSB/DE</item>
    /// <item>inne</item>
    /// </list>
    /// </remarks>
    [UsedImplicitly]
    class BizerbaScaleDriver : IScaleDriver, IDriver
    {
        /// <summary>
        /// Marks "no valid weight": savedWeight holds it until a read passes both limits, so
        /// GetWeight returns -1 after any failed or unfinished weighing.
        /// </summary>
        private const int None = -1;

        #region IScaleDriver Members

        [UsedImplicitly]
        public SerialPort Port
        {
            get { return port; }
            set
            {
                // The port is opened as soon as it is assigned, so it must be fully configured
                // (baud rate, ReadTimeout) before assignment. SerialPort.Open throws
                // InvalidOperationException if the port is already open.
                port = value;
                port.Open();
            }
        }

        [UsedImplicitly]
        public int MinValidWeight
        {
            // Always checked in DoWeighing: a weight below this value is rejected with
            // BelowMinValue and the stored weight reset to -1.
            get { return minWeight; }
            set { minWeight = value; }
        }

        [UsedImplicitly]
        public int MaxValidWeight
        {
            // A value of zero or less turns off the upper check, because DoWeighing only compares
            // against it when it is positive. With the default of 15000, a reading of 15001 yields
            // ExceededMaxValue.
            get { return maxWeight; }
            set { maxWeight = value; }
        }
        
        public bool IsContinuousScaleReadSupported
        {
            // The scale is only read on request through BeginWeighing and never streams weights.
            get { return false; }
        }

        /// <summary>
        /// Emits one placeholder WeightRead (zero values, NotAvialable, NoData) and then completes,
        /// because this driver has no continuous readings.
        /// </summary>
        public IObservable<ScaleRead> Notify => Observable.Return(new WeightRead(0, 0,
            WeightRead.WeighingStatus.NotAvialable, WeightRead.UnitOfWeight.NoData));

        /// <summary>
        /// Rozpoczyna ważenie, jeżeli driver pracuje w trybie Manual
        /// </summary>
        /// <remarks>
        /// Jeżeli ważenie wystąpi nie po stronie drivera, to funkcja zwraca false. Jeżeli nie występuje żaden błąd
        /// funkcja zwraca true.
        /// </remarks>
        /// <returns>true - nie wystąpił żaden błąd
        /// false - wystąpił jakiś błąd</returns>
        public bool BeginWeighing()
        {
            // Both results are reset first, so a caller never sees a weight or error left over
            // from an earlier weighing.
            communicationError = ScaleErrorCode.SpecificError;
            savedWeight = None;
            // Clearing both buffers keeps stale bytes from an earlier exchange from being taken as
            // the first reply byte in Talk.
            port.DiscardOutBuffer();
            port.DiscardInBuffer();

            // Two attempts at most. Any refused or unexpected reply goes to the next attempt, and
            // only a status reply that shows no answer at all ends the method at once.
            for (int j = 0; j < 2; j++)
            {
                try
                {
                    // Seeds of 0x30 give a rotation of 0 in PlaceChecksum, so the first round
                    // sends the unrotated start patterns.
                    msgSums.SetChecksums(0x30, 0x30);

                    // Talk returns the last byte of the reply or -1 when nothing came back, so a
                    // timeout also counts as a refusal here.
                    if (msgSums.Talk(port) != 0x06)
                    {
                        // The status reply is read at once so GetError can classify the refusal.
                        // CommunicationError means the status request got no reply either.
                        msgStatus.Talk(port);
                        communicationError = msgStatus.GetError();

                        if (communicationError == ScaleErrorCode.CommunicationError)
                            return false;
                        continue;
                    }
                    if (msgReqData.Talk(port) == 0x15)
                    {
                        msgStatus.Talk(port);
                        communicationError = msgStatus.GetError();

                        if (communicationError == ScaleErrorCode.CommunicationError)
                            return false;
                        continue;
                    }

                    // The second checksum round is seeded from bytes 5 and 6 of the data reply
                    // just received. A reply shorter than 7 bytes throws IndexOutOfRangeException,
                    // which the catch below turns into a new attempt.
                    msgSums.SetChecksums(msgReqData[5], msgReqData[6]);

                    if (msgSums.Talk(port) != 0x06)
                    {
                        msgStatus.Talk(port);
                        communicationError = msgStatus.GetError();

                        if (communicationError == ScaleErrorCode.CommunicationError)
                            return false;
                        continue;
                    }
                    if (msgReqData.Talk(port) == 0x15)
                    {
                        msgStatus.Talk(port);
                        communicationError = msgStatus.GetError();

                        if (communicationError == ScaleErrorCode.CommunicationError)
                            return false;
                        continue;
                    }

                    // The price message is sent with the constant price Decimal2.Const_100 and no
                    // name, so the name field keeps the spaces written by Init.
                    msgSetPrice.SetData(new ScaleInputData { Price = Decimal2.Const_100 });
                    int lastByte = msgSetPrice.Talk(port);

                    if (lastByte == 0x15)
                    {
                        msgStatus.Talk(port);
                        communicationError = msgStatus.GetError();
                        if (communicationError == ScaleErrorCode.CommunicationError)
                        {
                            return false;
                        }
                        continue;
                    }

                    // A reply ending in 0x03 gets no weighing. If byte 4 is 0x32, the checksum
                    // seeds are taken from bytes 5 and 6. Then one more checksum round and data
                    // request are sent, and the attempt ends either way.
                    if (lastByte == 0x03)
                    {
                        if (msgSetPrice[4] == 0x32)
                        {
                            msgSums.SetChecksums(msgSetPrice[5], msgSetPrice[6]);
                        }

                        msgSums.Talk(port);
                        msgReqData.Talk(port);

                        if (msgReqData[4] != 0x31)
                        {
                            continue;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // Only a reply ending in 0x06 leads to weighing. Any other value, including -1
                    // for no reply, falls through to the next attempt.
                    if (lastByte == 0x06)
                    {
                        return DoWeighing();
                    }
                }
                catch (IndexOutOfRangeException)
                {
                }
            }

            // Reached when both attempts end without a result. Any status code found during them
            // is replaced here.
            communicationError = ScaleErrorCode.SpecificError;
            return false;
        }

        public int GetWeight()
        {
            // Returns -1 unless the last BeginWeighing ended in a weight within both limits.
            return savedWeight;
        }


        /// <summary>
        /// Zwraca informację o błędzie
        /// </summary>
        /// <remarks>
        /// Funkcja zwraca informację o błędzie wywołanym przez: 
        /// <par>
        /// - Protokół komunikacji ze serwerem wagi
        /// </par> 
        /// <par>
        /// - Detekcja zdjęcia obciążenia podczas pracy drivera w trybie Auto
        /// </par> 
        /// <par>
        /// - Przekroczenia dopuszczalnych zakresów podczas ważenia
        /// </par> 
        /// </remarks>
        /// <returns></returns>
        public ScaleErrorCode GetErrorCode()
        {
            // Holds the result of the most recent BeginWeighing, which mixes protocol status codes
            // with limit checks done by this driver.
            return communicationError;
        }




        ~BizerbaScaleDriver()
        {
            // Lets a driver that was never disposed still close its port when it is collected.
            Dispose();
        }


        public void Dispose()
        {
            // The flag keeps the port from being disposed twice when Dispose is called explicitly
            // and then again.
            if (!isDisposed)
            {
                port?.Dispose();
            }
            isDisposed = true;
            // After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion

        private static string RemoveDiacritics(string input)
        {
            // FormD splits accented letters into a base letter plus combining marks. These are
            // non-spacing marks that the loop then deletes, for example "ą" becomes "a".
            var chars = new StringBuilder(input.Normalize(NormalizationForm.FormD));

            for (int i = 0; i < chars.Length;i++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(chars[i]) == UnicodeCategory.NonSpacingMark)
                    chars.Remove(i--, 1);
            }

            // The stroked l has no decomposed form, so FormD leaves it whole and it is replaced
            // explicitly.
            return chars.ToString().Replace('ł', 'l').Replace('Ł', 'L');
        }

        private bool DoWeighing()
        {
            // Starts from NoError, because the only refusal handling inside the loop is
            // overwriting this value with the status code.
            communicationError = ScaleErrorCode.NoError;
            savedWeight = None;

            // Up to 50 data requests. A reply that is neither refused nor marked with 0x03 (for
            // example -1 on timeout) simply leads to the next poll.
            for (int i = 0; i < 50; i++)
            {
                int lastByte = msgReqData.Talk(port);
                if (lastByte == 0x15)
                {
                    msgStatus.Talk(port);
                    communicationError = msgStatus.GetError();
                    if (communicationError == ScaleErrorCode.CommunicationError)
                    {
                        return false;
                    }
                    continue;
                }
                // A reply ending in 0x03 whose byte 4 is not 0x32 carries the weight in bytes 6 to
                // 10. With the defaults 40 and 15000, a reading of 30 gives BelowMinValue, 15001
                // gives ExceededMaxValue, and 1250 returns true.
                if (lastByte == 0x03 && msgReqData[4] != 0x32)
                {
                    // Uzyskanie prawidłowego wyniku
                    savedWeight = msgReqData.GetWeight();
                    if (savedWeight < minWeight)
                    {
                        savedWeight = None;
                        communicationError = ScaleErrorCode.BelowMinValue;
                        return false;
                    }
                    if ((maxWeight > 0) && (savedWeight > maxWeight))
                    {
                        savedWeight = None;
                        communicationError = ScaleErrorCode.ExceededMaxValue;
                        return false;
                    }
                    communicationError = ScaleErrorCode.NoError;
                    return true;
                }
                // Byte 4 equal to 0x32 asks for a fresh checksum round seeded from bytes 5 and 6.
                // After it is sent, polling continues.
                if (lastByte == 0x03 && msgReqData[4] == 0x32)
                {
                    msgSums.SetChecksums(msgReqData[5], msgReqData[6]);
                    msgSums.Talk(port);
                    continue;
                }
            }

            // Nie można odczytać transmitowanego wyniku. {ScaleMsgRequestData}
            if (communicationError == ScaleErrorCode.NoError)
                communicationError = ScaleErrorCode.SpecificError;
            return false;
        }

        /// <summary>
        /// Klasa wykonujaca zapytanie do serwera wagi
        /// </summary>
        /// <remarks>
        /// Klasa wykonuje zapytanie do wagi na podstawie podanych danych, a następnie odczytuje z niej odpowiedź
        /// </remarks>
        private abstract class ScaleMessage
        {
            /// <summary>
            /// Returned by Talk and kept in lastTalkByte when no byte at all arrived.
            /// </summary>
            public static readonly int None = -1;
            /// <summary>
            /// Index bounds for GetValue, which reads from FirstDigit down to LastDigit, so
            /// FirstDigit is the higher index.
            /// </summary>
            public static readonly int FirstDigit = 24;
            public static readonly int LastDigit = 19;
            /// <summary>
            /// Inicjalizacja bufora z danymi wysyłanymi do wagi
            /// </summary>
            public abstract void Init(); 

            /// <summary>
            /// Set by Init and sent unchanged on each Talk, apart from the bytes that SetData or
            /// SetChecksums overwrite in place.
            /// </summary>
            protected byte[] outputBuffer;              // Dane do wysyłania
            /// <summary>
            /// Talk replaces this array with exactly the bytes received, so its length matches the
            /// last reply and the indexer throws IndexOutOfRangeException for positions beyond it.
            /// </summary>
            protected byte[] inputBuffer = new byte[MaxInputBufferSize];   // Odczytane dane
            protected int inputLength;
            /// <summary>
            /// The last byte of the latest reply, or -1. GetError classifies the reply from this
            /// value.
            /// </summary>
            protected int lastTalkByte = None;

            private const int MaxInputBufferSize = 50;

            /// <summary>
            /// Konstruktor klasy ScaleMessage
            /// </summary>
            /// <remarks>
            /// Inicjalizuje bufor
            /// </remarks>
            public ScaleMessage()
            {
                // Init runs from the base constructor before any derived constructor body, so an
                // override may only fill base fields such as outputBuffer.
                Init();
            }

            /// <summary>
            /// Reads a byte of the last reply. Callers index fixed positions, so a short reply
            /// makes them throw.
            /// </summary>
            public byte this[int i]
            {
                get { return inputBuffer[i]; }
            }

            /// <summary>
            /// Wywołanie metody Talk dla portu szeregowego
            /// </summary>
            /// <param name="serial">
            /// Referencja do obiektu portu szeregowego
            /// </param>
            ///<returns>
            /// -1: brak odpowiedzi z urządzenia (byte = -1)
            /// przypadki analogiczne do ByteMsg (być może potrzebne jest kilka kolejnych odpowiedzi)
            /// </returns>
            public int Talk(SerialPort serial)
            {
                // Saved so the port's configured timeout can be put back in the finally block,
                // even when a TimeoutException ends the read.
                int timeout = serial.ReadTimeout;
                byte[] readByte = new byte[1];
                ArrayList readBuffer = new ArrayList();
                inputLength = 0;
                serial.Write(outputBuffer, 0, outputBuffer.Length);
                try
                {
                    // The first byte waits for the port's own ReadTimeout, giving the scale time
                    // to answer. After that, the timeout drops to 20 ms, so the reply ends at the
                    // first 20 ms gap or at 50 bytes.
                    inputLength += serial.Read(readByte, 0, 1);
                    readBuffer.Add(readByte[0]);
                    serial.ReadTimeout = 20;
                    while (readBuffer.Count < MaxInputBufferSize)
                    {
                        inputLength += serial.Read(readByte, 0, 1);
                        readBuffer.Add(readByte[0]);
                    }
                }
                catch (TimeoutException)
                {
                }
                finally
                {
                    serial.ReadTimeout = timeout;
                }
                // Only bytes actually added are copied, so an empty reply leaves a zero-length
                // buffer.
                inputBuffer = (byte[])readBuffer.ToArray(typeof (byte));

                if (inputLength > 0)
                {
                    // The returned value is the final reply byte. A reply of 0x02 ... 0x03, for
                    // example, returns 0x03.
                    lastTalkByte = inputBuffer[inputLength - 1];
                }
                else
                {
                    lastTalkByte = None;
                }

                return lastTalkByte;
            }
        }

        /// <summary>
        /// Klasa do ustawiania ceny oraz nazwy produktu na wyświetlaczu wagi
        /// </summary>
        private class ScaleMsgSetPrice : ScaleMessage
        {
            /// <summary>
            /// Metoda do inicjalizowania wiadomości do wagi
            /// </summary>
            public override void Init()
            {
                // Layout by index: 0 and 1 fixed lead bytes, 3 a fixed byte, 0x1B at 4, 11 and 16,
                // six price digits at 5 to 10, 0x30 fill at 2 and 12 to 15, thirteen name bytes at
                // 17 to 29, and 0x03 at 30.
                outputBuffer = new byte[31];
                for (int i = 2; i < 16; i++)
                {
                    outputBuffer[i] = 0x30;
                }
                outputBuffer[0] = 0x04;
                outputBuffer[1] = 0x02;
                outputBuffer[3] = 0x35;
                outputBuffer[4] = 0x1B;
                outputBuffer[11] = 0x1B;
                outputBuffer[16] = 0x1B;
                outputBuffer[30] = 0x03;
                for (int i = 17; i < 30; i++)
                {
                    outputBuffer[i] = 0x20;
                }
            }

            public void SetData(ScaleInputData data)
            {
                //Ustawiam cenę
                int val = (int)((decimal)data.Price * (decimal)100);
                // Writes the price in hundredths as six ASCII digits, last digit first. A price of
                // 1.23 gives 123, written "000123" in bytes 5 to 10. Digits above six places are
                // dropped.
                for (int i = 10; i >= 5; i--)
                {
                    outputBuffer[i] = (byte)((val % 10) + 0x30);
                    val = val / 10;
                }

                if (data.Name != null)
                {
                    string name = RemoveDiacritics(data.Name);
                    // Encoding.ASCII turns any character still outside ASCII into '?'. Only the
                    // first 13 bytes fit into the name field.
                    var charBytes = Encoding.ASCII.GetBytes(name);

                    for (int i = 0; (i < charBytes.Length) && (i < 13); i++)
                    {
                        outputBuffer[i+17] = charBytes[i];
                    }
                }
            }
        }

        /// <remarks>
        /// Klasa sterująca wagą w zakresie kalibracji suma kontrolna i korekty
        /// </remarks>
        private class ScaleMsgChecksums : ScaleMessage
        {
            private static ushort StartCheksum = 0x4711;
            private static ushort StartCorrectionValue = 0xF336;

            /// <summary>
            /// Inicjalizacja wiadomości przekazywanej do wagi
            /// </summary>
            public override void Init()
            {
                // The four-character checksum goes into bytes 5 to 8 and the correction value into
                // bytes 9 to 12. Both are filled by SetChecksums before every send.
                outputBuffer = new byte[14] { 0x04, 0x02, 0x31, 0x30, 0x1B, 0, 0, 0, 0, 0, 0, 0, 0, 0x03 };
            }

            private static byte NumberToByteChar(int value)
            {
                // Maps 0 to 9 onto '0' to '9' and 10 to 15 onto 'A' to 'F'. For example, 12 gives
                // 12 + 0x41 - 10 = 0x43, the letter C.
                if (value <= 9)
                    return (byte)(value + 0x30);
                else
                    return (byte)(value + 0x41 - 10);
            }

            /// <summary>
            /// Ustawienie obliczonych wartości sum kontrolnych do wysyłania ich do wagi
            /// </summary>
            /// <param name="seed">
            /// Znak odczytany z wiadomości zwrotnej podczas kalibracji wyliczący wartość sumy kontrolnej
            /// </param>
            /// <param name="pattern">
            /// Wartości startowe obliczające sumę kontrolną lub wartość korygującą
            /// </param>
            /// <param name="offset">
            /// Wartość offset oznacza pozycję w wysyłanym komunikacie od ktorej zaczynają się kolejne 4 znaki
            /// odpowiadające sumie kontrolnej
            /// </param>
            /// <param name="isCorrectionValue">
            /// Wartość która informuje czy podana znak i pattern ma byc potraktowana jako wartość sumy kontrolnej
            /// czy wartość do korekty wartości sumy kontrolnej
            /// </param>
            private void PlaceChecksum(byte seed, ushort pattern, int offset, bool isCorrectionValue)
            {
                // A seed character outside '0' to '9' and 'A' to 'Z' leaves the rotation at 0, so
                // the pattern is sent unrotated.
                int bitsToRotate = 0;
                if ((seed >= 0x30) && (seed <= 0x39))
                {
                    bitsToRotate = seed - 0x30;
                }

                if ((seed >= 0x41) && (seed <= 0x5a))
                {
                    bitsToRotate = seed - 0x37;
                }

                ushort checksum;
                if (!isCorrectionValue)
                {
                    // A 16-bit rotation: left for the checksum, right for the correction value.
                    // With a seed of '4', the pattern 0xABCD rotated left becomes 0xBCDA and
                    // rotated right becomes 0xDABC. With a rotation of 0, the second shift by 16
                    // gives 0 because the ushort is promoted to int, so the pattern is kept as it
                    // is.
                    checksum = (ushort)((pattern << bitsToRotate) | (pattern >> (0x10 - bitsToRotate)));
                }
                else
                {
                    checksum = (ushort)((pattern >> bitsToRotate) | (pattern << (0x10 - bitsToRotate)));
                }

                // Written as four uppercase hex characters, most significant first, so 0xBCDA is
                // sent as "BCDA".
                outputBuffer[offset + 0] = NumberToByteChar(checksum / 0x1000);
                outputBuffer[offset + 1] = NumberToByteChar((checksum / 0x100) % 0x10);
                outputBuffer[offset + 2] = NumberToByteChar((checksum / 0x10) % 0x10);
                outputBuffer[offset + 3] = NumberToByteChar(checksum % 0x10);
            }

            /// <summary>
            /// Metoda do ustawiania wartości sum kontrolnych w buforze
            /// </summary>
            public void SetChecksums(byte checksumSeed, byte correctionSeed)
            {
                // The first seed rotates the checksum pattern into bytes 5 to 8. The second seed
                // rotates the correction pattern the opposite way into bytes 9 to 12.
                PlaceChecksum(checksumSeed, StartCheksum, 5, false);
                PlaceChecksum(correctionSeed, StartCorrectionValue, 9, true);
            

            }
        }

        /// <summary>
        /// Klasa odczytująca wagę z wiadomości zwrotnej
        /// </summary>
        private class ScaleMsgRequestData : ScaleMessage
        {
            /// <summary>
            /// Metoda do inicjalizowania bufora z danymi do wysyłania
            /// </summary>
            public override void Init()
            {
                // A two-byte poll. The scale's whole answer arrives in the reply buffer.
                outputBuffer = new byte[2];
                outputBuffer[0] = 0x4;
                outputBuffer[1] = 0x5;
            }

            /// <summary>
            /// Zwraca odczytaną wagę z wiadomości zwrotnej
            /// </summary>
            /// <remarks>
            /// Metoda do uzyskania odczytanej wagi z wiadomości zwrotnej (transmitowane przez serwer wagi)
            /// </remarks>
            /// <returns>Zwraca wagę w gramach</returns>
            public int GetWeight()
            {
                // Reads bytes 6 to 10 as five ASCII digits, least significant at byte 10. The
                // digits "01250" give 1250. Non-digit bytes give meaningless values, and a reply
                // shorter than 11 bytes throws.
                int placeValue = 1;
                int result = 0;
                for (int i = 10; i >= 6; i--)
                {
                    result += (inputBuffer[i] - 0x30) * placeValue;
                    placeValue *= 10;
                }
                return result;
            }

            public int GetValue()
            {
                int placeValue = 1;
                int result = 0;
                // Same digit reading as GetWeight over bytes 19 to 24, so the reply must be at
                // least 25 bytes long.
                for (int i = FirstDigit; i >= LastDigit; i--)
                {
                    result += (inputBuffer[i] - 0x30) * placeValue;
                    placeValue *= 10;
                }
                return result;
            }
        }

        /// <summary>
        /// Klasa do uzyskiwania informacji o błędzie
        /// </summary>
        private class ScaleMsgStatus : ScaleMessage
        {
            /// <summary>
            /// Inicjalizacja wiadomości przekazanej do serwera wagi
            /// </summary>
            public override void Init()
            {
                // A fixed five-byte status request, so GetError always reads the reply to the
                // latest request.
                outputBuffer = new byte[5];
                outputBuffer[0] = 0x4;
                outputBuffer[1] = 0x02;
                outputBuffer[2] = 0x30;
                outputBuffer[3] = 0x38;
                outputBuffer[4] = 0x3;
            }

            /// <summary>
            /// Zwraca informację o błędzie
            /// </summary>
            /// <remarks>
            /// Na podstawie wiadomości zwrotnej wygenerowanej przez serwer wagi zwraca informację o wygenerowanym błędzie
            ///<par>
            /// 0x30,0x30 - no error
            ///</par>
            ///<par>
            /// 0x33,0x30 - below zero
            ///</par>
            ///<par>
            /// 0x33,0x31 - below limit weight
            ///</par>
            ///<par>
            /// 0x33,0x32 - above max limit weight
            ///</par>
            ///<par>
            /// 0x32,0x30 - weight has not change
            ///</par>
            ///<par>
            /// 0x32,0x31 - scale platform is used
            ///</par> 
            ///<par>
            /// 0x32 in other cases
            ///</par> 
            /// </remarks>
            /// <returns>Zwraca odpowiednią wartość wyliczeniową aby wskazać wykryty błąd</returns>
            public ScaleErrorCode GetError()
            {
                // No reply at all is the only case that gives CommunicationError before the code
                // bytes are examined. BeginWeighing gives up at once on that code.
                if (lastTalkByte == None)
                    return ScaleErrorCode.CommunicationError;

                // A reply that does not end in 0x03 holds no status code and is taken as no error.
                if (lastTalkByte != 0x03)
                    return ScaleErrorCode.NoError;

                // The status code lies in bytes 4 and 5, so any shorter reply cannot be
                // classified.
                if (inputBuffer.Length < 6)
                    return ScaleErrorCode.SpecificError;

                // Byte 4 selects the group and byte 5 the detail. A 0x33 group maps to a limit
                // error, while a 0x32 group maps to CommunicationError, ScalesNotZeroed or
                // SpecificError.
                if ((inputBuffer[4] == 0x30) && (inputBuffer[5] == 0x30))
                    return ScaleErrorCode.NoError; // no error
                if ((inputBuffer[4] == 0x33) && (inputBuffer[5] == 0x32))
                    return ScaleErrorCode.ExceededMaxValue; // above max limit weight
                if ((inputBuffer[4] == 0x33) && (inputBuffer[5] == 0x31))
                    return ScaleErrorCode.BelowMinValue; // below limit weight
                if ((inputBuffer[4] == 0x33) && (inputBuffer[5] == 0x30))
                    return ScaleErrorCode.BelowMinValue; // below zero
                if ((inputBuffer[4] == 0x32) && (inputBuffer[5] == 0x30))
                    return ScaleErrorCode.CommunicationError; // weight has not change
                if ((inputBuffer[4] == 0x32) && (inputBuffer[5] == 0x31))
                    return ScaleErrorCode.ScalesNotZeroed; // scale platform is used
                if (inputBuffer[4] == 0x32)                    // in other cases
                {
                    return ScaleErrorCode.SpecificError;
                }
                return ScaleErrorCode.SpecificError; // in other cases SpecificError
            }
        }

        /// <summary>
        /// Each message object is created once and reused, and keeps its last reply between calls.
        /// BeginWeighing reads the seeds for the next checksum round from those stored replies.
        /// </summary>
        private readonly ScaleMsgChecksums msgSums = new ScaleMsgChecksums();
        private readonly ScaleMsgStatus msgStatus = new ScaleMsgStatus();
        private readonly ScaleMsgSetPrice msgSetPrice = new ScaleMsgSetPrice();
        private readonly ScaleMsgRequestData msgReqData = new ScaleMsgRequestData();

        private SerialPort port;
        private bool isDisposed;
        private int savedWeight = None;
        /// <summary>
        /// Shared result of BeginWeighing and DoWeighing, returned by GetErrorCode.
        /// </summary>
        private ScaleErrorCode communicationError;
        private int minWeight = 40;
        private int maxWeight = 15000;

        private static readonly Decimal2 TooBigPrice = (Decimal2)10000.00m;
    }
}
