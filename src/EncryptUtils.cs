/*
 * The symmetric encoding of the saved user data. symmetry_Encode XORs the text's UTF-8 bytes with
 * the key's UTF-8 bytes, repeating the key, and returns the result as Base64. symmetry_Decode is
 * the exact inverse.
 */
using System;
using System.Text;

public class EncryptUtils
{
    public static string symmetry_Encode(string str, string key)
    {
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(str), Encoding.UTF8.GetBytes(key)));
    }

    public static string symmetry_Decode(string str, string key)
    {
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(str), Encoding.UTF8.GetBytes(key)));
    }

    private static byte[] Xor(byte[] data, byte[] key)
    {
        byte[] result = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            result[i] = (byte)(data[i] ^ key[i % key.Length]);
        }
        return result;
    }
}
