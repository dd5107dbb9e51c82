/*
 * String encoder: encode XORs the text with KEY, trims it, and turns the UTF-8 bytes into Base64;
 * decode runs those steps in reverse. XOR with the same key undoes itself, so one xorMessage
 * serves both directions.
 */
using UnityEngine;
using System;
using System.Text;

public class EncryptManager
{
    private static EncryptManager instance;

    public const string KEY = "com.chicken.shooter.space.defense";
    public static string decode(string text)
    {
        byte[] plainTextBytes = Convert.FromBase64String(text);
        string encodedText;
        // Trim runs after the XOR, so characters that decode to whitespace at either end are
        // dropped.
        encodedText = xorMessage(Encoding.UTF8.GetString(plainTextBytes)).Trim();
        return encodedText;
    }

    public static string encode(string text)
    {
        byte[] plainTextBytes = Encoding.UTF8.GetBytes(xorMessage(text).Trim());
        string encodedText = Convert.ToBase64String(plainTextBytes);
        return encodedText;
    }
    private static string xorMessage(string message)
    {
        try
        {
            if (message == null)
                return null;
            char[] key = KEY.ToCharArray();
            char[] mes = message.ToCharArray();
            int mesLen = mes.Length;
            int keyLen = key.Length;
            char[] newmes = new char[mesLen];
            for (int i = 0; i < mesLen; ++i)
            {
                // Character i is combined with key character i modulo the key length, so the key
                // repeats over longer messages. Any exception makes the method return null.
                newmes[i] = (char)(mes[i] ^ key[i % keyLen]);
            }
            mes = null;
            key = null;
            return new string(newmes);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
