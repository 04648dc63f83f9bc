// Tencent TSS SDK's stand-in: TssSdtInt and TssSdtFloat as plain values (the real ones hide the number in memory).
using System;
using System.Globalization;

public struct TssSdtInt : IEquatable<TssSdtInt>, IComparable<TssSdtInt>
{
    private readonly int m_value;

    public TssSdtInt(int value)
    {
        m_value = value;
    }

    public static implicit operator TssSdtInt(int value) { return new TssSdtInt(value); }
    public static implicit operator int(TssSdtInt v) { return v.m_value; }
    public static implicit operator float(TssSdtInt v) { return v.m_value; }

    public static TssSdtInt operator +(TssSdtInt a, TssSdtInt b) { return new TssSdtInt(a.m_value + b.m_value); }
    public static TssSdtInt operator -(TssSdtInt a, TssSdtInt b) { return new TssSdtInt(a.m_value - b.m_value); }
    public static TssSdtInt operator -(TssSdtInt a) { return new TssSdtInt(-a.m_value); }
    public static bool operator <(TssSdtInt a, TssSdtInt b) { return a.m_value < b.m_value; }
    public static bool operator >(TssSdtInt a, TssSdtInt b) { return a.m_value > b.m_value; }
    public static bool operator <=(TssSdtInt a, TssSdtInt b) { return a.m_value <= b.m_value; }
    public static bool operator >=(TssSdtInt a, TssSdtInt b) { return a.m_value >= b.m_value; }
    public static bool operator ==(TssSdtInt a, TssSdtInt b) { return a.m_value == b.m_value; }
    public static bool operator !=(TssSdtInt a, TssSdtInt b) { return a.m_value != b.m_value; }

    public bool Equals(TssSdtInt other) { return m_value == other.m_value; }
    public override bool Equals(object obj) { return obj is TssSdtInt && Equals((TssSdtInt)obj); }
    public override int GetHashCode() { return m_value; }
    public int CompareTo(TssSdtInt other) { return m_value.CompareTo(other.m_value); }
    public override string ToString() { return m_value.ToString(CultureInfo.InvariantCulture); }
}

public struct TssSdtFloat : IEquatable<TssSdtFloat>, IComparable<TssSdtFloat>
{
    private readonly float m_value;

    public TssSdtFloat(float value)
    {
        m_value = value;
    }

    public static implicit operator TssSdtFloat(float value) { return new TssSdtFloat(value); }
    public static implicit operator float(TssSdtFloat v) { return v.m_value; }

    public static bool operator <(TssSdtFloat a, TssSdtFloat b) { return a.m_value < b.m_value; }
    public static bool operator >(TssSdtFloat a, TssSdtFloat b) { return a.m_value > b.m_value; }
    public static bool operator ==(TssSdtFloat a, TssSdtFloat b) { return a.m_value == b.m_value; }
    public static bool operator !=(TssSdtFloat a, TssSdtFloat b) { return a.m_value != b.m_value; }

    public bool Equals(TssSdtFloat other) { return m_value.Equals(other.m_value); }
    public override bool Equals(object obj) { return obj is TssSdtFloat && Equals((TssSdtFloat)obj); }
    public override int GetHashCode() { return m_value.GetHashCode(); }
    public int CompareTo(TssSdtFloat other) { return m_value.CompareTo(other.m_value); }
    public override string ToString() { return m_value.ToString(); }
}
