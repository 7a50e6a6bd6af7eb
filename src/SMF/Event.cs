namespace SMF
{
    /// <summary>
    /// Position の計算の起点
    /// </summary>
    public enum CalcPositionMode { FromFrame, FromGlobalTick, FromMBT }

    /// <summary>
    /// One event of a track. A meta event keeps its meta type (0x51 tempo, 0x58 time signature,
    /// 0x2F end of track) in status and its bytes in Data.
    /// </summary>
    public class Event
    {
        public int DeltaTime;
        public int GlobalTick;
        public int status;
        public byte[] Data;
    }
}
