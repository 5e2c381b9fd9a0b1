/*
 * Checks that CryptLib round-trips text, gives a fixed cipher text and refuses a key or IV of the
 * wrong length.
 */
using System;
using Garnelia.Encryption;
using Xunit;

namespace MyDVDApp.Tests
{
    public class CryptLibTests
    {
        private const string Key = "0123456789abcdefghijklmn";
        private const string IV = "12345678";

        [Fact]
        public void EncryptsAndDecryptsUnicodeAndAsciiText()
        {
            CryptLib crypt = new CryptLib(Key, IV);

            string secret = crypt.Encrypt("Grüße, DVD");
            Assert.NotEqual("Grüße, DVD", secret);
            Assert.Equal("Grüße, DVD", crypt.Decrypt(secret));

#pragma warning disable 618
            // The NonUnicode pair is marked obsolete, so warning 618 is silenced around this call.
            Assert.Equal("user@example.com", crypt.DecryptNonUnicode(crypt.EncryptNonUnicode("user@example.com")));
#pragma warning restore 618
        }

        [Fact]
        public void GivesTheKnownCipherTextOfTheReadmeExample()
        {
            // Pins the exact output for a fixed key, IV and text, so a change in how text becomes
            // cipher text fails here even when round trips still pass.
            Assert.Equal("OjCFGBNgKwv1FbPwxZJH3A==", new CryptLib(Key, IV).Encrypt("text"));
        }

        [Fact]
        public void RefusesKeyOrIVOfWrongLength()
        {
            // A 5-character key and a 7-character IV give ArgumentException, while an empty IV
            // gives ArgumentNullException naming IV.
            Assert.Throws<ArgumentException>(() => new CryptLib("short", IV));
            Assert.Throws<ArgumentException>(() => new CryptLib(Key, "1234567"));
            Assert.Equal("IV", Assert.Throws<ArgumentNullException>(() => new CryptLib(Key, "")).ParamName);
        }
    }
}
