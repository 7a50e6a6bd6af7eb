/*
 * Wraps a text value together with a fixed byte length for binary records. GetByte converts the
 * text to Shift_JIS and pads or cuts it to exactly that many bytes, and Copy carries the length
 * along with the text.
 */
using System.Text;

namespace MMD
{
    public class String
    {
        public String(string pString)
        {
            m_strString = pString;
        }

        public String Copy()
        {
            String str;
            // A String holding null text copies to null, not to a new String.
            if (m_strString is null)
            {
                str = null;
            }
            else
            {
                str = new String(m_strString);
                str.m_length = m_length;
            }

            return str;
        }

        public void SetLength(int newLength)
        {
            this.m_length = newLength;
        }

        public byte[] GetByte()
        {
            byte[] bytBytes;
            bytBytes = this.GetByte(m_length);
            return bytBytes;
        }

        /// <summary>
        /// Returns exactly length bytes: the encoded text, then one 0 byte if room remains, then
        /// 0xFD filler. For example "ab" with length 5 gives 'a', 'b', 0, 0xFD, 0xFD, and text
        /// longer than length is cut with no 0 byte.
        /// </summary>
        public byte[] GetByte(int length)
        {
            byte[] values;
            byte[] bytShiftJIS = null;
            int i;
            values = new byte[length];
            bytShiftJIS = Encoding.GetEncoding("Shift_JIS").GetBytes(m_strString);
            for (i = 0; i < length; i++)
            {
                if (i < bytShiftJIS.Length)
                {
                    values[i] = bytShiftJIS[i];
                }
                else if (i == bytShiftJIS.Length)
                {
                    values[i] = 0x0;
                }
                else
                {
                    values[i] = 0xFD;
                }
            }

            return values;
        }

        public override string ToString()
        {
            string strString;
            strString = m_strString;
            return strString;
        }

        private string m_strString;
        private int m_length;
    }
}
