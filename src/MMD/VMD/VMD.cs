/*
 * Builds a motion file in memory and writes it out in binary. Item holds a Header with the model
 * name, plus two ArrayLists of Bone and Morph keyframes, and each keyframe inherits a fixed-length
 * name and a frame number from Frame. Save writes the header block, the bone count and records,
 * the morph records and two zero values, in that order, with numbers as BinaryWriter writes them,
 * little-endian. Names go out through String.GetByte, so the lengths set by SetLength (20 for the
 * model, 15 for keyframes) fix the record sizes.
 */
using System.Collections;
using System.IO;

namespace MMD.VMD
{
    public class Header
    {
        /// <summary>
        /// Both constructors give the model name a 20-byte field, which together with the 30-byte
        /// FileType makes a 50-byte header block.
        /// </summary>
        public Header(string ModelName)
        {
            this.ModelName = new String(ModelName);
            this.ModelName.SetLength(20);
        }

        public Header()
        {
            this.ModelName = new String("");
            this.ModelName.SetLength(20);
        }

        /// <summary>
        /// Copies the counts and makes a new String for the name that keeps its byte length.
        /// </summary>
        public Header Copy()
        {
            Header head;
            head = new Header();
            head.ModelName = this.ModelName.Copy();
            head.BoneLength = this.BoneLength;
            head.MorphLength = this.MorphLength;
            return head;
        }

        /// <summary>
        /// Fills the 30-byte signature block that Save writes first, byte for byte as it appears in
        /// the file.
        /// </summary>
        static Header()
        {
            FileType = new byte[30];
            FileType[0] = 0x56;
            FileType[1] = 0x6F;
            FileType[2] = 0x63;
            FileType[3] = 0x61;
            FileType[4] = 0x6C;
            FileType[5] = 0x6F;
            FileType[6] = 0x69;
            FileType[7] = 0x64;
            FileType[8] = 0x20;
            FileType[9] = 0x4D;
            FileType[10] = 0x6F;
            FileType[11] = 0x74;
            FileType[12] = 0x69;
            FileType[13] = 0x6F;
            FileType[14] = 0x6E;
            FileType[15] = 0x20;
            FileType[16] = 0x44;
            FileType[17] = 0x61;
            FileType[18] = 0x74;
            FileType[19] = 0x61;
            FileType[20] = 0x20;
            FileType[21] = 0x30;
            FileType[22] = 0x30;
            FileType[23] = 0x30;
            FileType[24] = 0x32;
            FileType[25] = 0x0;
            FileType[26] = 0x4A;
            FileType[27] = 0x4B;
            FileType[28] = 0x4C;
            FileType[29] = 0x4D;
        }

        public static byte[] FileType;
        public String ModelName;
        public uint BoneLength;
        public uint MorphLength;
    }

    public class Frame
    {
        /// <summary>
        /// Names must be set through SetName, or SetLength called, to get the 15-byte field; a
        /// String left at length 0 makes GetByte return no bytes at all.
        /// </summary>
        public void SetName(string str)
        {
            Name = new String(str);
            Name.SetLength(15);
        }

        public String Name;
        public uint FrameNo;
    }

    public class Bone : Frame
    {
        public Bone Copy()
        {
            Bone bone;
            bone = new Bone();
            bone.FrameNo = this.FrameNo;
            bone.Name = this.Name;
            bone.Pose.Trans.X = this.Pose.Trans.X;
            bone.Pose.Trans.Y = this.Pose.Trans.Y;
            bone.Pose.Trans.Z = this.Pose.Trans.Z;
            bone.Pose.Rot.X = this.Pose.Rot.X;
            bone.Pose.Rot.Y = this.Pose.Rot.Y;
            bone.Pose.Rot.Z = this.Pose.Rot.Z;
            bone.Pose.Rot.W = this.Pose.Rot.W;
            return bone;
        }

