/*
 * Stores arrays and Vector3 values in PlayerPrefs as single strings. Numbers and bools are joined
 * with '|', and strings with a chosen separator that defaults to a newline. Set methods return
 * false for an empty array or a failing write. Get methods return an empty array when the key is
 * absent, and the overloads with defaults return defaultSize copies of defaultValue instead.
 */
using UnityEngine;
using System;
using System.Text;

public static class PlayerPrefsX
{
    public static bool SetVector3(string key, Vector3 vector)
    {
        // For example, (1, 2.5, 3) is stored as "1|2.5|3" in the current culture's number format.
        return SetFloatArray(key, new[] { vector.x, vector.y, vector.z });
    }

    public static Vector3 GetVector3(string key)
    {
        var array = GetFloatArray(key);

        // A missing key or fewer than three stored values gives Vector3.zero. Values past the
        // third are ignored.
        if (array.Length < 3)
        {
            return Vector3.zero;
        }

        return new Vector3(array[0], array[1], array[2]);
    }

    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        // An empty array writes nothing and leaves any earlier value under the key as it was.
        if (boolArray.Length == 0) return false;

        var sb = new StringBuilder();

        // Every item but the last gets a trailing '|', so n items produce n-1 separators.
        for (int i = 0; i < boolArray.Length - 1; i++)
        {
            // A bool is written as True or False, the forms Convert.ToBoolean reads back.
            sb.Append(boolArray[i]).Append("|");
        }

        sb.Append(boolArray[boolArray.Length - 1]);

        try
        {
            // Nothing here calls PlayerPrefs.Save, so the value stays in PlayerPrefs until Unity
            // writes it out.
            PlayerPrefs.SetString(key, sb.ToString());
        }
        catch (Exception)
        {
            // A write that throws is reported as false instead of being passed on.
            return false;
        }

        return true;
    }

    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            var tempStringArray = PlayerPrefs.GetString(key).Split('|');
            var boolArray = new bool[tempStringArray.Length];
            for (int i = 0; i < tempStringArray.Length; i++)
            {
                // Pieces are parsed without checks, so a key holding something other than a bool
                // list, such as one written by SetIntArray, throws a FormatException.
                boolArray[i] = Convert.ToBoolean(tempStringArray[i]);
            }
            return boolArray;
        }
        return new bool[] { };
    }

    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Defaults apply only when the key is absent. A present key returns its stored length
            // whatever defaultSize is.
            return GetBoolArray(key);
        }
        var boolArray = new bool[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            boolArray[i] = defaultValue;
        }
        return boolArray;
    }

    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
        {
            return false;
        }

        var sb = new StringBuilder();

        for (int i = 0; i < intArray.Length - 1; i++)
        {
            sb.Append(intArray[i]).Append("|");
        }

        sb.Append(intArray[intArray.Length - 1]);

        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            var tempStringArray = PlayerPrefs.GetString(key).Split('|');
            var intArray = new int[tempStringArray.Length];
            for (int i = 0; i < tempStringArray.Length; i++)
            {
                // Convert.ToInt32 parses with the current culture, as the numbers were appended.
                intArray[i] = Convert.ToInt32(tempStringArray[i]);
            }
            return intArray;
        }
        return new int[] { };
    }

    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        var intArray = new int[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            intArray[i] = defaultValue;
        }
        return intArray;
    }

    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }

        var sb = new StringBuilder();

        for (int i = 0; i < floatArray.Length - 1; i++)
        {
            // Floats are written and later parsed with the current culture, so a value reads back
            // as written only if the culture is the same at both times.
            sb.Append(floatArray[i]).Append("|");
        }

        sb.Append(floatArray[floatArray.Length - 1]);

        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            var tempStringArray = PlayerPrefs.GetString(key).Split('|');
            var floatArray = new float[tempStringArray.Length];
            for (int i = 0; i < tempStringArray.Length; i++)
            {
                floatArray[i] = Convert.ToSingle(tempStringArray[i]);
            }
            return floatArray;
        }
        return new float[] { };
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        var floatArray = new float[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            floatArray[i] = defaultValue;
        }
        return floatArray;
    }

    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        if (stringArray.Length == 0)
        {
            return false;
        }

        try
        {
            // string.Join puts the separator between items. An item that itself contains the
            // separator comes back split into extra items.
            PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // Without an explicit separator, strings are joined with a newline, which matches the
        // one-argument GetStringArray.
        if (!SetStringArray(key, '\n', stringArray))
        {
            return false;
        }

        return true;
    }

    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split(separator);
        }

        return new string[] { };
    }

    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split('\n');
        }

        return new string[] { };
    }

    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // As with the other arrays, the defaults are used only for an absent key.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else
        {
            var stringArray = new string[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                stringArray[i] = defaultValue;
            }
            return stringArray;
        }
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }
}
