// Stand-in of the Asset Store package CodeStage Anti-Cheat Toolkit: ObscuredString (a string whose chars are kept xor-ed with a per-instance key in memory). Not the package.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		readonly char currentCryptoKey;
		readonly char[] hiddenValue;

		ObscuredString(string value)
		{
			currentCryptoKey = (char)ObscuredKeys.NextInt();
			hiddenValue = new char[value.Length];
			for (int i = 0; i < value.Length; i++) hiddenValue[i] = (char)(value[i] ^ currentCryptoKey);
		}

		string GetDecrypted()
		{
			char[] chars = new char[hiddenValue.Length];
			for (int i = 0; i < chars.Length; i++) chars[i] = (char)(hiddenValue[i] ^ currentCryptoKey);
			return new string(chars);
		}

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }

		public static bool operator ==(ObscuredString a, ObscuredString b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
			return a.GetDecrypted() == b.GetDecrypted();
		}
		public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }

		public bool Equals(ObscuredString other) { return this == other; }
		public override bool Equals(object obj) { return Equals(obj as ObscuredString); }
		public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
		public override string ToString() { return GetDecrypted(); }
	}
}
