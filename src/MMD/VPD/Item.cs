/*
 * Loads a pose file into memory. Open reads the text, checks its fixed line layout and turns each
 * bone block into a Pose through NewPose and Numbers, then stores the results in Poses and the
 * name in ModelName. FileName wraps a FileInfo and must be set before Open is called. Copy makes
 * an item whose poses are separate from this one's.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MMD.VPD
{
    public class Item
    {
        public Item()
        {
            this.Poses = new ArrayList();
            this.ModelName = new String("");
        }

        /// <summary>
        /// The copy shares the FileInfo object but gets its own model name and copied poses, so
        /// edits to the copy's poses do not reach this item.
        /// </summary>
        public Item Copy()
        {
            Item item;
            item = new Item();
            item.file = this.file;
            item.ModelName = this.ModelName.Copy();
            item.Poses = new ArrayList();
            for (int i = 0, loopTo = this.Poses.Count - 1; i <= loopTo; i++)
                item.Poses.Add(((MMD.Pose)this.Poses[i]).Copy());
            return item;
        }

        /// <summary>
        /// Reads the pose file named by FileName: the header line, the model file name ending in
        /// ';', the bone count, then per bone "BoneN{name", "x,y,z;", "x,y,z,w;" and "}". Text
        /// after "//" is a comment. A file that is not pose data gives a message naming the
        /// problem and leaves the item as it was.
        /// </summary>
        public bool Open()
        {
            // Lines and poses are collected in local lists first, so this item changes only after
            // the whole file has passed the checks.
            ArrayList lines = new ArrayList();
            ArrayList poses = new ArrayList();
            try
            {
                foreach (string text in System.IO.File.ReadAllLines(this.FileName, Encoding.GetEncoding("Shift_JIS")))
                {
                    // Everything from the first "//" onward is dropped and blank lines are
                    // skipped, so the index arithmetic below counts only lines with content.
                    int comment = text.IndexOf("//");
                    string line = (comment >= 0 ? text.Substring(0, comment) : text).Trim();
                    if (line != "")
                    {
                        lines.Add(line);
                    }
                }
                if (lines.Count < 3 || (string)lines[0] != "Vocaloid Pose Data file")
                {
                    throw new FormatException("ポーズデータのファイルではありません。");
                }
                string model = (string)lines[1];
                int count;
                // After the three head lines each bone takes exactly four lines, so the count must
                // match the total: 2 bones need 3 + 2 × 4 = 11 lines, and a count of 0 accepts
                // just the head lines.
                if (!model.EndsWith(";") || !int.TryParse(((string)lines[2]).TrimEnd(';'), out count) || lines.Count != 3 + count * 4)
                {
                    throw new FormatException("モデル名かボーン数が読めません。");
                }
                for (int i = 0; i < count; i++)
                {
                    string head = (string)lines[3 + i * 4];
                    if (!head.StartsWith("Bone") || head.IndexOf('{') < 0 || (string)lines[6 + i * 4] != "}")
                    {
                        throw new FormatException(string.Format("{0}番目のボーンが読めません。", i + 1));
                    }
                    string trans = (string)lines[4 + i * 4];
                    string rot = (string)lines[5 + i * 4];
                    if (!trans.EndsWith(";") || !rot.EndsWith(";"))
                    {
                        throw new FormatException(string.Format("{0}番目のボーンの数値が読めません。", i + 1));
                    }
                    // The bone name is whatever follows the first '{', so "Bone0{Head" gives
                    // "Head"; the invariant culture makes "0.5" parse with a dot whatever the
                    // user's regional settings.
                    Pose pose = NewPose(head.Substring(head.IndexOf('{') + 1), trans.TrimEnd(';'), rot.TrimEnd(';'), CultureInfo.InvariantCulture);
                    poses.Add(pose);
                }
                this.ModelName = new String(model.Substring(0, model.Length - 1));
            }
            catch (Exception e) when (e is IOException || e is FormatException || e is OverflowException || e is UnauthorizedAccessException)
            {
                // Only the listed exception kinds end in a message box and false; others, such as
                // the NullReferenceException from an unset FileName, pass to the caller.
                MessageBox.Show(this.FileName + "\n" + e.Message, "ポーズデータ読込");
                return false;
            }
            this.Poses = poses;
            return true;
        }

        /// <summary>
        /// A pose from the bone's name and its "x,y,z" and "x,y,z,w" numbers; the project file
        /// keeps poses in the same form.
        /// </summary>
        internal static Pose NewPose(string name, string trans, string rot, IFormatProvider format)
        {
            float[] t = Numbers(trans, 3, format);
            float[] r = Numbers(rot, 4, format);
            Pose pose = new Pose();
            pose.Name = new String(name);
            pose.Trans.X = t[0];
            pose.Trans.Y = t[1];
            pose.Trans.Z = t[2];
            pose.Rot.X = r[0];
            pose.Rot.Y = r[1];
            pose.Rot.Z = r[2];
            pose.Rot.W = r[3];
            return pose;
        }

        private static float[] Numbers(string text, int count, IFormatProvider format)
        {
            // The part count must match exactly, so "1,2" where three numbers are expected throws
            // FormatException, and so does a part that float.Parse cannot read as a number.
            string[] parts = text.Split(',');
            if (parts.Length != count)
            {
                throw new FormatException("数値の行が読めません: " + text);
            }
            float[] values = new float[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = float.Parse(parts[i], format);
            }
            return values;
        }

        public string FileName
        {
            get
            {
                // Reading the name before one is set throws NullReferenceException, because file
                // starts out null.
                string FileName;
                FileName = this.file.FullName;
                return FileName;
            }

            set
            {
                file = new FileInfo(value);
            }
        }

        public FileInfo file;
        public String ModelName;
        public ArrayList Poses;
    }
}
