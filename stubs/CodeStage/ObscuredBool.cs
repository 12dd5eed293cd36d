// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredBool: a bool kept XOR-ed with a random per-instance key in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool
    {
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredBool(bool value)
        {
            currentCryptoKey = Random.Shared.Next(int.MinValue, int.MaxValue);
            hiddenValue = (value ? 1 : 0) ^ currentCryptoKey;
        }

        private bool Decrypted { get { return (hiddenValue ^ currentCryptoKey) != 0; } }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        /// <summary>
        /// Just decodes; unlike the toolkit, nothing here reports a value edited in memory to
        /// ObscuredCheatingDetector.
        /// </summary>
        public static implicit operator bool(ObscuredBool value) { return value.Decrypted; }

        public override bool Equals(object obj) { return obj is ObscuredBool && Decrypted == ((ObscuredBool)obj).Decrypted; }
        public override int GetHashCode() { return Decrypted.GetHashCode(); }
        public override string ToString() { return Decrypted.ToString(); }
    }
}
