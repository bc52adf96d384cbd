// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredLong (Anti-Cheat Toolkit): a plain long value.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredLong
    {
        /// <summary>
        /// Stored plain here, where the toolkit keeps it encrypted in memory.
        /// </summary>
        private long value;

        private ObscuredLong(long value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong value)
        {
            return value.value;
        }
    }
}
