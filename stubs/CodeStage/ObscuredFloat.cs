// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredFloat: a float whose bits are kept XOR-ed with a random per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat
    {
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredFloat(float value)
        {
            currentCryptoKey = Random.Shared.Next(int.MinValue, int.MaxValue);
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
        }

        private float Decrypted { get { return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey); } }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        /// <summary>
        /// Plain decoding; unlike the toolkit, a value edited in memory is never reported to
        /// ObscuredCheatingDetector.
        /// </summary>
        public static implicit operator float(ObscuredFloat value) { return value.Decrypted; }

        public override bool Equals(object obj) { return obj is ObscuredFloat && Decrypted.Equals(((ObscuredFloat)obj).Decrypted); }
        public override int GetHashCode() { return Decrypted.GetHashCode(); }
        public override string ToString() { return Decrypted.ToString(); }
    }
}
