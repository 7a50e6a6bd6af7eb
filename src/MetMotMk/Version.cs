/*
 * Holds a version text and a second number, both taken from Module1 at construction, and converts
 * them to and from one integer serial. GetSerial splits the text at 'β' or 'b' into a main part
 * and a beta part and packs their fields as fixed-width decimal digit groups. SetSerial divides
 * those groups back off and rebuilds the text.
 */
using System;

namespace MetMotMk {
    public class Version {
        //バージョン
        private string m_version;
        /// <summary>
        /// ZIP圧縮したデータのバージョン
        /// </summary>
        private int m_zip_version;

        //コンストラクタ
        public unsafe Version() {
            m_version = new string(Module1.hm);
            m_zip_version = Module1.hk;
        }
        public override string ToString() {
            return m_version;
        }

        //バージョンのプロパティ
        //数字でシリアル値
        public int Serial {
            get { return GetSerial(); }
            set {
                SetSerial(value);
            }
        }

        //URL
        public unsafe string URL {
            get {
                return new string(Module1.fl);
            }
        }

        //バージョン値からシリアル値を取得する
        private int GetSerial() {
            string[] num1, num2;
            object[] arg;

            string[] version = null;
            num2 = null;
            num1 = null;
            string stemp = null;
            version = null;
            num2 = null;
            num1 = null;

            // 「β」を「b」に変換します
            stemp = m_version.Replace("β", "b");

            // 「b」が含まれていれば、分割する
            version = stemp.Split('b');

            // 数値部を、「.」で分割する
            num2 = version[0].Split('.');

            // 文字列の長さチェック
            // num2(0):X.X.X.> X
            // num2(1):X.X.X.X> X
            if (num2[1].Length == 1) {
                // A one-digit minor is padded on the right, so "1.2" gives 20 and "1.25" stays 25.
                num2[1] = num2[1] + "0";
            }

            if (version.Length > 1) {
                // 数値部を、「.」で分割する
                num1 = version[1].Split('.');

                // 文字列の長さチェック
                // num1(0):X.X.X.>>X
                // num1(1):X.X.X.X>>X
                if (num1[1].Length == 1) {
                    num1[1] = num1[1] + "0";
                }
            } else {
                // β番号が付いていない場合は、ダミーを入れておく
                num1 = new string[2];
                num1[0] = "0";
                num1[1] = "0";
            }

            // Stringにして、Integerに変換する
            arg = new object[] {
                int.Parse(num2[0]),
                num2.Length > 1 ? int.Parse(num2[1]) : 0,
                version.Length < 2 || version[1] == "" ? 8 : 1,
                int.Parse(num1[0]),
                int.Parse(num1[1]),
                m_zip_version
            };

            // 正式バージョンか、β版か判定する(正式版の β は　8)
            int retval = int.Parse(string.Format("{0:D2}{1:D2}{2:D1}{3:D2}{4:D2}{5:D2}", arg));

            // For "1.2" with a second number of 3, the groups are 01, 20, 8, 00, 00 and 03, giving
            // 1208000003. For "1.2β3.4" the flag is 1 instead of 8, and the beta groups are 03 and
            // 40.
            return retval;
        }

        //バージョンシリアル値からバージョン値を取得する
        private void SetSerial(int value) {
            int major, minor, minorSub, beta, betaMajor, betaMinor, betaMinorSub, zip;

            // Groups are peeled from the right: two digits for the trailing number, one each for
            // betaMinorSub and betaMinor, two for betaMajor, one for the beta flag, one each for
            // minorSub and minor, and the rest for major. For example, 1208000003 gives 3, flag 8,
            // minor 2 and major 1, which yields "1.2".
            zip = value % 100;
            value = value / 100;
            betaMinorSub = value % 10;
            value = value / 10;
            betaMinor = value % 10;
            value = value / 10;
            betaMajor = value % 100;
            value = value / 100;
            beta = value % 10;
            value = value / 10;
            minorSub = value % 10;
            value = value / 10;
            minor = value % 10;
            major = value / 10;

            m_version = string.Format("{0:D}.{1:D}", major, minor);
            if (minorSub > 0) {
                m_version = m_version + string.Format("{0:D}", minorSub);
            }
            // Only flag 1 adds a beta suffix; the release value 8 leaves the plain form.
            if (beta == 1) {
                m_version = m_version + string.Format("β{0:D}.{1:D}", betaMajor, betaMinor);
                if (betaMinorSub > 0) {
                    m_version = m_version + string.Format("{0:D}", betaMinorSub);
                }
            }
            m_zip_version = zip;
        }
    }
}
