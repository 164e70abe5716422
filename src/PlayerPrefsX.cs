/*
 * Stores arrays and a Vector3 in Unity PlayerPrefs by joining the values into one string with a
 * separator, and splits that string back when reading. Numbers use '|', and strings use a newline
 * unless another separator is given. Vector3 goes through the float-array path. Setters return
 * false on an empty array or when PlayerPrefs.SetString throws. Getters return an empty array for
 * a missing key, and their default overloads instead build defaultSize copies of defaultValue.
 */
using System;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetVector3(string key, Vector3 vector)
    {
        return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
    }

    public static Vector3 GetVector3(string key)
    {
        float[] _floatArray = GetFloatArray(key);

        // A missing key yields an empty array, so fewer than three stored values gives
        // Vector3.zero; values past the third are ignored.
        if (_floatArray.Length < 3)
        {
            return Vector3.zero;
        }
        else
        {
            return new Vector3(_floatArray[0], _floatArray[1], _floatArray[2]);
        }
    }

    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        // An empty array writes nothing, so an existing key keeps its previous value.
        if (boolArray.Length == 0)
        {
            return false;
        }

        StringBuilder _sb = new StringBuilder();

        // The separator follows every element but the last, so {true, false, true} is stored as
        // "True|False|True".
        for (int _cnt = 0; _cnt < boolArray.Length - 1; _cnt++)
        {
            _sb.Append(boolArray[_cnt]).Append("|");
        }
        _sb.Append(boolArray[boolArray.Length - 1]);

        try
        {
            PlayerPrefs.SetString(key, _sb.ToString());
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] _boolStrings = PlayerPrefs.GetString(key).Split('|');
            bool[] _boolArray = new bool[_boolStrings.Length];

            for (int i = 0; i < _boolStrings.Length; i++)
            {
                // Convert.ToBoolean accepts "True"/"False" in any case; any other text throws a
                // FormatException.
                _boolArray[i] = Convert.ToBoolean(_boolStrings[i]);
            }

            return _boolArray;
        }
        return new bool[0];
    }

    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetBoolArray(key);
        }
        // This is reached only when the key is absent; a stored key returns its stored length
        // whatever defaultSize is.
        bool[] _defaultArray = new bool[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            _defaultArray[i] = defaultValue;
        }
        return _defaultArray;
    }

    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
        {
            return false;
        }

        StringBuilder _sb = new StringBuilder();

        for (int _ctr = 0; _ctr < intArray.Length - 1; _ctr++)
        {
            _sb.Append(intArray[_ctr]).Append("|");
        }
        _sb.Append(intArray[intArray.Length - 1]);

        try
        {
            PlayerPrefs.SetString(key, _sb.ToString());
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
            // "|"[0] is the character '|', so this splits exactly like GetBoolArray.
            string[] _intStrings = PlayerPrefs.GetString(key).Split("|"[0]);
            int[] _intArray = new int[_intStrings.Length];

            for (int _ctr = 0; _ctr < _intStrings.Length; _ctr++)
            {
                // A non-numeric or out-of-range element throws here rather than returning a
                // default.
                _intArray[_ctr] = Convert.ToInt32(_intStrings[_ctr]);
            }
            return _intArray;
        }
        return new int[0];
    }

    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        int[] _defaultArray = new int[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            _defaultArray[i] = defaultValue;
        }
        return _defaultArray;
    }

    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }

        StringBuilder _sb = new StringBuilder();

        for (int _ctr = 0; _ctr < floatArray.Length - 1; _ctr++)
        {
            // Each float is written with its default ToString formatting, and GetFloatArray reads
            // it back with Convert.ToSingle.
            _sb.Append(floatArray[_ctr]).Append("|");
        }
        _sb.Append(floatArray[floatArray.Length - 1]);

        try
        {
            PlayerPrefs.SetString(key, _sb.ToString());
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
            string[] _floatStrings = PlayerPrefs.GetString(key).Split("|"[0]);
            float[] _floatArray = new float[_floatStrings.Length];

            for (int _ctr = 0; _ctr < _floatStrings.Length; _ctr++)
            {
                _floatArray[_ctr] = Convert.ToSingle(_floatStrings[_ctr]);
            }
            return _floatArray;
        }
        return new float[0];
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        float[] _defaultArray = new float[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            _defaultArray[i] = defaultValue;
        }
        return _defaultArray;
    }

    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        if (stringArray.Length == 0)
        {
            return false;
        }

        try
        {
            // An element that itself contains the separator comes back as extra elements when read
            // with the same separator.
            PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // "\n"[0] is the newline character, the default separator shared with the string getters.
        if (!SetStringArray(key, "\n"[0], stringArray))
        {
            return false;
        }
        return true;
    }

    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Split always returns at least one element, so a stored empty string reads back as
            // one empty string.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        return new string[0];
    }

    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split("\n"[0]);
        }
        return new string[0];
    }

    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // The stored string is split as is, so its length can differ from defaultSize.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        string[] _defaultArray = new string[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            _defaultArray[i] = defaultValue;
        }
        return _defaultArray;
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
    }
}
