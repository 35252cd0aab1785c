/*
 * Wraps the standard open and save dialogs for mask table files, plus a write-error message box.
 * Both dialog methods start in the folder stored in Models. On OK they write the chosen file's
 * folder back there, so the next dialog opens in it. They return the full path, or an empty string
 * when the user cancels.
 */
using System.IO;
using System.Windows.Forms;

namespace ElleVan.Controller
{
    using Framework;

    /// <summary>
    /// ファイルの＜開く/保存＞
    /// 操作を提供するクラス
    /// </summary>
    class ContFileUtil
    {
        /// <summary>
        /// Open File 画面
        /// </summary>
        /// <returns>選択したファイル名</returns>
        public static string GetOpenFileName()
        {
            string fileName  = string.Empty;
            OpenFileDialog f = new OpenFileDialog();

            f.FileName         = string.Empty;
            f.InitialDirectory = Models.GetMaskFilePath();
            f.Filter           = "Table Data File(*.mask)|*.mask|User Table Data File(*.umsk)|*.umsk";
            // FilterIndex is 1-based, so the first filter (*.mask) is preselected; the user can
            // still switch to *.umsk.
            f.FilterIndex      = 1;
            f.Title            = "Select file";
            f.RestoreDirectory = false;

            if (f.ShowDialog() == DialogResult.OK)
            {
                string path = Path.GetDirectoryName(f.FileName);
                Models.SetMaskFilePath(path);
                fileName = f.FileName;
            }

            return fileName;
        }

        /// <summary>
        /// Save File 画面
        /// </summary>
        /// <returns>保存するファイル名</returns>
        public static string GetSaveFileName()
        {
            string fileName  = string.Empty;
            SaveFileDialog f = new SaveFileDialog();

            // A default name is offered pre-filled, and the only filter allows .umsk files.
            f.FileName         = "User.umsk";
            f.InitialDirectory = Models.GetMaskFilePath();
            f.Filter           = "User Table Data File(*.umsk)|*.umsk";
            f.FilterIndex      = 1;
            f.Title            = "Set file name";
            f.RestoreDirectory = false;

            if (f.ShowDialog() == DialogResult.OK)
            {
                string path = Path.GetDirectoryName(f.FileName);
                Models.SetMaskFilePath(path);
                fileName = f.FileName;
            }

            return fileName;
        }

        /// <summary>
        /// 書込エラー発生通知。
        /// </summary>
        public static void ShowWriteError()
        {
            // The message box appears only when ScpiPackBase.IsRemote returns false; otherwise the
            // error is not displayed here.
            if (!ScpiPackBase.IsRemote())
            {
                MessageBox.Show("Write error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
