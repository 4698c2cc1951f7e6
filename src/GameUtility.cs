/*
 * Static helpers that reparent transforms, trim null-padded strings and turn objects into bytes
 * and back with BinaryFormatter.
 */
using System;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class GameUtility
{
    static public void Parent(Transform child, Transform parent)
    {
        Vector3 pos = child.localPosition;
        Quaternion rot = child.localRotation;
        Vector3 scale = child.localScale;

        // Assigning parent keeps the world pose by rewriting the local values. Restoring the saved
        // values keeps the old local pose under the new parent instead.
        child.parent = parent;

        child.localPosition = pos;
        child.localRotation = rot;
        child.localScale = scale;
    }

    static public string TrimString(string text)
    {
        // Cuts the text at the first '\0', so "ab\0\0" becomes "ab". Text with no '\0' is returned
        // unchanged.
        int index = text.IndexOf('\0');
        if (index >= 0 && index < text.Length)
        {
            return text.Substring(0, index);
        }
        return text;
    }

    static public byte[] ObjectToBytes(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);
            return ms.ToArray();
        }
    }

    static public object BytesToObject(byte[] Bytes)
    {
        using (MemoryStream memory = new MemoryStream(Bytes))
        {
            IFormatter formatter = new BinaryFormatter();
            return formatter.Deserialize(memory);
        }
    }
}
