// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: an int kept XOR-ed with a random per-instance key in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredInt(int value)
        {
            currentCryptoKey = Random.Shared.Next(int.MinValue, int.MaxValue);
            hiddenValue = value ^ currentCryptoKey;
        }

        private int Decrypted { get { return hiddenValue ^ currentCryptoKey; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        /// <summary>
        /// Decodes and nothing more; unlike the toolkit, memory edits never reach
        /// ObscuredCheatingDetector as a detected cheat.
        /// </summary>
        public static implicit operator int(ObscuredInt value) { return value.Decrypted; }

        public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.Decrypted + 1); }

        public override bool Equals(object obj) { return obj is ObscuredInt && Decrypted == ((ObscuredInt)obj).Decrypted; }
        public override int GetHashCode() { return Decrypted.GetHashCode(); }
        public override string ToString() { return Decrypted.ToString(); }
    }
}
