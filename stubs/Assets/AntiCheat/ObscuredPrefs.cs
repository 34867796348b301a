// Stand-in of the Asset Store package CodeStage Anti-Cheat Toolkit: ObscuredPrefs (PlayerPrefs whose values are stored encoded, not in clear). Not the package.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		// The stored form of a value: a type byte and the value's bytes, xor-ed with bytes drawn from the key, in base64.
		const byte TypeInt = 1;
		const byte TypeFloat = 2;
		const byte TypeString = 3;
		const byte TypeByteArray = 4;

		public static void SetInt(string key, int value) { Write(key, TypeInt, BitConverter.GetBytes(value)); }
		public static void SetFloat(string key, float value) { Write(key, TypeFloat, BitConverter.GetBytes(value)); }
		public static void SetString(string key, string value) { Write(key, TypeString, Encoding.UTF8.GetBytes(value ?? string.Empty)); }
		public static void SetByteArray(string key, byte[] value) { Write(key, TypeByteArray, value ?? new byte[0]); }

		public static int GetInt(string key, int defaultValue)
		{
			byte[] data = Read(key, TypeInt);
			return data == null ? defaultValue : BitConverter.ToInt32(data, 0);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			byte[] data = Read(key, TypeFloat);
			return data == null ? defaultValue : BitConverter.ToSingle(data, 0);
		}

		public static string GetString(string key, string defaultValue)
		{
			byte[] data = Read(key, TypeString);
			return data == null ? defaultValue : Encoding.UTF8.GetString(data);
		}

		// A missing key gives null (FlexiDataManager reads null as missing data).
		public static byte[] GetByteArray(string key) { return Read(key, TypeByteArray); }

		public static void Save() { PlayerPrefs.Save(); }

		static void Write(string key, byte type, byte[] value)
		{
			byte[] data = new byte[value.Length + 1];
			data[0] = type;
			Buffer.BlockCopy(value, 0, data, 1, value.Length);
			Scramble(key, data);
			PlayerPrefs.SetString(key, Convert.ToBase64String(data));
		}

		// Null when the key is missing; a stored value of another type or form is an error, as a corrupt entry is.
		static byte[] Read(string key, byte type)
		{
			if (!PlayerPrefs.HasKey(key)) return null;
			byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(key));
			Scramble(key, data);
			if (data.Length == 0 || data[0] != type) throw new FormatException("ObscuredPrefs: key '" + key + "' does not hold a value of the asked type");
			byte[] value = new byte[data.Length - 1];
			Buffer.BlockCopy(data, 1, value, 0, value.Length);
			return value;
		}

		// Xor with a byte stream seeded by the key; applying it twice gives the data back.
		static void Scramble(string key, byte[] data)
		{
			uint state = 2166136261;
			foreach (char c in key) state = (state ^ c) * 16777619;
			if (state == 0) state = 1;
			for (int i = 0; i < data.Length; i++)
			{
				state ^= state << 13;
				state ^= state >> 17;
				state ^= state << 5;
				data[i] ^= (byte)state;
			}
		}
	}
}
