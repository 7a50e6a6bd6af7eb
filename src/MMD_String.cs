/*
 * Encodes a string as Shift_JIS into a fixed-length byte field, placing a single 0 right after the
 * text and filling the rest with 0xFD.
 */
using System.Text;

class MMD_String
{
    private string m_strString;

    public MMD_String(string strString)
    {
        m_strString = strString;
    }

    /// <summary>
    /// Example: "ab" with length 5 gives 61 62 00 FD FD; text longer than length is cut with no 0
    /// byte.
    /// </summary>
    public byte[] GetByte(int length)
    {
        byte[] bytString = null;

        bytString = new byte[length];

        byte[] bytTmp = System.Text.Encoding.GetEncoding("Shift_JIS").GetBytes(m_strString);

        for (int i = 0; i < length; i++)
        {
            if (i < bytTmp.Length)
            {
                bytString[i] = bytTmp[i];
            }
            else if (i == bytTmp.Length)
            {
                bytString[i] = 0;
            }
            else
            {
                bytString[i] = 0xFD;
            }
        }

        return bytString;
    }
}
