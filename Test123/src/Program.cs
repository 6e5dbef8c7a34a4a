/*
 * Reads one barcode scan from a serial port and works out how many non-digit bytes the scanner
 * puts before and after the digits. Main asks for the port settings, opens the port, and reads one
 * burst of bytes. It prints that burst and passes it to ParseCode. If the repeat value is nonzero,
 * it scans again.
 */
using System;
using System.IO.Ports;

namespace Test123 
{
	class Program
	{
		static void Main(string[] args)
		{
			Console.WriteLine("BCDetect");
			Console.WriteLine("wykrywanie prefiksu i suffiksu skanera kodów kreskowych");
			Console.WriteLine("--------------------------------------------------------");
			Console.WriteLine("Pomoc: ");
			Console.WriteLine("wartości parzystości: 0=brak, 1=nieparzyste, 2=parzyste");
			Console.WriteLine("wartości bitów stopu: 0=zero, 1=jeden, 2=dwa, 3=półtorej");
			Console.WriteLine("========================================================");

			string portName = GetString("Podaj port [pusty=COM1]: ", "COM1");
			int baudRate = GetInt32("Podaj prędkość [9600]  : ", 9600);
			int dataBits = GetInt32("Podaj bity danych [7]  : ", 7);
			int parity   = GetInt32("Podaj parzystość [2]   : ", 2);
			int stopBits = GetInt32("Podaj bity stopu [1]   : ", 1);
			int loop     = GetInt32("Czy powtarzać [0]      : ", 0);

			// Instantiate the communications port
			SerialPort port = new SerialPort(portName);

			// Change the port's settings
			port.BaudRate = baudRate;
			port.DataBits = dataBits;
			port.Parity = (Parity) parity;
			port.StopBits = (StopBits) stopBits;
			port.RtsEnable = true;
			port.ReadTimeout = 100;

			// Open the port
			port.Open();

			Console.WriteLine("Skanuj kod...");

			do
			{
				Console.WriteLine("===");
				
				//Read buffer of 1 kb
                byte[] buffer = new byte[1024];
                // i counts stored bytes. The timeout stays at MaxValue until the first byte
                // arrives, so the wait for a scan has no limit.
                int i = 0;
                bool started = false;
                DateTime timeout = DateTime.MaxValue;
                
				// Before the first byte, this condition is true whatever the time or buffer fill.
				// After it, reading ends 0.5 s after that byte, or when the buffer is full.
				while (started == false || timeout > DateTime.UtcNow && i < buffer.Length)
				{
					try
					{
						// With ReadTimeout at 100 ms, an idle port throws here. The catch below
						// swallows it and the loop polls again.
						int r = port.ReadByte();
						if (r >= 0)
						{
							if (started == false)
							{
								started = true;
								timeout = DateTime.UtcNow.AddSeconds(0.5);
							}
							buffer[i++] = (byte) r;
						}
						else
						{
							break;
						}
					}
					catch (Exception ex)
                    {                        //Timeout
                    }
				}

				// A full buffer means the scan may have been cut off, so the program exits without
				// parsing.
				if (i == buffer.Length)
				{
					Console.WriteLine("Błąd! Zbyt długi kod!");
                    return;
				}
                
				//Print block
				for (int k = 0; k < i; k++)
				{
                    byte b = buffer[k];
                    // Printable ASCII is shown as is. Control bytes such as CR 13 appear as <13>.
                    if (b >= 32 && b < 127)
                        Console.Write((char)b);
                    else
                        Console.Write(string.Format("<{0}>", b));
                }
				Console.WriteLine();
				Console.WriteLine();

				//Parse block
                ParseCode(buffer, i);

				
			} while (loop != 0);

	        Console.ReadKey();
        }

        /// <summary>
        /// front counts leading non-digits. back first finds the last digit's index, then becomes
        /// the trailing count. For "&lt;2&gt;123&lt;13&gt;" (length 5), front=1 and back=5-1-3=1.
        /// With no digits, front+back reaches length and the error branch runs.
        /// </summary>
        private static void ParseCode(byte[] buffer, int length)
        {
	        int front = 0;
	        while (front < length && !Char.IsDigit((char) buffer[front])) front++;
	        int back = length - 1;
	        while (back >= 0 && !Char.IsDigit((char) buffer[back])) back--;
			back = length - 1 - back;

			//Print parts
	        if (front + back < length)
	        {
				Console.WriteLine("Prefix count: " + front);
				Console.WriteLine("Suffix count: " + back);
				// The stop byte is taken to be the last byte received.
				Console.WriteLine("Stop byte:    " + buffer[length-1]);
	        }
	        else
	        {
		        Console.WriteLine("Błąd! Nie można wykryć prefiksu/suffiksu w podanym kodzie!");
	        }
        }

        private static int GetInt32(string label, int defaultValue)
        {
	        while (true)
	        {
				try
				{
					string value = GetString(label, null);
					// Empty input gives the default. Text that isn't a number throws, and the user
					// is asked again.
					if (value == null) return defaultValue;
					return Int32.Parse(value);
				}
				catch (Exception)
				{
					//Ignore invalid input
					continue;
				}
	        }
        }

        private static string GetString(string label, string defaultValue)
        {
	        Console.Write(label);
	        string result = Console.ReadLine();
	        if (String.IsNullOrEmpty(result)) return defaultValue;
	        else return result;
        }
    }
}
