/*
 * Converts strings to and from Base64 text with DES in ECB mode, PKCS7 padding and a key taken
 * from the ASCII bytes of one static string. Decrypt reverses Encrypt: both build the same
 * provider setup and both use Encoding.Default for the plaintext bytes, so the two encodings must
 * stay the same for a round trip to give back the original text.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class Crypto
{
    /// <summary>
    /// Both methods read this key, so changing it makes text that was encrypted earlier
    /// undecryptable.
    /// </summary>
    private static string encryptKey = "CHANGEME";

    public static string Decrypt(string encryptedString)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;
        // DES takes an 8-byte key, so the ASCII form of the key string has to be exactly that
        // long.
        des.Key = Encoding.ASCII.GetBytes(encryptKey);

        // The Base64 input is decoded first, and the StreamReader then pulls decrypted bytes
        // through the CryptoStream until it reaches the end of the data.
        using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(encryptedString)))
        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(), CryptoStreamMode.Read))
        using (StreamReader streamReader = new StreamReader(cryptoStream, Encoding.Default))
        {
            return streamReader.ReadToEnd();
        }
    }

    public static string Encrypt(string decryptedString)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;
        des.Key = Encoding.ASCII.GetBytes(encryptKey);

        using (MemoryStream memoryStream = new MemoryStream())
        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(), CryptoStreamMode.Write))
        {
            byte[] bytes = Encoding.Default.GetBytes(decryptedString);
            cryptoStream.Write(bytes, 0, bytes.Length);
            // FlushFinalBlock writes the padded last block, and the memory stream is read only
            // after it so the Base64 output includes that block.
            cryptoStream.FlushFinalBlock();
            return Convert.ToBase64String(memoryStream.ToArray());
        }
    }
}
