/*
 * Reversible text encoding. Encrypt XORs each character's ASCII byte with the matching byte of
 * Key, which repeats cyclically, and writes the result as two uppercase hex digits. Decrypt reads
 * the hex pairs back and XORs them with the same key positions, so the encoded text is twice as
 * long as the input.
 */
using System;
using System.Globalization;
using System.Text;

namespace BewerbungAddin
{
    public static class Crypto
    {
        private const string Key = "<CRYPTO_KEY>";

        /// <summary>
        /// Verschlüsselt übergebenen String mittels Schlüssel.
        /// </summary>
        /// <param name="value">Zu verschlüsselnder String</param>
        /// <returns>Verschlüsselter String</returns>
        public static string Encrypt(string value)
        {
            int k = -1;
            string crypt = "";

            try
            {
                // A null value skips the loop and yields ""; Encoding.ASCII turns characters
                // outside ASCII into '?', so they do not come back unchanged.
                for (int i = 0; value != null && i < value.Length; i++)
                {
                    k++;
                    if (k == Key.Length)
                    {
                        k = 0;
                    }

                    // k wraps to 0 at Key.Length, so character i uses key byte i mod Key.Length.
                    byte key = Encoding.ASCII.GetBytes(Key.Substring(k, 1))[0];
                    byte s = Encoding.ASCII.GetBytes(value.Substring(i, 1))[0];

                    // "X" prints single digits without padding, so 0x41 ^ 0x4B = 0x0A prints "A"
                    // and is padded to "0A".
                    string r = ((byte)(s ^ key)).ToString("X");
                    if (r.Length < 2)
                        r = "0" + r;

                    crypt = crypt + r;
                }
            }
            catch
            {
                crypt = "";
            }

            return crypt;
        }

        /// <summary>
        /// Entschlüsselt übergebenen String mittels Schlüssel.
        /// </summary>
        /// <param name="crypt">Zu entschlüsselnder String</param>
        /// <returns>Entschlüsselter String</returns>
        public static string Decrypt(string crypt)
        {
            int k = -1;
            string value = null;

            try
            {
                for (int i = 0; i < crypt.Length; i++)
                {
                    k = k + 1;
                    if (k == Key.Length)
                    {
                        k = 0;
                    }

                    byte key = Encoding.ASCII.GetBytes(Key.Substring(k, 1))[0];

                    // The integer division drops a trailing odd digit: a length of 5 allows 2
                    // pairs, so the loop breaks at i = 2.
                    if (i + 1 > crypt.Length / 2)
                        break;

                    // (i + 1) * 2 - 2 equals 2i, the start of the i-th hex pair.
                    string s = crypt.Substring((i + 1) * 2 - 2, 2);
                    byte z = (byte)(byte.Parse(s, NumberStyles.HexNumber) ^ key);

                    value = value + Convert.ToChar(z);
                }
            }
            catch
            {
                // Null input or a pair that is not hex ends here with an empty result.
                value = "";
            }

            return value;
        }
    }
}
