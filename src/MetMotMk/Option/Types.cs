namespace MetMotMk.Option.WindowStates
{
    /// <summary>
    /// ウインドウの位置・サイズの記憶方法。MetMotMk.ini には整数で保存される。
    /// </summary>
    public enum Type { Default, LastExit, Current, Fixed }
}

namespace MetMotMk.Option.VersionCheck
{
    /// <summary>
    /// 最新バージョンの確認の頻度。MetMotMk.ini には整数で保存される。
    /// </summary>
    public enum Frequency { MANUAL, EVERY_TIME, EVERY_DAY, EVERY_WEEK, EVERY_MONTH }
}

namespace MetMotMk.Option.Proxy
{
    /// <summary>
    /// 最新バージョンの確認に使うプロキシ。MetMotMk.ini には整数で保存される。
    /// </summary>
    public enum Settings { NOT_USE, AUTO_DETECT, MANUAL }
}
