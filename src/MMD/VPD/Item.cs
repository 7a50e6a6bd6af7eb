using System.Collections;
using System.IO;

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
        /// Deep copy: the model name and every pose are duplicated, so changes to the copy do not
        /// reach this item.
        /// </summary>
        public Item Copy()
        {
            Item item;
            item = new Item();
            item.FileName = this.FileName;
            item.ModelName = this.ModelName.Copy();
            item.Poses = new ArrayList();
            for (int i = 0, loopTo = this.Poses.Count - 1; i <= loopTo; i++)
                item.Poses.Add(((MMD.Pose)this.Poses[i]).Copy());
            return item;
        }

        /// <summary>
        /// Stored as a FileInfo, so reading gives the full path. Reading it before it is set fails
        /// because file is null.
        /// </summary>
        public string FileName
        {
            get
            {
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
