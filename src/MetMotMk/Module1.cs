using System.Runtime.InteropServices;

namespace MetMotMk {
    /// <summary>
    /// Version values that Version and AppInfo read as zero-terminated strings. Each string is
    /// copied once to unmanaged memory and lives for the whole run.
    /// </summary>
    public static unsafe class Module1 {
        // バージョン (Version.GetSerial が解析する形)
        public static readonly char* hm = Text("1.2");
        // データのバージョン
        public static readonly int hk = 0;
        // バージョン情報に表示するバージョン
        public static readonly char* fp = Text("1.2");
        // 最新バージョンのファイルのアドレス
        public static readonly char* fl = Text("http://docs.example/doc/MetMotMk/latest.txt");

        private static char* Text(string s) {
            return (char*)Marshal.StringToHGlobalUni(s);
        }
    }
}
