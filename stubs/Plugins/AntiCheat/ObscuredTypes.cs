// Stand-in for the Anti-Cheat Toolkit's obscured types: plain values with implicit conversions to and from their values (no masking in memory); arithmetic, ++ and comparisons go through those.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		int value;
		ObscuredInt(int v) { value = v; }
		public static implicit operator ObscuredInt(int v) { return new ObscuredInt(v); }
		public static implicit operator int(ObscuredInt v) { return v.value; }
		public override bool Equals(object obj) { return obj is ObscuredInt o && o.value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable]
	public struct ObscuredFloat
	{
		float value;
		ObscuredFloat(float v) { value = v; }
		public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat(v); }
		public static implicit operator float(ObscuredFloat v) { return v.value; }
		public override bool Equals(object obj) { return obj is ObscuredFloat o && o.value.Equals(value); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable]
	public struct ObscuredLong
	{
		long value;
		ObscuredLong(long v) { value = v; }
		public static implicit operator ObscuredLong(long v) { return new ObscuredLong(v); }
		public static implicit operator long(ObscuredLong v) { return v.value; }
		public override bool Equals(object obj) { return obj is ObscuredLong o && o.value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable]
	public struct ObscuredBool
	{
		bool value;
		ObscuredBool(bool v) { value = v; }
		public static implicit operator ObscuredBool(bool v) { return new ObscuredBool(v); }
		public static implicit operator bool(ObscuredBool v) { return v.value; }
		public override bool Equals(object obj) { return obj is ObscuredBool o && o.value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	// A class, as in the toolkit: null converts to a null string and back.
	[Serializable]
	public sealed class ObscuredString
	{
		string value;
		ObscuredString(string v) { value = v; }
		public static implicit operator ObscuredString(string v) { return v == null ? null : new ObscuredString(v); }
		public static implicit operator string(ObscuredString v) { return v is null ? null : v.value; }
		public static bool operator ==(ObscuredString a, ObscuredString b) { return string.Equals((string)a, (string)b); }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is ObscuredString o && o.value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value; }
	}
}
