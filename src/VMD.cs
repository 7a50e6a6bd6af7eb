/*
 * Models the contents of a VMD motion file: a header with a fixed 30-byte file type and a model
 * name, followed by bone and morph keyframes. A frame stores its name twice, as the given string
 * and as a fixed-width Shift_JIS field built by MMD_String. That field is 20 bytes for the model
 * name and 15 for bone or morph names. VMD builds only the header, so its Bone and Morph arrays
 * stay null until the caller assigns them. These types only carry values and fixed byte blocks;
 * nothing here reads or writes a file.
 */
using System;

/***************
 * VMD_Header
 * Byte Size Type          Description
 *  0   30  byte[30]       Vocaloid Motion Data 0002
 * 30   20  byte[20]       Model name
 * 50    4  Unsigned int   Bone data count (0-15000)
 * 54    8  byte[]         Bone data (111 bytes per each)
 * 62    ?  byte[]         "
 * 70    ?  byte[]         "
 * 78    ?  byte[]         "  :
 * 78    ?  byte[]         :
 * ?     4  Unsigned int   Morph data count  (0-5000)
 * ?     ?  byte[]         Morph data (23 bytes per each)
 * ?     ?  byte[]         "
 * ?     ?  byte[]         "
 * ?     ?  byte[]         "  :
 * ?     ?  byte[]         :
 * ?     ?  byte[]         Camera data and so on
 **************/
class VMD_Header
{
    /// <summary>
    /// All headers share this field, which the static constructor fills once, so every header
    /// carries the same 30-byte file type.
    /// </summary>
    public static byte[] FileType;
    public byte[] ModelName;
    /// <summary>
    /// Counts of bone and morph records; they are not derived from VMD's arrays, so a caller must
    /// keep them in step.
    /// </summary>
    public UInt32 BoneLength;
    public UInt32 MorphLength;

    /// <summary>
    /// Encodes the model name into the 20-byte field; a longer name is cut without a terminating 0.
    /// </summary>
    public VMD_Header(string strModelName)
    {
        MMD_String s = null;

        s = new MMD_String(strModelName);
        ModelName = s.GetByte(20);
    }

    static VMD_Header()
    {
        FileType = new byte[30];
        FileType[0] = 86;
        FileType[1] = 111;
        FileType[2] = 99;
        FileType[3] = 97;
        FileType[4] = 108;
        FileType[5] = 111;
        FileType[6] = 105;
        FileType[7] = 100;
        FileType[8] = 32;
        FileType[9] = 77;
        FileType[10] = 111;
        FileType[11] = 116;
        FileType[12] = 105;
        FileType[13] = 111;
        FileType[14] = 110;
        FileType[15] = 32;
        FileType[16] = 68;
        FileType[17] = 97;
        FileType[18] = 116;
        FileType[19] = 97;
        FileType[20] = 32;
        FileType[21] = 48;
        FileType[22] = 48;
        FileType[23] = 48;
        FileType[24] = 50;
        FileType[25] = 0;
        FileType[26] = 74;
        FileType[27] = 75;
        FileType[28] = 76;
        FileType[29] = 77;
    }
}

/***************
 * VMD_Frame
 **************/
class VMD_Frame
{
    public byte[] MMD_Name;
    public string Name;
    public UInt32 Frame;

    /// <summary>
    /// Sets the readable name and its 15-byte Shift_JIS field together, so names should be set only
    /// through this method to keep the two matching.
    /// </summary>
    public void SetName(string strName)
    {
        MMD_String s = null;

        Name = strName;

        s = new MMD_String(strName);
        MMD_Name = s.GetByte(15);
    }
}

/***************
 * VMD_Bone
 * Byte Size     Type             Description
 *  0   15       char[15]         Bone name
 * 15    4       int              Frame number
 * 19    4       float            X offset from the bone root
 * 23    4       float            Y
 * 27    4       float            Z
 * 31    4       float            X rotation (Quarternion not Euler angle)
 * 35    4       float            Y
 * 39    4       float            Z
 * 43    4       float            W
 * 47   64       byte[64]         Parameters (bytBCParam)
 **************/
class VMD_Bone : VMD_Frame
{
    /// <summary>
    /// X, Y, Z and QX to QW follow, in order, the float fields of the bone record layout above.
    /// </summary>
    public float X;
    public float Y;
    public float Z;
    public float QX;
    public float QY;
    public float QZ;
    public float QW;

    /// <summary>
    /// A single 64-byte parameter block shared by every bone and filled once in the static
    /// constructor; changing it changes the block for all bones.
    /// </summary>
    public static byte[] bytBCParam;

    static VMD_Bone()
    {
        bytBCParam = new byte[64];
        bytBCParam[0] = 20;
        bytBCParam[1] = 20;
        bytBCParam[2] = 20;
        bytBCParam[3] = 20;
        bytBCParam[4] = 20;
        bytBCParam[5] = 20;
        bytBCParam[6] = 20;
        bytBCParam[7] = 20;
        bytBCParam[8] = 107;
        bytBCParam[9] = 107;
        bytBCParam[10] = 107;
        bytBCParam[11] = 107;
        bytBCParam[12] = 107;
        bytBCParam[13] = 107;
        bytBCParam[14] = 107;
        bytBCParam[15] = 107;
        bytBCParam[16] = 20;
        bytBCParam[17] = 20;
        bytBCParam[18] = 20;
        bytBCParam[19] = 20;
        bytBCParam[20] = 20;
        bytBCParam[21] = 20;
        bytBCParam[22] = 20;
        bytBCParam[23] = 107;
        bytBCParam[24] = 107;
        bytBCParam[25] = 107;
        bytBCParam[26] = 107;
        bytBCParam[27] = 107;
        bytBCParam[28] = 107;
        bytBCParam[29] = 107;
        bytBCParam[30] = 107;
        bytBCParam[31] = 1;
        bytBCParam[32] = 20;
        bytBCParam[33] = 20;
        bytBCParam[34] = 20;
        bytBCParam[35] = 20;
        bytBCParam[36] = 20;
        bytBCParam[37] = 20;
        bytBCParam[38] = 107;
        bytBCParam[39] = 107;
        bytBCParam[40] = 107;
        bytBCParam[41] = 107;
        bytBCParam[42] = 107;
        bytBCParam[43] = 107;
        bytBCParam[44] = 107;
        bytBCParam[45] = 107;
        bytBCParam[46] = 1;
        bytBCParam[47] = 0;
        bytBCParam[48] = 20;
        bytBCParam[49] = 20;
        bytBCParam[50] = 20;
        bytBCParam[51] = 20;
        bytBCParam[52] = 20;
        bytBCParam[53] = 107;
        bytBCParam[54] = 107;
        bytBCParam[55] = 107;
        bytBCParam[56] = 107;
        bytBCParam[57] = 107;
        bytBCParam[58] = 107;
        bytBCParam[59] = 107;
        bytBCParam[60] = 107;
        bytBCParam[61] = 1;
        bytBCParam[62] = 0;
        bytBCParam[63] = 0;
    }
}

/***************
 * VMD_Morph
 **************/
class VMD_Morph : VMD_Frame
{
    public float Value;
}

/***************
 * VMD
 **************/
class VMD
{
    public VMD_Header Header;
    public VMD_Bone[] Bone;
    public VMD_Morph[] Morph;

    public VMD(string strModelName)
    {
        Header = new VMD_Header(strModelName);
    }
}
