/*
 * STAND-IN for UniCrypt, the cashier's qualified-key signing library (a native CAdES/DSTU crypto
 * DLL with token error codes), which cannot be had. It does no real cryptography. A "key file" is a
 * UTF-8 text file of NAME=, SURNAME=, GIVENNAME=, DRFO=, EDRPOU= lines (the certificate) and a
 * PASSWORD= line holding the SHA-256 hex of the key password. A "signed" message is the envelope
 *   "UCS1" | int32 cert length | cert | int32 data length | data | SHA-256(cert + data)
 * which VerifySign checks and unwraps. The fake tax service (stubs/FiscalServer) uses the same
 * envelope. Results are CryptErrors codes, 0 meaning success.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CashRegister.Core
{
    public class UAExtCertInfo
    {
        public string Name { get; set; }
        public string Surname { get; set; }
        public string GivenName { get; set; }
        public string DRFO { get; set; }
        public string EDRPOU { get; set; }
    }

    internal class UACertKey
    {
        public byte[] Cert { get; set; }
        public byte[] Key { get; set; }
        public string Pass { get; set; }
        public UAExtCertInfo CertInfo { get; set; }
    }

    internal static class UniCrypt
    {
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("UCS1");

        public static string DataPath { get; private set; }

        public static UACertKey CurrentCert { get; set; }

        public static void Init(string dataPath)
        {
            if (!Directory.Exists(dataPath)) throw new UniCryptException((int)CryptErrors.CRYPT_DLL_NOT_LOADED);
            DataPath = dataPath;
        }

        /// <summary>
        /// Reads a key file and checks its password; on success CurrentCert is set.
        /// </summary>
        public static int ReadKey(string file, string pass)
        {
            if (!File.Exists(file)) return (int)CryptErrors.CRYPT_SK_CORRUPT;
            var lines = File.ReadAllLines(file, Encoding.UTF8).Where(l => l.Contains("=")).ToList();
            var hash = lines.Where(l => l.StartsWith("PASSWORD=")).Select(l => l.Substring(9).Trim()).FirstOrDefault();
            if (hash == null) return (int)CryptErrors.CRYPT_SK_CORRUPT;
            if (!string.Equals(hash, Sha256Hex(pass ?? ""), StringComparison.OrdinalIgnoreCase)) return (int)CryptErrors.CRYPT_BAD_PASSWORD;
            var cert = string.Join("\n", lines.Where(l => !l.StartsWith("PASSWORD=")));
            var info = ParseCert(Encoding.UTF8.GetBytes(cert));
            if (string.IsNullOrEmpty(info.Name)) return (int)CryptErrors.CRYPT_BAD_CERT;
            CurrentCert = new UACertKey { Cert = Encoding.UTF8.GetBytes(cert), Key = File.ReadAllBytes(file), Pass = pass, CertInfo = info };
            return 0;
        }

        public static int MakeFirstSign(byte[] data, byte[] cert, byte[] key, string pass, out byte[] signed)
        {
            signed = null;
            if (data == null || data.Length == 0) return (int)CryptErrors.CRYPT_BUFFER_EMPTY;
            if (cert == null || cert.Length == 0) return (int)CryptErrors.CRYPT_BAD_CERT;
            if (key == null || key.Length == 0) return (int)CryptErrors.CRYPT_SK_CORRUPT;
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms))
            {
                w.Write(Magic);
                w.Write(cert.Length); w.Write(cert);
                w.Write(data.Length); w.Write(data);
                // MakeFirstSign only checks that the key is present and never uses the key or the
                // password. Its trailing digest is a plain SHA-256 of cert and data, whereas a
                // CAdES signature is computed with the signer's private key.
                w.Write(Digest(cert, data));
                w.Flush();
                signed = ms.ToArray();
            }
            return 0;
        }

        public static int VerifySign(byte[] signed, out byte[] data)
        {
            return VerifySign(signed, out data, out UAExtCertInfo signer);
        }

        public static int VerifySign(byte[] signed, out byte[] data, out UAExtCertInfo signer)
        {
            data = null;
            signer = null;
            if (signed == null || signed.Length == 0) return (int)CryptErrors.CRYPT_BUFFER_EMPTY;
            try
            {
                using (var r = new BinaryReader(new MemoryStream(signed)))
                {
                    if (!r.ReadBytes(4).SequenceEqual(Magic)) return (int)CryptErrors.USC_BAD_BUFFER;
                    var cert = r.ReadBytes(r.ReadInt32());
                    var body = r.ReadBytes(r.ReadInt32());
                    // Verification only recomputes the SHA-256 of the embedded cert and data. It
                    // checks no private-key signature and no certificate validity, both of which a
                    // CAdES verification does.
                    if (!r.ReadBytes(32).SequenceEqual(Digest(cert, body))) return (int)CryptErrors.CRYPT_BAD_SIGN;
                    data = body;
                    signer = ParseCert(cert);
                }
            }
            catch (Exception)
            {
                return (int)CryptErrors.USC_BUFFER_CORRUPT;
            }
            return 0;
        }

        private static UAExtCertInfo ParseCert(byte[] cert)
        {
            var info = new UAExtCertInfo();
            foreach (var l in Encoding.UTF8.GetString(cert).Split('\n'))
            {
                int i = l.IndexOf('=');
                if (i < 0) continue;
                var v = l.Substring(i + 1).Trim();
                switch (l.Substring(0, i).Trim())
                {
                    case "NAME": info.Name = v; break;
                    case "SURNAME": info.Surname = v; break;
                    case "GIVENNAME": info.GivenName = v; break;
                    case "DRFO": info.DRFO = v; break;
                    case "EDRPOU": info.EDRPOU = v; break;
                }
            }
            return info;
        }

        private static byte[] Digest(byte[] cert, byte[] data)
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(cert.Concat(data).ToArray());
        }

        private static string Sha256Hex(string s)
        {
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "");
        }
    }
}
