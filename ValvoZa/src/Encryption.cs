using System;
using System.IO;
using System.Security.Cryptography;

namespace ValvoZa
{
	/// <summary>
	/// Encryption utility class (according to "Jallenia Interface VX320/585 Description v1.07".pdf).
	/// </summary>
	internal abstract class Encryption
	{
		internal static byte[] CreateCryptographicKey(int fieldCode, byte opCode, byte posNumber, short packetNumber)
		{
			byte[] key = new byte[16];

			// 0 local rule
			byte[] temp = BitConverter.GetBytes((byte) (opCode * 214 & 0xFF));
			Array.Copy(temp, 0, key, 0, 1);

			// 1 remote rule
			temp = BitConverter.GetBytes((short) (packetNumber * 1217 & 0xFFFF));
			Array.Copy(temp, 0, key, 1, 2);

			// 12 local rule
			temp = BitConverter.GetBytes(fieldCode);
			Array.Copy(temp, 0, key, 3, 4);

			// 02 remote rule
			temp = BitConverter.GetBytes((byte) (posNumber * 142 & 0xFF));
			Array.Copy(temp, 0, key, 7, 1);

			// 15 local rule
			temp = BitConverter.GetBytes((short) (packetNumber * 2783 & 0xFFFF));
			Array.Copy(temp, 0, key, 8, 2);

			// 0 local rule + means conversion between byte and int on [8] index in table
			temp = BitConverter.GetBytes((byte) (opCode * 145 & 0xFF));
			Array.Copy(temp, 0, key, 10, 1);

			// 5 local rule
			temp = BitConverter.GetBytes(fieldCode);
			Array.Copy(temp, 0, key, 11, 4);

			// 2 remote rule + means conversion between byte and int on [8] index in table
			int x = posNumber * 278 & 0xFF;
			temp = BitConverter.GetBytes(x);
			Array.Copy(temp, 0, key, 15, 1);

			ExchangeByteArrayValues(key, 2, 9);
			ExchangeByteArrayValues(key, 4, 13);
			ExchangeByteArrayValues(key, 7, 11);
			ExchangeByteArrayValues(key, 10, 15);

			for (int i = 0; i < key.Length; i++)
			{
				// if is zero, then copy index value
				if (key[i] == 0)
				{
					key[i] = (byte)i;
				}
				if (i < key.Length - 2)
				{
					key[i] = (byte)((key[i]*5 + key[i + 2]*3 + i*2 + x) & 0xFF);
					x ^= key[i];
				}
				
				// skip first 3 values
				if (i >= 3)
				{
					key[i] = (byte)((key[i]*3 + key[i - 3]*3 + i*3 + x) & 0xFF);
					x ^= key[i];
				}
			}

			return key;
		}

		public static byte[] EncryptField(byte[] key, byte[] input)
		{
			MemoryStream ms = new MemoryStream();

			TripleDESCryptoServiceProvider des3 = new TripleDESCryptoServiceProvider();
			des3.Mode = CipherMode.ECB;
			des3.Key = key;
			des3.Padding = PaddingMode.None;

			ICryptoTransform encryptor = des3.CreateEncryptor();
			CryptoStream encryptStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
			encryptStream.Write(input, 0, input.Length);
			
			// pads input stream to multiple of 8 bytes
			int padt = input.Length % 8;
			if(padt!=0)
				encryptStream.Write(new byte[8],0,8-padt);

			encryptStream.Flush();
			encryptStream.Close();

			ms.Close();

			return ms.ToArray();
		}

		public static byte[] DecryptField(byte[] key, byte[] input)
		{
			MemoryStream ms = new MemoryStream();

			ms.Write(input, 0, input.Length);

			// set data
			TripleDESCryptoServiceProvider des3 = new TripleDESCryptoServiceProvider();
			des3.Mode = CipherMode.ECB;
			des3.Key = key;
			des3.Padding = PaddingMode.None;
			
			// pads string to multiple of 8 bytes
			if(input.Length<8)
				ms.SetLength(8);
			else
				ms.SetLength(input.Length + (8 - input.Length%8));

			// set decryption to read, to have the end of stream event
			ICryptoTransform decryptor = des3.CreateDecryptor();
			ms.Position = 0;
			CryptoStream decryptStream = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);

			decryptStream.Flush();
			BinaryReader sr = new BinaryReader(decryptStream);

			byte[] output = sr.ReadBytes(input.Length);
			
			decryptStream.Close();

			ms.Close();

			return output;
		}

		public static byte[] EncryptField(byte[] key, IJalleniaMaskedData data)
		{
			MemoryStream ms = new MemoryStream();

			TripleDESCryptoServiceProvider des3 = new TripleDESCryptoServiceProvider();
			des3.Mode = CipherMode.ECB;
			des3.Key = key;
			des3.Padding = PaddingMode.None;

			ICryptoTransform encryptor = des3.CreateEncryptor();
			CryptoStream encryptStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
			data.WriteTo(encryptStream, encryptor.InputBlockSize);
			
			// pads input stream to multiple of 8 bytes
			int padt = data.Length % 8;
			if(data.Length != 8)
				encryptStream.Write(new byte[8], 0, 8-padt);

			encryptStream.Flush();
			encryptStream.Close();

			ms.Close();

			return ms.ToArray();
		}
		

		public static void DecryptField(byte[] key, byte[] input, IJalleniaMaskedData output)
		{
			MemoryStream ms = new MemoryStream();

			ms.Write(input, 0, input.Length);

			// set data
			TripleDESCryptoServiceProvider des3 = new TripleDESCryptoServiceProvider();
			des3.Mode = CipherMode.ECB;
			des3.Key = key;
			des3.Padding = PaddingMode.None;
			
			// pads string to multiple of 8 bytes
			if(input.Length<8)
				ms.SetLength(8);
			else
				ms.SetLength(input.Length + (8 - input.Length%8));

			// set decryption to read, to have the end of stream event
			ICryptoTransform decryptor = des3.CreateDecryptor();
			ms.Position = 0;
			CryptoStream decryptStream = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);

			decryptStream.Flush();
			BinaryReader sr = new BinaryReader(decryptStream);

			Random rand = new Random();
			for (int i = 0; i < input.Length; i++)
			{
				byte[] b = sr.ReadBytes(1);
				if(b.Length>0)
					output[output.Length++] = b[0];
				int y = rand.Next(10);
				for (int j=0;j<y;j++) output.GetEmptyBytes(1);
			}

			decryptStream.Close();

			ms.Close();
		}

		private static void ExchangeByteArrayValues(byte[] table, int index1, int index2)
		{
			byte temp = table[index1];
			table[index1] = table[index2];
			table[index2] = temp;
		}
	}
}
