/*
 * Holds a table for display. DisplayElement entries define the columns by key and formatting flag,
 * and each DisplayRecord carries one row whose m_Items array is indexed by the same column
 * positions. Lookups go from a column key to its index with getColumnIndex, then to text with
 * getItem or getFormatedItem.
 */
namespace Framework.Param
{
    public class DisplayList
    {
        public class DisplayElement
        {
            public string m_ColumnKey;
            public bool m_ThousandsSeparator;
            public DisplayElement( string columnkey )
            {
                m_ColumnKey = columnkey;
                m_ThousandsSeparator = false;
            }
            public DisplayElement( string columnkey, bool thousandsSeparator )
            {
                m_ColumnKey = columnkey;
                m_ThousandsSeparator = thousandsSeparator;
            }
        }

        public class DisplayRecord
        {
            public int m_MasterIndex;
            public bool m_Checked;
            public System.Drawing.Color ForeColor;
            public System.Drawing.Color BackColor;
            public string[] m_Items;
            public DisplayRecord()
            {
                m_MasterIndex = -1;
                m_Checked = false;
                ForeColor = System.Drawing.Color.Empty;
                BackColor = System.Drawing.Color.Empty;
                m_Items = null;
            }
            public void AddItem( params string[] items )
            {
                // Replaces the whole item array rather than appending, so all values must be
                // passed in column order in one call.
                m_Items = items;
            }
        }

        public DisplayElement[] m_Elm;
        public DisplayRecord[]  m_Records;
        public string m_MasterListKey;
        public int m_AutoScrollIndex;

        public DisplayList()
        {
            m_Elm = null;
            m_Records = null;
            m_MasterListKey = string.Empty;
            m_AutoScrollIndex = -1;
        }
        public int getColumnIndex( string columnKey )
        {
            if ( m_Elm == null ) return -1;

            // Returns the first column whose key matches exactly, or -1 when none does or no
            // columns are set.
            for ( int i = 0; i < m_Elm.Length; i++ )
            {
                if ( m_Elm[i].m_ColumnKey == columnKey )
                {
                    return i;
                }
            }
            return -1;
        }
        public string getItem( int columnIndex, int recordIndex )
        {
            // Column or record indexes at or beyond the array lengths, and unset arrays, yield an
            // empty string instead of an item.
            if ( m_Elm == null || m_Elm.Length <= columnIndex ) return string.Empty;
            if ( m_Records == null || m_Records.Length <= recordIndex ) return string.Empty;

            return m_Records[recordIndex].m_Items[columnIndex];
        }
        public string getFormatedItem( int columnIndex, int recordIndex )
        {
            string label = getItem( columnIndex, recordIndex );
            if ( label == string.Empty )
            {
                return label;
            }

            double value;
            // Only columns flagged for thousands separators, and only text that parses as a
            // number, are reformatted. With a comma group separator, "1234567.6" becomes
            // "1,234,568", since "#,0" rounds to a whole number. Parsing and formatting both use
            // the current culture.
            if ( m_Elm[columnIndex].m_ThousandsSeparator && double.TryParse( label, out value ) )
            {
                return value.ToString("#,0");
            }
            return label;
        }
    }
}
