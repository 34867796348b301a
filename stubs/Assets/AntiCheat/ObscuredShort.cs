// Stand-in of the Asset Store package CodeStage Anti-Cheat Toolkit: ObscuredShort (a short kept xor-ed with a per-instance key in memory). Not the package.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredShort
	{
		short currentCryptoKey;
		short hiddenValue;

		ObscuredShort(short value)
		{
			currentCryptoKey = (short)ObscuredKeys.NextInt();
			hiddenValue = (short)(value ^ currentCryptoKey);
		}

		short GetDecrypted() { return (short)(hiddenValue ^ currentCryptoKey); }

		public static implicit operator ObscuredShort(short value) { return new ObscuredShort(value); }
		public static implicit operator short(ObscuredShort value) { return value.GetDecrypted(); }

		public override string ToString() { return GetDecrypted().ToString(); }
	}
}
