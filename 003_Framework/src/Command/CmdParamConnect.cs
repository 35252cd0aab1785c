/*
 * Defines a command parameter that hands its text and keys to CmdParam and turns on the base
 * class's always-accept setting when it is built.
 */
using System.Windows.Forms;

namespace Framework.Command
{
    /// <summary>
    /// 接続を示すコマンド
    /// </summary>
    public class CmdParamConnect : CmdParam
    {
        public CmdParamConnect(string txt, string modelKey, string paramKey)
            : base(txt, modelKey, paramKey)
        {
            SetalwaysAccept(true);
        }
    }
}
