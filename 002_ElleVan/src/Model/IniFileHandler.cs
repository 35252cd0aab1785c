using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ElleVan.Model
{
    /// <summary>
    /// IniFileHandler Class.
    ///     iniファイルの項目で、値をstringで取得、設定します。
    ///     iniファイルの項目で値を取得する場合は、項目が存在しない場合、戻り値はデフォルトを返します。
    /// </summary>
    class IniFileHandler
    {
        /// <summary>
        /// iniファイルの項目で値を取得
        /// </summary>
        /// <param name="lpAppName">Section name</param>
        /// <param name="lpKeyName">Key name</param>
        /// <param name="lpDefault">Defalut value</param>
        /// <param name="lpReturnedString">value</param>
        /// <param name="nSize">length of value</param>
        /// <param name="lpFileName">ini file path</param>
        /// <returns></returns>
        [DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileString(
            string lpAppName, string lpKeyName, string lpDefault,
            StringBuilder lpReturnedString, uint nSize, string lpFileName);

        /// <summary>
        /// iniファイルの項目で値を取得 - Byte version
        /// </summary>
        /// <param name="lpAppName">Section name</param>
        /// <param name="lpKeyName">Key name</param>
        /// <param name="lpDefault">Defalut value</param>
        /// <param name="lpReturnedString">value</param>
        /// <param name="nSize">length of value</param>
        /// <param name="lpFileName">ini file path</param>
        /// <returns></returns>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        public static extern uint GetPrivateProfileStringByByteArray(
            string lpAppName, string lpKeyName, string lpDefault,
            byte[] lpReturnedString, uint nSize, string lpFileName);

        /// <summary>
        /// iniファイルの項目で値を取得 - int型
        /// </summary>
        /// <param name="lpAppName"></param>
        /// <param name="lpKeyName"></param>
        /// <param name="nDefault"></param>
        /// <param name="lpFileName"></param>
        /// <returns></returns>
        [DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

        /// <summary>
        /// iniファイルの項目に値を書き込む。
        /// </summary>
        /// <param name="lpAppName"></param>
        /// <param name="lpKeyName"></param>
        /// <param name="lpString"></param>
        /// <param name="lpFileName"></param>
        /// <returns></returns>
        [DllImport("KERNEL32.DLL")]
        public static extern uint WritePrivateProfileString(string lpAppName, string lpKeyName, 
            string lpString, string lpFileName);
    }
}
