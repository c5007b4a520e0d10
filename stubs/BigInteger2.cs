// Stand-in for the BigInteger2 library: a struct that hands the arithmetic on to System.Numerics.BigInteger.
using System;

namespace BigInteger2
{
    public struct BigInteger : IEquatable<BigInteger>
    {
        readonly System.Numerics.BigInteger value;

        BigInteger(System.Numerics.BigInteger v) { value = v; }

        public BigInteger(long v) { value = v; }

        /// <summary>Reads the digits of text in the given radix (2..16), with an optional leading '-'.</summary>
        public BigInteger(string text, int radix)
        {
            System.Numerics.BigInteger v = 0;
            bool negative = text.StartsWith("-");
            foreach (char c in negative ? text.Substring(1) : text)
            {
                int digit = Convert.ToInt32(c.ToString(), 16);
                if (radix <= digit)
                {
                    throw new FormatException("digit out of radix: " + c);
                }
                v = v * radix + digit;
            }
            value = negative ? -v : v;
        }

        public static implicit operator BigInteger(long v) { return new BigInteger(v); }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }
        public static BigInteger operator -(BigInteger a) { return new BigInteger(-a.value); }

        public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
        public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
        public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
        public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }
        public static bool operator ==(BigInteger a, BigInteger b) { return a.value == b.value; }
        public static bool operator !=(BigInteger a, BigInteger b) { return a.value != b.value; }

        public bool Equals(BigInteger other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is BigInteger other && Equals(other); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
