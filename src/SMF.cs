/*
 * Holds the layout of a Standard MIDI File and a reader over one shared byte buffer. Each
 * SMF_Track records where its data starts in that buffer and how long it is. Each track has its
 * own cursor in m_nTrackPos, which MoveFirst(i) resets, ReadVariableLengthData(i) advances and
 * EOF(i) tests. m_nPos is a separate whole-buffer cursor, checked against m_nBytesRead.
 */
using System;
using System.Runtime.InteropServices;

/***************
 * SMF_Header
 **************/
class SMF_Header
{
    static public string Type = "MThd";
    static public Int32 Length = 6;

    public Int32 Format;
    public Int32 Tracks;
    public Int32 DeltaTime;
}

/***************
 * SMF_Track
 **************/
class SMF_Track
{
    static public string Type = "MTrk";

    public Int32 Length;
    /// <summary>
    /// Offset of the track's data in the shared buffer; the track ends at Pos + Length.
    /// </summary>
    public Int32 Pos;
}

/***************
 * SMF_Event
 **************/
class SMF_Event
{
    public Int32 DeltaTime;
    public string Name;
    public Int32 status;
    public byte[] Data;

    public SMF_Event()
    {
        DeltaTime = 0;
    }
}

/***************
 * SMF
 **************/
class SMF
{
    public readonly SMF_Header Header = new SMF_Header();
    public SMF_Track[] Tracks;

    /// <summary>
    /// Japanese key names, one row per key signature from seven flats to seven sharps; column 0 is
    /// the major key and column 1 its relative minor.
    /// </summary>
    public static string[,] key = 
    {
        {"変ハ長調","変イ短調"},
        {"変ト長調","変ホ短調"},
        {"変ニ長調","変ロ短調"},
        {"変イ長調", "ヘ短調"},
        {"変ホ長調", "ハ短調"},
        {"変ロ長調", "ト短調"},
        {"ヘ長調"  , "ニ短調"},
        {"ハ長調"  , "イ短調"},
        {"ト長調"  , "ホ短調"},
        {"ニ長調"  , "ロ短調"},
        {"イ長調"  , "嬰へ短調"},
        {"ホ長調"  , "嬰ハ短調"},
        {"ロ長調"  , "嬰ト短調"},
        {"嬰へ長調", "嬰二短調"},
        {"嬰ハ長調", "嬰イ短調"}
    };

    public Int32 MaxTick;
    public Int32 MinTick;
    public Int32 beat_nn_1st;
    public Int32 beat_dd_1st;

    public Int32 GetBytesRead()
    {
        return (m_nBytesRead);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool EOF(Int32 i)
    {
        return (m_nTrackPos[i] >= Tracks[i].Pos + Tracks[i].Length) ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool EOF()
    {
        return (m_nPos >= m_nBytesRead) ? true : false;
    }

    public void MoveFirst(Int32 i)
    {
        m_nTrackPos[i] = Tracks[i].Pos;

        return;
    }

    public void MoveFirst()
    {
        m_nPos = 0;

        return;
    }

    /// <summary>
    /// Decodes a MIDI variable-length number at track i's cursor: each byte adds its low 7 bits,
    /// and a set high bit means another byte follows. Example: 81 00 gives (1 &lt;&lt; 7) + 0 = 128
    /// and moves the cursor two bytes. Throws when the cursor has reached the track end.
    /// </summary>
    public Int32 ReadVariableLengthData(Int32 i)
    {
        Int32 nRetVal = 0;
        do
        {
            nRetVal = (nRetVal << 7) + (m_bytData[m_nTrackPos[i]] & 0x7F);

            if (EOF(i))
            {
                throw new Exception("データが異常です。");
            }
            else
            {
                if ((m_bytData[m_nTrackPos[i]] & 0x80) == 0x00)
                {
                    m_nTrackPos[i]++;
                    break;
                }

                m_nTrackPos[i]++;
            }
        } while (true);

        return nRetVal;
    }

    /// <summary>
    /// Example: {0x0A, 0xFF} gives "0A FF ", with a space after every byte; an empty array gives an
    /// empty string.
    /// </summary>
    public string ComposeHexDump(byte[] bytData)
    {
        string strRetVal = null;

        strRetVal = "";

        for (Int32 i = 0; i < bytData.Length; i++)
        {
            strRetVal += String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0,2:X2} ", bytData[i]);
        }

        return strRetVal;
    }

    private byte[] m_bytData;
    private Int32 m_nBytesRead;
    private Int32 m_nPos;
    private Int32[] m_nTrackPos;
}
