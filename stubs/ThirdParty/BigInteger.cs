// Stand-in for the BigNumber library's BigNumber.BigInteger: an immutable class over
// System.Numerics.BigInteger, parsed and printed as plain invariant digits.
using System.Globalization;

namespace BigNumber
{
    public sealed class BigInteger
    {
        private readonly System.Numerics.BigInteger _value;

        private BigInteger(System.Numerics.BigInteger value) { _value = value; }
        public BigInteger(string value) { _value = System.Numerics.BigInteger.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture); }
        public BigInteger(long value) { _value = value; }

        public static implicit operator BigInteger(int value) { return new BigInteger(value); }
        public static implicit operator BigInteger(long value) { return new BigInteger(value); }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a._value + b._value); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a._value - b._value); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a._value * b._value); }
        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a._value / b._value); }
        public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(a._value % b._value); }

        public static bool operator <(BigInteger a, BigInteger b) { return a._value < b._value; }
        public static bool operator >(BigInteger a, BigInteger b) { return a._value > b._value; }
        public static bool operator <=(BigInteger a, BigInteger b) { return a._value <= b._value; }
        public static bool operator >=(BigInteger a, BigInteger b) { return a._value >= b._value; }

        public static bool operator ==(BigInteger a, BigInteger b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return ReferenceEquals(a, b);
            return a._value == b._value;
        }

        public static bool operator !=(BigInteger a, BigInteger b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is BigInteger other && _value == other._value; }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(CultureInfo.InvariantCulture); }
    }
}
