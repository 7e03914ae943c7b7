// Stands in for the Anti-Cheat Toolkit (CodeStage): obscured values kept encrypted in memory, and ObscuredPrefs
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	// each value is kept XORed with its own random key; default(struct) reads 0 / false
	public struct ObscuredInt
	{
		/// <summary>
		/// Only XORs each value with its own random key; the toolkit's obscured types can also
		/// report memory tampering through ObscuredCheatingDetector, which this stub does not do.
		/// </summary>
		int k, v;
		public static implicit operator ObscuredInt(int i) { ObscuredInt o; o.k = System.Random.Shared.Next(); o.v = i ^ o.k; return o; }
		public static implicit operator int(ObscuredInt o) { return o.v ^ o.k; }
		public static ObscuredInt operator ++(ObscuredInt o) { return o + 1; }
		public static ObscuredInt operator --(ObscuredInt o) { return o - 1; }
		public override string ToString() { return ((int)this).ToString(); }
		public string ToString(string f) { return ((int)this).ToString(f); }
		public override bool Equals(object o) { return o is ObscuredInt x && x == this; }
		public override int GetHashCode() { return ((int)this).GetHashCode(); }
	}

	public struct ObscuredLong
	{
		long k, v;
		public static implicit operator ObscuredLong(long i) { ObscuredLong o; o.k = System.Random.Shared.NextInt64(); o.v = i ^ o.k; return o; }
		public static implicit operator long(ObscuredLong o) { return o.v ^ o.k; }
		public static ObscuredLong operator ++(ObscuredLong o) { return o + 1; }
		public static ObscuredLong operator --(ObscuredLong o) { return o - 1; }
		public override string ToString() { return ((long)this).ToString(); }
		public string ToString(string f) { return ((long)this).ToString(f); }
		public override bool Equals(object o) { return o is ObscuredLong x && x == this; }
		public override int GetHashCode() { return ((long)this).GetHashCode(); }
	}

	// the float's bits are XORed
	public struct ObscuredFloat
	{
		int k, v;
		public static implicit operator ObscuredFloat(float f) { ObscuredFloat o; o.k = System.Random.Shared.Next(); o.v = BitConverter.SingleToInt32Bits(f) ^ o.k; return o; }
		public static implicit operator float(ObscuredFloat o) { return BitConverter.Int32BitsToSingle(o.v ^ o.k); }
		public override string ToString() { return ((float)this).ToString(); }
		public override bool Equals(object o) { return o is ObscuredFloat x && x == this; }
		public override int GetHashCode() { return ((float)this).GetHashCode(); }
	}

	public struct ObscuredBool
	{
		int k, v;
		public static implicit operator ObscuredBool(bool b) { ObscuredBool o; o.k = System.Random.Shared.Next(); o.v = (b ? 1 : 0) ^ o.k; return o; }
		public static implicit operator bool(ObscuredBool o) { return (o.v ^ o.k) != 0; }
		public override string ToString() { return ((bool)this).ToString(); }
		public override bool Equals(object o) { return o is ObscuredBool x && x == this; }
		public override int GetHashCode() { return ((bool)this).GetHashCode(); }
	}

	// values kept in PlayerPrefs under their keys: text XORed with the crypto key's bytes, then Base64
	public static class ObscuredPrefs
	{
		const string defKey = "e806f6";
		static string key = defKey;
		static readonly CultureInfo C = CultureInfo.InvariantCulture;
		static ObscuredPrefs() { Engine.OnReset += () => key = defKey; }

		public static void SetNewCryptoKey(string k) { key = k; }
		static byte[] Xor(byte[] b) { byte[] k = Encoding.UTF8.GetBytes(key); for (int i = 0; i < b.Length; i++) b[i] ^= k[i % k.Length]; return b; }

		public static void SetString(string k, string v) { PlayerPrefs.SetString(k, Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(v)))); }
		public static void SetInt(string k, int v) { SetString(k, v.ToString(C)); }
		public static void SetLong(string k, long v) { SetString(k, v.ToString(C)); }
		public static void SetFloat(string k, float v) { SetString(k, v.ToString(C)); }
		public static void SetBool(string k, bool v) { SetInt(k, v ? 1 : 0); }

		// a key never set reads as the type's default
		public static string GetString(string k) { return PlayerPrefs.HasKey(k) ? Encoding.UTF8.GetString(Xor(Convert.FromBase64String(PlayerPrefs.GetString(k)))) : ""; }
		/// <summary>
		/// The toolkit also offers GetInt(key, defaultValue) and the like; this stub has only the
		/// form that falls back to 0.
		/// </summary>
		public static int GetInt(string k) { int.TryParse(GetString(k), NumberStyles.Integer, C, out int v); return v; }
		public static long GetLong(string k) { long.TryParse(GetString(k), NumberStyles.Integer, C, out long v); return v; }
		public static float GetFloat(string k) { float.TryParse(GetString(k), NumberStyles.Float, C, out float v); return v; }
		public static bool GetBool(string k) { return GetInt(k) == 1; }

		public static void DeleteKey(string k) { PlayerPrefs.DeleteKey(k); }
		public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
	}
}
