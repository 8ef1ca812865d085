/*
 * Encrypts and decrypts strings by shifting each character's code by the matching character of a
 * repeating key. The key's code is added to encrypt and subtracted to decrypt.
 */
using System;
using System.Linq;

namespace Assets.Script.Domain {
    public class Crypto {
        private string key = "PLACEHOLDER_KEY";
        private string Shift(string text, int sign) {
            char[] charKey = key.ToArray();
            char[] charText = text.ToArray();
            // Position x uses key character x modulo the key length, so the key repeats along the
            // text.
            return new String(Enumerable.Range(0, text.Length).Select(x => (char)(charText[x] + sign * charKey[x % key.Length])).ToArray());
        }

        public string Encrypt(string text) {
            return Shift(text, 1);
        }

        public string Decrypt(string text) {
            return Shift(text, -1);
        }
    }
}
