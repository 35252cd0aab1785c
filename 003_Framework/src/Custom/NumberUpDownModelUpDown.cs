using System.Globalization;
using System.Windows.Forms;

namespace Framework.Custom
{
    partial class NumberUpDownModel
    {
        /// <summary>
        /// Takes the values over from the NumericUpDown being edited. Its thousands separator is
        /// taken over only where the culture's separator is an ASCII character, or where
        /// ForceThousandsSeparator is set.
        /// </summary>
        public NumberUpDownModel(NumericUpDown edit)
            : this(edit.Value, edit.Minimum, edit.Maximum, edit.DecimalPlaces, edit.Increment,
                  ForceThousandsSeparator || (edit.ThousandsSeparator && firstChar(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, ' ') < 0x80),
                  edit.Hexadecimal)
        {
        }
    }
}
