/*
 * Checks product serial numbers and signed license data. A serial number is checked offline
 * against a fixed layout and a checksum that mixes in the product code. License data passes when a
 * base64 RSA signature over its concatenated values verifies with an embedded public key. It fails
 * if this assembly was linked more than ten days after the date in values[3].
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Reflection;
using System.Text;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    internal static class TechWriterLicenseManager
    {
        public const int CurrentVersion = 2;

        /// <summary>
        /// Checks the serial against the fixed product code and returns that code on success, or
        /// null otherwise.
        /// </summary>
        public static string ValidateSerialNumber(string serialNumber)
        {
            string code = "TECHWRITER";

            if (ValidateSerialNumber(code, serialNumber))
            {
                return code;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The layout is six groups of five characters with dashes at positions 5, 11, 17, 23 and
        /// 29, 35 characters in all; a null serial throws. The sum adds the byte of every non-dash
        /// character except the last two. It also adds one product code character for each non-dash
        /// position, until the code runs out.
        /// </summary>
        public static bool ValidateSerialNumber(string productCode, string serialNumber)
        {
            string legalCharacters = "23479ACEFQJKLXYZ";

            if (serialNumber.Length != 35)
            {
                return false;
            }

            int sum = 0;
            int count = 0;
            for (int i = 0; i < serialNumber.Length; i++)
            {
                string c = serialNumber.Substring(i, 1);

                if (i % 6 == 5)
                {
                    if (c != "-")
                    {
                        return false;
                    }

                    continue;
                }

                byte[] bytes = Encoding.UTF8.GetBytes(c);
                if (bytes.Length != 1)
                {
                    return false; // Not a one byte character
                }

                if (i < serialNumber.Length - 2)
                {
                    sum = sum + bytes[0];
                }

                if (count < productCode.Length)
                {
                    bytes = Encoding.UTF8.GetBytes(productCode.Substring(count, 1));
                    sum = sum + bytes[0];
                }

                if (legalCharacters.IndexOf(c) == -1)
                {
                    return false;
                }

                count++;
            }

            // The checksum is the sum modulo 256 written as two uppercase hex digits, with 0, 1,
            // 5, 6, 8, B and D replaced by Q, J, K, L, X, Y and Z. The untouched hex digits
            // together with these letters are exactly the legal characters. For example, a sum of
            // 432 gives 176, then "B0", then "XQ", which must match the serial's last two
            // characters.
            string checksumText = (sum % 256).ToString("X2");

            string oddNumbers = "01568BD";
            string oddLetters = "QJKLXYZ";

            for (int i = 0; i < 7; i++)
            {
                checksumText = checksumText.Replace(oddNumbers.Substring(i, 1), oddLetters.Substring(i, 1));
            }

            if (checksumText != serialNumber.Substring(serialNumber.Length - 2, 2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// values[3] is read as a date; if parsing or indexing fails, the release-date check is
        /// skipped rather than rejecting the data. key is the base64 signature. The values are
        /// joined in order without separators before SHA1 verification, so the signer must join
        /// them the same way. Any failure, including a malformed key, returns false.
        /// </summary>
        public static bool ValidateLicense(string key, List<string> values)
        {
            try
            {
                DateTime expiration = DateTime.Parse(values[3]).AddDays(10);
                DateTime release = RetrieveLinkerTimestamp();

                if (release > expiration)
                {
                    return false;
                }
            }
            catch (Exception)
            {
            }

            string Modulus = "mXB5r8OVlnZlhXZ3/7WeHBqFfkZV8sjBmG3p2XRPvbxcgFW6oabhwZoPbyQeRfmEvKjp2cbqX5V4PcO79y/ITyVVtl2oXn6xnOcp9diCaP/Y9++ygi030F3WiB55xIOkmUYQvejnTAIL6sUyU48QFplSv7NlcZVuqfQERe8ZhQi45YBd9EQKzfCglAFHk02k6rqw5u/p739qDynWhvomhi4EzFwnBhgomIOCvQ94yC1nAGbtpjAcqD5FA2dXaHINxMBm/A55LDUbExT9FVfmPbXVC/TfWsNUPpiZNszEpdKrQFHHrh+DY6ZsvjWnpeska+owI58FtFKHnMdze8WYBQ==";

            string Exponent = "AQAB";

            try
            {
                RSAParameters rsaKeyInfo = new RSAParameters();
                rsaKeyInfo.Modulus = Convert.FromBase64String(Modulus);
                rsaKeyInfo.Exponent = Convert.FromBase64String(Exponent);
                using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider())
                {
                    try
                    {
                        rsaProvider.ImportParameters(rsaKeyInfo);

                        StringBuilder sb = new StringBuilder();
                        foreach (string value in values)
                        {
                            sb.Append(value);
                        }

                        byte[] signature = Convert.FromBase64String(key);
                        byte[] message = Encoding.UTF8.GetBytes(sb.ToString());

                        return rsaProvider.VerifyData(message, "SHA1", signature);
                    }
                    finally
                    {
                        // Keeps the imported public key out of the persistent key container.
                        rsaProvider.PersistKeyInCsp = false;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the PE header offset stored at 0x3C in the calling assembly's file, then the COFF
        /// TimeDateStamp eight bytes past that offset, which counts seconds since 1970 in UTC. Only
        /// the whole hours of the local UTC offset are added. The header must lie within the first
        /// 2048 bytes that are read.
        /// </summary>
        private static DateTime RetrieveLinkerTimestamp()
        {
            string filePath = Assembly.GetCallingAssembly().Location;
            byte[] b = new byte[2048];
            System.IO.Stream s = null;

            try
            {
                s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            int i = System.BitConverter.ToInt32(b, 0x3C);
            int secondsSince1970 = System.BitConverter.ToInt32(b, i + 8);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(secondsSince1970);
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);
            return dt;
        }
    }
}
