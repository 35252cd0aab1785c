/*
 * Registers three abbreviations under a key, each mapping a short token to its longer mixed-case
 * command word.
 */
using System.Windows.Forms;
using Framework;
using JTL.Model;

namespace JTL.SCPI
{
    public class ScpiPackJTL : ScpiPackBase
    {
        public ScpiPackJTL(string key) : base(key)
        {
            AddAbbreviation("LTR", "LinkTRaining");
            AddAbbreviation("LINK", "LINKup");
            AddAbbreviation("DMY", "DMYcommand");
        }
    }
}
