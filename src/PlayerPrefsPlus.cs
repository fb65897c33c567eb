/*
 * Stores settings through ObscuredPrefs. Ints, floats and strings pass straight through, bools are
 * stored as 1 or 0, and objects are serialized with BinaryFormatter, then Base64-encoded into a
 * string pref. Load reverses Save, and GetObject builds on Load.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerPrefsPlus
{
	/// <summary>
	/// One formatter instance is shared by every Encrypt and Decrypt call.
	/// </summary>
	private static BinaryFormatter formatter = new BinaryFormatter();

	// Encrypt an object
	public static string Encrypt(object obj)
	{
		MemoryStream memoryStream = new MemoryStream();
		formatter.Serialize(memoryStream, obj);
		// Base64 turns the raw serialized bytes into text that a string pref can hold.
		return System.Convert.ToBase64String(memoryStream.ToArray());
	}

	// Decrypt a string
	public static object Decrypt(string obj)
	{
		MemoryStream memoryStream = new MemoryStream(System.Convert.FromBase64String(obj));
		return formatter.Deserialize(memoryStream);
	}

	public static void SetObject(string _key, object _value)
	{
		Save(_key, _value);
	}

	public static void SetInt(string _key, int _value)
	{
		ObscuredPrefs.SetInt(_key, _value);
	}

	public static void SetFloat(string _key, float _value)
	{
		ObscuredPrefs.SetFloat(_key, _value);
	}

	public static void SetBool(string _key, bool _value)
	{
		if (_value == true)
		{
			ObscuredPrefs.SetInt(_key, 1);
		}
		else
		{
			ObscuredPrefs.SetInt(_key, 0);
		}
	}

	public static void SetString(string _key, string _value)
	{
		ObscuredPrefs.SetString(_key, _value);
	}

	public static int GetInt(string _key, int defaultValue = 0)
	{
		return ObscuredPrefs.GetInt(_key, defaultValue);
	}

	public static float GetFloat(string _key, float defaultValue = 0.0f)
	{
		return ObscuredPrefs.GetFloat(_key, defaultValue);
	}

	public static bool GetBool(string _key, bool defaultValue = false)
	{
		// The default is mapped to 1 or 0, so a missing key returns it; any stored int other than
		// 1 reads as false.
		if (ObscuredPrefs.GetInt(_key, defaultValue ? 1 : 0) == 1)
		{
			return true;
		}
		return false;
	}

	public static string GetString(string _key, string defaultValue = "")
	{
		return ObscuredPrefs.GetString(_key, defaultValue);
	}

	public static object GetObject(string _key)
	{
        // Null here means the key was missing or empty.
        object _object = Load(_key);
        if (_object != null)
		{
            return _object;
		}
		return null;
    }

    /// <summary>
    /// The default is returned only when Load yields null, not when the stored type differs.
    /// </summary>
    public static object GetObject(string _key, object _default)
	{
        object _object = Load(_key);
        if (_object != null)
        {
            return (object)_object;
        }
        return _default;
	}

	public static bool HasKey(string _key)
	{
		if (ObscuredPrefs.HasKey(_key))
		{
			return true;
		}
		return false;
	}

	public static void DeleteKey(string _key)
	{
		ObscuredPrefs.DeleteKey(_key);
	}

    public static void DeleteAll()
	{
		ObscuredPrefs.DeleteAll();
	}

	// Save
	public static void Save(string prefKey, object serializableObject)
	{
		string obj = Encrypt(serializableObject);
		ObscuredPrefs.SetString(prefKey, obj);
	}

	// Load
	public static object Load(string prefKey)
	{
		string obj = ObscuredPrefs.GetString(prefKey);
		// IsNullOrEmpty treats a null and an empty stored string alike as no object.
		if (string.IsNullOrEmpty(obj))
		{
			return null;
		}
		// A string saved under this key by SetString rather than Save is not valid Base64, so
		// Convert throws FormatException.
		return Decrypt(obj);
	}
}
