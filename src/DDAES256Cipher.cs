/*
 * Encrypts and decrypts strings with AES in CBC mode with PKCS7 padding, turning text into UTF-8
 * bytes and ciphertext into Base64. Both entry points build their Aes object through Create and
 * dispose it after a single TransformFinalBlock call.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES 암호화 (CBC, PKCS7, 키 문자열의 UTF-8 바이트가 키이고 그 앞 16바이트가 IV, 결과는 Base64)
/// </summary>
public static class DDAES256Cipher
{
    public static string AES_encrypt(string plainText, string key)
    {
        using (Aes aes = Create(key))
        {
            byte[] plain = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
        }
    }

    public static string AES_decrypt(string cipherText, string key)
    {
        using (Aes aes = Create(key))
        {
            byte[] cipher = Convert.FromBase64String(cipherText);
            return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
        }
    }

    private static Aes Create(string key)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        // The key string's UTF-8 length must be 16, 24 or 32 bytes or this assignment throws; the
        // IV then reuses the first 16 of those bytes.
        aes.Key = keyBytes;
        aes.IV = new ArraySegment<byte>(keyBytes, 0, 16).ToArray();
        return aes;
    }
}
