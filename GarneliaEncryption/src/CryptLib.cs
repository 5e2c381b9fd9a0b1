/*
 * Encrypts and decrypts strings with Triple DES, returning the ciphertext as Base64. The
 * constructor fixes the key and IV and builds one encryptor and one decryptor, which every method
 * reuses. Text becomes bytes as UTF-16 or ASCII, so a string must be decrypted with the method
 * that matches the encoding used to encrypt it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Garnelia.Encryption
{
  public class CryptLib
  {
    private ICryptoTransform encryptor;
    private ICryptoTransform decryptor;

    public CryptLib(string encryptionKey, string initializationVector)
    {
      if (String.IsNullOrEmpty(encryptionKey))
        throw new ArgumentNullException("encryptionKey", "'encryptionKey' parameter cannot be null.");
      if (String.IsNullOrEmpty(initializationVector))
        throw new ArgumentNullException("IV", "'IV' parameter cannot be null or empty.");

      // Length counts characters, and ASCII gives one byte per character, so 24 characters make
      // the 24-byte key and 8 make the 8-byte IV.
      if (encryptionKey.Length < 24 || encryptionKey.Length > 24)
        throw new ArgumentException("Encryption key must be exactly 24 characters of ASCII text (24 bytes)");
      if (initializationVector.Length < 8 || initializationVector.Length > 8)
        throw new ArgumentException("Init. vector must be exactly 8 characters of ASCII text (8 bytes)");

      TripleDESCryptoServiceProvider crypt = new TripleDESCryptoServiceProvider();

      crypt.Key = System.Text.Encoding.ASCII.GetBytes(encryptionKey);
      crypt.IV = System.Text.Encoding.ASCII.GetBytes(initializationVector);

      decryptor = crypt.CreateDecryptor();
      encryptor = crypt.CreateEncryptor();
    }

    public string Encrypt(string textToEncryptandBase64)
    {
      // Supports Unicode
      byte[] bytesToEncrypt = System.Text.Encoding.Unicode.GetBytes(textToEncryptandBase64);

      // UTF-16 uses two bytes per character, so "abc" gives 6 bytes. These are padded to one
      // 8-byte block, which becomes 12 Base64 characters.
      return Convert.ToBase64String(encryptor.TransformFinalBlock(bytesToEncrypt, 0, bytesToEncrypt.Length));
    }

    public string EncryptNonUnicode(string textToEncryptandBase64)
    {
      // supports ASCII
      byte[] bytesToEncrypt = System.Text.Encoding.ASCII.GetBytes(textToEncryptandBase64);

      return Convert.ToBase64String(encryptor.TransformFinalBlock(bytesToEncrypt, 0, bytesToEncrypt.Length));
    }

    public string Decrypt(string base64TextToDecrypt)
    {
      byte[] bytesToDecrypt = Convert.FromBase64String(base64TextToDecrypt);

      // The bytes are read back as UTF-16, so this only round-trips output from Encrypt.
      return Encoding.Unicode.GetString(decryptor.TransformFinalBlock(bytesToDecrypt, 0, bytesToDecrypt.Length));
    }

    /// <summary>
    /// Used only for decrypting email address from installer where support for Unicode not possible at this time. (11/18/2011)
    /// </summary>
    [Obsolete("Used only for decrypting email address from installer where support for Unicode not possible at this time. (11/18/2011)")]
    public string DecryptNonUnicode(string base64TextToDecrypt)
    {
      byte[] bytesToDecrypt = Convert.FromBase64String(base64TextToDecrypt);
      // Pairs with EncryptNonUnicode, reading the decrypted bytes as ASCII.
      return Encoding.ASCII.GetString(decryptor.TransformFinalBlock(bytesToDecrypt, 0, bytesToDecrypt.Length));
    }
  }
}
