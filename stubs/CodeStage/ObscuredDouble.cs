// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble (Anti-Cheat Toolkit): a plain double value.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredDouble
    {
        /// <summary>
        /// Stored plain here, where the toolkit keeps it encrypted in memory.
        /// </summary>
        private double value;

        private ObscuredDouble(double value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredDouble(double value)
        {
            return new ObscuredDouble(value);
        }

        public static implicit operator double(ObscuredDouble value)
        {
            return value.value;
        }
    }
}