        /// <summary>
        /// Fills the 64-byte block that Save appends unchanged after each bone record; all bones
        /// share this one static array.
        /// </summary>
        static Bone()
        {
            bytBCParam = new byte[64];
            bytBCParam[0] = 0x14;
            bytBCParam[1] = 0x14;
            bytBCParam[2] = 0x14;
            bytBCParam[3] = 0x14;
            bytBCParam[4] = 0x14;
            bytBCParam[5] = 0x14;
            bytBCParam[6] = 0x14;
            bytBCParam[7] = 0x14;
            bytBCParam[8] = 0x6B;
            bytBCParam[9] = 0x6B;
            bytBCParam[10] = 0x6B;
            bytBCParam[11] = 0x6B;
            bytBCParam[12] = 0x6B;
            bytBCParam[13] = 0x6B;
            bytBCParam[14] = 0x6B;
            bytBCParam[15] = 0x6B;
            bytBCParam[16] = 0x14;
            bytBCParam[17] = 0x14;
            bytBCParam[18] = 0x14;
            bytBCParam[19] = 0x14;
            bytBCParam[20] = 0x14;
            bytBCParam[21] = 0x14;
            bytBCParam[22] = 0x14;
            bytBCParam[23] = 0x6B;
            bytBCParam[24] = 0x6B;
            bytBCParam[25] = 0x6B;
            bytBCParam[26] = 0x6B;
            bytBCParam[27] = 0x6B;
            bytBCParam[28] = 0x6B;
            bytBCParam[29] = 0x6B;
            bytBCParam[30] = 0x6B;
            bytBCParam[31] = 0x1;
            bytBCParam[32] = 0x14;
            bytBCParam[33] = 0x14;
            bytBCParam[34] = 0x14;
            bytBCParam[35] = 0x14;
            bytBCParam[36] = 0x14;
            bytBCParam[37] = 0x14;
            bytBCParam[38] = 0x6B;
            bytBCParam[39] = 0x6B;
            bytBCParam[40] = 0x6B;
            bytBCParam[41] = 0x6B;
            bytBCParam[42] = 0x6B;
            bytBCParam[43] = 0x6B;
            bytBCParam[44] = 0x6B;
            bytBCParam[45] = 0x6B;
            bytBCParam[46] = 0x1;
            bytBCParam[47] = 0x0;
            bytBCParam[48] = 0x14;
            bytBCParam[49] = 0x14;
            bytBCParam[50] = 0x14;
            bytBCParam[51] = 0x14;
            bytBCParam[52] = 0x14;
            bytBCParam[53] = 0x6B;
            bytBCParam[54] = 0x6B;
            bytBCParam[55] = 0x6B;
            bytBCParam[56] = 0x6B;
            bytBCParam[57] = 0x6B;
            bytBCParam[58] = 0x6B;
            bytBCParam[59] = 0x6B;
            bytBCParam[60] = 0x6B;
            bytBCParam[61] = 0x1;
            bytBCParam[62] = 0x0;
            bytBCParam[63] = 0x0;
        }

        public static byte[] bytBCParam;
        /// <summary>
        /// Readonly, so a bone's position and rotation are changed through the fields of this Pose,
        /// never by assigning another Pose.
        /// </summary>
        public readonly MMD.Pose Pose = new MMD.Pose();
    }

    public class Morph : Frame
    {
        public Morph Copy()
        {
            Morph morph;
            morph = new Morph();
            morph.FrameNo = this.FrameNo;
            morph.Name = this.Name;
            morph.Value = this.Value;
            return morph;
        }

        public float Value;
    }

    /// <summary>
    /// One step of a mouth pattern. Tick is measured in music ticks, and the FrameNo inherited
    /// from Frame is measured in animation frames.
    /// </summary>
    public class Morph_Pattern : Morph
    {
        public int Tick;
        public int TickShift;
        public int MuteFrame;
        public Morph_Pattern Next;

        public Morph_Pattern()
        {
            TickShift = 0;
        }
    }

    public class Item
    {
        public Item(string ptrModelName)
        {
            this.Header = new Header(ptrModelName);
            this.Bone = new ArrayList();
            this.Morph = new ArrayList();
        }

        public Item()
        {
            this.Header = new Header();
            this.Bone = new ArrayList();
            this.Morph = new ArrayList();
        }

