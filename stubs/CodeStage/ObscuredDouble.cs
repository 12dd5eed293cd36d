// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredDouble: a double whose bits are kept XOR-ed with a random per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredDouble
    {
        private long currentCryptoKey;
        private long hiddenValue;

        private ObscuredDouble(double value)
        {
            currentCryptoKey = Random.Shared.NextInt64(long.MinValue, long.MaxValue);
            hiddenValue = BitConverter.DoubleToInt64Bits(value) ^ currentCryptoKey;
        }

        private double Decrypted { get { return BitConverter.Int64BitsToDouble(hiddenValue ^ currentCryptoKey); } }

        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
        /// <summary>
        /// Only decodes; unlike the toolkit, no value changed in memory is ever reported to
        /// ObscuredCheatingDetector.
        /// </summary>
        public static implicit operator double(ObscuredDouble value) { return value.Decrypted; }

        public override bool Equals(object obj) { return obj is ObscuredDouble && Decrypted.Equals(((ObscuredDouble)obj).Decrypted); }
        public override int GetHashCode() { return Decrypted.GetHashCode(); }
        public override string ToString() { return Decrypted.ToString(); }
    }
}
