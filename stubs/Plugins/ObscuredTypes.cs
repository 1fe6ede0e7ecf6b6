// Stand-in for the anti-cheat plug-in's types (CodeStage.AntiCheat.ObscuredTypes): plain value
// wrappers with exact round trips, and ObscuredPrefs kept in the PlayerPrefs store under an
// "obscured." prefix, with no encryption.
using System;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        /// <summary>
        /// The value is held as is, so a memory editor can change it unseen; the library's
        /// ObscuredInt keeps it encrypted under a per-instance key and reports such a change to its
        /// cheat detector, which nothing here does.
        /// </summary>
        readonly int m_value;
        ObscuredInt(int value) { m_value = value; }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.m_value; }
        public static ObscuredInt operator ++(ObscuredInt v) { return v.m_value + 1; }
        public static ObscuredInt operator --(ObscuredInt v) { return v.m_value - 1; }
        public bool Equals(ObscuredInt other) { return m_value == other.m_value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value.ToString(); }
    }

    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        readonly long m_value;
        ObscuredLong(long value) { m_value = value; }
        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong value) { return value.m_value; }
        public static ObscuredLong operator ++(ObscuredLong v) { return v.m_value + 1; }
        public static ObscuredLong operator --(ObscuredLong v) { return v.m_value - 1; }
        public bool Equals(ObscuredLong other) { return m_value == other.m_value; }
        public override bool Equals(object obj) { return obj is ObscuredLong o && Equals(o); }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value.ToString(); }
    }

    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        readonly float m_value;
        ObscuredFloat(float value) { m_value = value; }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.m_value; }
        public bool Equals(ObscuredFloat other) { return m_value.Equals(other.m_value); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value.ToString(CultureInfo.InvariantCulture); }
    }

    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        readonly bool m_value;
        ObscuredBool(bool value) { m_value = value; }
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.m_value; }
        public bool Equals(ObscuredBool other) { return m_value == other.m_value; }
        public override bool Equals(object obj) { return obj is ObscuredBool o && Equals(o); }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value.ToString(); }
    }

    public sealed class ObscuredString
    {
        readonly string m_value;
        ObscuredString(string value) { m_value = value; }
        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return value?.m_value; }
        public override bool Equals(object obj) { return obj is ObscuredString o && o.m_value == m_value; }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public override string ToString() { return m_value; }
    }

    public static class ObscuredPrefs
    {
        /// <summary>
        /// Key names are stored readable after this prefix, whereas the library stores an encrypted
        /// form of each key name, so entries written by one are not found by the other.
        /// </summary>
        const string Prefix = "obscured.";

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(Prefix + key); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(Prefix + key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(Prefix + key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(Prefix + key, value); }
        public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(Prefix + key, defaultValue); }
        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(Prefix + key, value ? 1 : 0); }
        public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(Prefix + key, defaultValue ? 1 : 0) != 0; }
        public static void SetLong(string key, long value) { PlayerPrefs.SetString(Prefix + key, value.ToString()); }
        public static long GetLong(string key, long defaultValue = 0) { return long.TryParse(PlayerPrefs.GetString(Prefix + key, ""), out long v) ? v : defaultValue; }
        public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