        /// <summary>
        /// Copies the header and each keyframe through their own Copy methods into new lists, so
        /// adding or removing keyframes on the copy leaves this item's lists alone. Entries must be
        /// Bone and Morph objects respectively, or the casts throw InvalidCastException.
        /// </summary>
        public Item Copy()
        {
            Item item;
            item = new Item();
            item.FileName = this.FileName;
            item.Header = this.Header.Copy();
            item.Bone = new ArrayList();
            for (int i = 0, loopTo = this.Bone.Count - 1; i <= loopTo; i++)
                item.Bone.Add(((MMD.VMD.Bone)this.Bone[i]).Copy());
            item.Morph = new ArrayList();
            for (int i = 0, loopTo1 = this.Morph.Count - 1; i <= loopTo1; i++)
                item.Morph.Add(((MMD.VMD.Morph)this.Morph[i]).Copy());
            return item;
        }

        /// <summary>
        /// Writes the whole file, replacing any file of that name, and every keyframe must have a
        /// Name. With 2 bones and 1 morph the file holds 50 header bytes, 4 for the bone count, 2 ×
        /// 111 bone bytes, 4 for the morph count, 23 morph bytes and 8 closing bytes, 311 in all.
        /// </summary>
        public void Save(string ptrFileName)
        {
            BinaryWriter bwBinaryWriter = null;
            var boneTag = default(MMD.VMD.Bone);
            var morphTag = default(MMD.VMD.Morph);
            // using closes the stream also when a write throws.
            using FileStream file = new FileStream(ptrFileName, FileMode.Create);
            bwBinaryWriter = new BinaryWriter(file);
            bwBinaryWriter.Write(MMD.VMD.Header.FileType);
            bwBinaryWriter.Write(this.Header.ModelName.GetByte());
            // The bone count is written even when it is 0, so that the morph count follows it.
            bwBinaryWriter.Write(this.Bone.Count);
            if (this.Bone.Count > 0)
            {
                // Fixed-size records: a 15-byte name, the frame, 3 position floats, 4 rotation
                // floats, and the 64-byte block.
                for (int i = 0, loopTo = this.Bone.Count - 1; i <= loopTo; i++)
                {
                    boneTag = (MMD.VMD.Bone)this.Bone[i];
                    bwBinaryWriter.Write(boneTag.Name.GetByte());
                    bwBinaryWriter.Write(boneTag.FrameNo);
                    bwBinaryWriter.Write(boneTag.Pose.Trans.X);
                    bwBinaryWriter.Write(boneTag.Pose.Trans.Y);
                    bwBinaryWriter.Write(boneTag.Pose.Trans.Z);
                    bwBinaryWriter.Write(boneTag.Pose.Rot.X);
                    bwBinaryWriter.Write(boneTag.Pose.Rot.Y);
                    bwBinaryWriter.Write(boneTag.Pose.Rot.Z);
                    bwBinaryWriter.Write(boneTag.Pose.Rot.W);
                    bwBinaryWriter.Write(MMD.VMD.Bone.bytBCParam);
                }
            }

            // The morph count is written only when there are morphs; with none, the two zero
            // values below directly follow the bone section.
            if (this.Morph.Count > 0)
            {
                bwBinaryWriter.Write(this.Morph.Count);
                for (int i = 0, loopTo1 = this.Morph.Count - 1; i <= loopTo1; i++)
                {
                    morphTag = (MMD.VMD.Morph)this.Morph[i];
                    // Each morph record is 23 bytes: the 15-byte name, the four-byte frame number
                    // and the float value.
                    bwBinaryWriter.Write(morphTag.Name.GetByte());
                    bwBinaryWriter.Write(morphTag.FrameNo);
                    bwBinaryWriter.Write(morphTag.Value);
                }
            }

            // Two zero Int32 values close the file.
            bwBinaryWriter.Write(0);
            bwBinaryWriter.Write(0);
            file.Close();
        }

        public string FileName;
        public Header Header;
        /// <summary>
        /// Bone holds Bone objects and Morph holds Morph objects; Save and Copy cast every entry to
        /// those types.
        /// </summary>
        public ArrayList Bone;
        public ArrayList Morph;
    }
}
