namespace MetMotMk.Patterns
{
    /// <summary>
    /// パターンの種類。Config.Save が色のキーをこの順に書き、Option.Color.Items もこの順に並ぶ。
    /// </summary>
    public enum Type { VPD, VMD, Container, Lip, MIDI, Shortcut, Comment }
}

namespace MetMotMk.TimeUnits
{
    /// <summary>
    /// 新規プロジェクトの長さの単位
    /// </summary>
    public enum ProjectTimeUnit { Time, Measures, Frames }
}
