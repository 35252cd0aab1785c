/*
 * Holds one lazily created instance that owns the application's windows and controllers: the main,
 * selector and log forms, the short-lived dialog forms, keyed lists of mode views and user
 * controls, CSV export bindings, and the registered ContBase controllers. Public static wrappers
 * check InvokeRequired on the selector, main or log form and marshal onto that form's UI thread
 * before running a private instance method that does the work. Remote mode disables the main and
 * selector views and closes dialogs and visible mode views, and local mode enables them again.
 * Closing the main view always passes through the FormClosing handler, which stops the plug-in. A
 * Monitor on a shared lock links a stop requested from another thread to that handler.
 */
using Framework.Param;
using Framework.View;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Framework
{
    //=============================================================================
    /// <summary>
    /// 全Contクラスのコンテナ
    /// </summary>
    public class Conts
    {
        /// <summary>
        /// The single shared instance. _Instance creates it on first use, and nothing in this class
        /// replaces or clears it afterwards.
        /// </summary>
        private static Conts m_Instance = null;

        /// <summary>
        /// Registered controllers, kept in SetCont order. UpdateState, UpdateConnect and
        /// AfterLoadSettingFile all visit them in this order.
        /// </summary>
        private List<ContBase> m_Conts;
        private Form m_ViewMain;
        private Form_Version m_ViewVersion;
        /// <summary>
        /// Most wrappers read this form's InvokeRequired before doing anything else.
        /// SetSelectorView must therefore run before Clear, the Show/Hide wrappers, IntoRemote,
        /// IntoLocal or RequestStopPlugIn are called.
        /// </summary>
        private Form m_ViewSelector;
        private Form_SetRemote m_ViewSetRemote;
        private Form_ToLocal m_ViewToLocal;
        private Form_AdjustingSQA m_ViewAdujustingSQA;
        private Form_License m_ViewLicense;
        /// <summary>
        /// Mode views as key/form pairs. Keys are not checked for uniqueness, and GetView returns
        /// the first entry added with a given key.
        /// </summary>
        private List<V_VIEW> m_Views;
        private List<V_UCTRL> m_UCtrls;
        /// <summary>
        /// One binding per SetSaveCsvButton call. _Save_Csv_Click matches a binding to the clicked
        /// control by reference.
        /// </summary>
        private List<V_CSV> m_Csvs;
        /// <summary>
        /// Created lazily by _ShowLogView, and only while logging is on. While it is null, the log
        /// wrappers run on the caller's thread and WriteLogView text is discarded.
        /// </summary>
        private Form_Log m_ViewLog;

        // 以下はStopPlugIn用
        private bool m_RequestingStopPlugIn;
        /// <summary>
        /// Lock whose owner is in the middle of a stop request or an ExecQuery invocation.
        /// RequestInvokation and _RequestStopPlugIn both take it with TryEnter. After a requested
        /// stop, _CloseX_Click releases it.
        /// </summary>
        private object m_LockRequestingStopPlugIn;

        /**************************************************************************/
        private Conts()
        {
            // Every dialog field starts null, so the null checks in _Clear, _IntoRemote and
            // _IntoLocal skip forms that were never opened.
            m_Conts = new List<ContBase>();
            m_ViewMain = null;
            m_ViewVersion = null;
            m_ViewSelector = null;
            m_ViewSetRemote = null;
            m_ViewToLocal = null;
            m_ViewAdujustingSQA = null;
            m_ViewLicense = null;
            m_Views = new List<V_VIEW>();
            m_UCtrls = new List<V_UCTRL>();
            m_Csvs = new List<V_CSV>();
            m_ViewLog = null;
            m_RequestingStopPlugIn = false;
            m_LockRequestingStopPlugIn = new object();
        }

        /**************************************************************************/
        /// <summary>
        /// インスタンス取得関数
        /// </summary>
        /// <returns>インスタンス</returns>
        private static Conts _Instance()
        {
            // Created on first call. Every static entry point goes through this method, so none of
            // them needs an explicit initialisation step.
            if (m_Instance == null)
            {
                m_Instance = new Conts();
            }
            return m_Instance;
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////

        /**************************************************************************/
        private delegate void _ClearDelegate(bool hideToLocalView);
        /// <summary>
        /// Contsクリア関数
        /// </summary>
        /// <param name="hideToLocalView">LocalToRemoteも消す場合はfalse</param>
        public static void Clear(bool hideToLocalView = true)
        {
            // From a worker thread the call is sent synchronously to the selector's thread, so
            // forms are closed by the thread that owns them. The caller blocks until _Clear has
            // finished.
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(
                    new _ClearDelegate(_Instance()._Clear),
                    new object[] { hideToLocalView }
                );
                return;
            }
            _Instance()._Clear(hideToLocalView);
        }
        /// <summary>
        /// Closes every registered mode view and every open dialog, then empties the controller,
        /// view, user-control and CSV lists and releases Models. The main, selector and log forms
        /// are kept. With hideToLocalView false, the ToLocal form stays open and its field stays
        /// set, so a later HideToLocalView can still close it and return to local mode.
        /// </summary>
        private void _Clear(bool hideToLocalView)
        {
            // 全Viewを閉じる
            m_Views.ForEach((V_VIEW v) =>
            {
                // Each registered view is closed whether or not it is visible. The list is cleared
                // only after all dialogs below are closed, so nothing is skipped while iterating.
                v.m_View.Close();
            });
            // 子Viewを閉じる
            if (m_ViewVersion != null)
            {
                m_ViewVersion.Close();
                m_ViewVersion = null;
            }
            if (m_ViewSetRemote != null)
            {
                m_ViewSetRemote.Close();
                m_ViewSetRemote = null;
            }
            if (m_ViewToLocal != null)
            {
                if (hideToLocalView)
                {
                    m_ViewToLocal.Close();
                    m_ViewToLocal = null;
                }
            }
            if (m_ViewAdujustingSQA != null)
            {
                m_ViewAdujustingSQA.Close();
                m_ViewAdujustingSQA = null;
            }
            if (m_ViewLicense != null)
            {
                m_ViewLicense.Close();
                m_ViewLicense = null;
            }
            // 座標変換バッファ クリア
            m_Csvs.Clear();
            // ブラウザバッファ クリア
            m_Conts.Clear();
            m_Views.Clear();
            m_UCtrls.Clear();
            // リソースの解放
            Models.Clear();
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////

        /**************************************************************************/
        /// <summary>
        /// メインビューの設定
        /// </summary>
        /// <param name="view">ビュー</param>
        public static void SetMainView(Form view)
        {
            // Stores the view and hooks _CloseX_Click to its FormClosing. Every close of the main
            // view, whether from the X button, the Exit menu or RequestStopPlugIn, therefore goes
            // through the prompt or the plug-in stop. Passing null only clears the reference. Each
            // non-null call adds one more subscription, and CloseMainView removes one.
            _Instance().m_ViewMain = view;
            if (view != null)
            {
                _Instance().m_ViewMain.FormClosing += _Instance()._CloseX_Click;
            }
        }
        /// <summary>
        /// メインビューの取得
        /// </summary>
        /// <returns>ビュー</returns>
        public static Form GetMainView()
        {
            return _Instance().m_ViewMain;
        }
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        private delegate void _ViewDelegate();
        /// <summary>
        /// メインビューの表示
        /// </summary>
        public static void ShowMainView()
        {
            // _ShowMainView uses m_ViewMain without a null check, so SetMainView must come before
            // this call.
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._ShowMainView));
                return;
            }
            _Instance()._ShowMainView();
        }
        private void _ShowMainView()
        {
            // The selector is passed as owner. WinForms therefore keeps the main view above the
            // selector, minimises and restores it together with the selector, and closes it when
            // the selector closes.
            m_ViewMain.Show(m_ViewSelector);
        }
        /// <summary>
        /// メインビューの非表示
        /// </summary>
        public static void HideMainView()
        {
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._HideMainView));
                return;
            }
            _Instance()._HideMainView();
        }
        private void _HideMainView()
        {
            if (m_ViewMain != null)
            {
                m_ViewMain.Hide();
            }
        }
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// メインビューの強制終了
        /// </summary>
        public static void CloseMainView()
        {
            // Unhooks _CloseX_Click before closing, so this close shows no confirmation and does
            // not stop the plug-in. The field is then nulled. Wrappers that check m_ViewMain skip
            // it afterwards, but UpdateConnect, ShowMessage and ShowMessageBox still call
            // GetMainView().InvokeRequired and need a main view.
            if (_Instance().m_ViewMain != null)
            {
                _Instance().m_ViewMain.FormClosing -= _Instance()._CloseX_Click;
                _Instance().m_ViewMain.Close();
                _Instance().m_ViewMain = null;
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////

        /**************************************************************************/
        // StopPlugIn:ExecQuery用
        internal static bool RequestInvokation()
        {
            // Tries to take the stop lock without waiting. True means the calling thread now owns
            // it and must call ReleaseInvokation from that same thread. False means another thread
            // holds it, for example during a stop request. Because Monitor is re-entrant, a thread
            // that already owns the lock gets true again and must release once per success.
            return Monitor.TryEnter(_Instance().m_LockRequestingStopPlugIn);
        }
        internal static void ReleaseInvokation()
        {
            // Valid only after a RequestInvokation on the same thread that returned true.
            // Otherwise Monitor.Exit throws SynchronizationLockException.
            Monitor.Exit(_Instance().m_LockRequestingStopPlugIn);
        }
        /**************************************************************************/
        internal static void RequestStopPlugIn()
        {
            // From a worker thread the request is sent synchronously to the selector's thread. If
            // Models already reports the plug-in stopping, the request is dropped and no Invoke is
            // attempted. On the UI thread it runs directly.
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                {
                    _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._RequestStopPlugIn));
                }
                return;
            }
            _Instance()._RequestStopPlugIn();
        }
        private void _RequestStopPlugIn()
        {
            // Does nothing without a main view. TryEnter runs on the UI thread. If another thread
            // holds the lock, for example an ExecQuery caller between RequestInvokation and
            // ReleaseInvokation, the request is skipped. On success the lock is deliberately kept.
            // Close below raises FormClosing on this same thread, and _CloseX_Click releases the
            // lock there, as Monitor requires.
            if (m_ViewMain != null)
            {
                if (!Monitor.TryEnter(_Instance().m_LockRequestingStopPlugIn))
                {
                    return;
                }
                // This flag sends _CloseX_Click down its no-prompt branch. That branch stops the
                // plug-in, clears the flag and releases the lock taken just above.
                _Instance().m_RequestingStopPlugIn = true;
                // リモート切断のエラーメッセージを出力
                // ※Parentに対して呼び出すと抑止されてしまい、メインビューが閉じない
                if (!ScpiPackBase.IsRemote())
                {
                    // Shown only while ScpiPackBase reports not remote. No owner is passed, so the
                    // box is not parented to any form.
                    MessageBox.Show(
                            "Remote connection disconnected; application terminated.",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                    );
                }
                // FormClosing then runs _CloseX_Click, which reaches the m_RequestingStopPlugIn
                // branch. Remote control leaves the view disabled, and Mono does not close a
                // disabled form.
                m_ViewMain.Enabled = true;
                // FormClosing runs synchronously inside this call, so the flag and the lock are
                // handled before Close returns.
                m_ViewMain.Close();
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////

        /**************************************************************************/
        /// <summary>
        /// 製品バージョンViewの表示
        /// </summary>
        /// <param name="parent">親ビュー</param>
        public static void ShowVersionView(IWin32Window parent = null)
        {
            // Creates a new modal form on every call. The owner is the given parent, else the main
            // view, else none. The field holds the form only while ShowDialog blocks, so
            // _IntoRemote, _IntoLocal and _Clear can close it from a nested call. Unlike the
            // wrappers above, this method does no Invoke and must be called on the UI thread.
            _Instance().m_ViewVersion = new Form_Version();

            if (parent != null)
            {
                _Instance().m_ViewVersion.ShowDialog(parent);
            }
            else if (GetMainView() != null)
            {
                _Instance().m_ViewVersion.ShowDialog(GetMainView());
            }
            else
            {
                _Instance().m_ViewVersion.ShowDialog();
            }
            // Reset once the dialog returns, whether the user closed it or another path closed it.
            // Later null checks then skip the disposed form.
            _Instance().m_ViewVersion = null;
        }
        /// <summary>
        /// メニューバーに以下の処理を登録
        /// 製品バージョンViewの表示
        /// </summary>
        /// <param name="mitem">ビュー</param>
        public static void SetVersionButton(ToolStripMenuItem mitem)
        {
            // The handler ignores sender and arguments and calls ShowVersionView with no parent,
            // so the main view becomes the owner when it exists.
            mitem.Click += _Instance()._Version_Click;
        }
        /// <summary>
        /// ボタンに以下の処理を登録
        /// 製品バージョンViewの表示
        /// </summary>
        /// <param name="button">ボタン</param>
        public static void SetVersionButton(Button button)
        {
            button.Click += _Instance()._Version_Click;
        }
        private void _Version_Click(object sender, EventArgs e)
        {
            Conts.ShowVersionView();
        }
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// セレクタビューの設定
        /// </summary>
        /// <param name="view">ビュー</param>
        public static void SetSelectorView(Form view)
        {
            // Attaches no handlers. It only supplies the form whose thread the wrappers marshal
            // onto, so it should be the first view registered.
            _Instance().m_ViewSelector = view;
        }
        /// <summary>
        /// セレクタビューの取得
        /// </summary>
        /// <returns>ビュー</returns>
        public static Form GetSelectorView()
        {
            return _Instance().m_ViewSelector;
        }
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// セレクタビューの表示（通常はLocalView）
        /// </summary>
        public static void ShowSelectorView()
        {
            // The selector's own InvokeRequired decides the thread, and it is then shown on that
            // thread.
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._ShowSelectorView));
                return;
            }
            _Instance()._ShowSelectorView();
        }
        private void _ShowSelectorView()
        {
            if (m_ViewSelector != null)
            {
                m_ViewSelector.Show();
            }
        }
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// セレクタビューの非表示（通常はLocalView）
        /// </summary>
        public static void HideSelectorView()
        {
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._HideSelectorView));
                return;
            }
            _Instance()._HideSelectorView();
        }
        private void _HideSelectorView()
        {
            if (m_ViewSelector != null)
            {
                m_ViewSelector.Hide();
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////

        /**************************************************************************/
        /// <summary>
        /// Remote-GPIB接続設定Viewの表示
        /// ※但し、Modelsを参照するので isRemote==false の時GPIB設定不可
        /// </summary>
        /// <param name="parent">親ビュー</param>
        public static void ShowSetRemoteView(IWin32Window parent = null)
        {
            // Follows the same owner fallback and field lifetime as ShowVersionView. If remote
            // mode starts while this dialog is open, _IntoRemote closes it, which ends the
            // ShowDialog call here.
            _Instance().m_ViewSetRemote = new Form_SetRemote();

            if (parent != null)
            {
                _Instance().m_ViewSetRemote.ShowDialog(parent);
            }
            else if (GetMainView() != null)
            {
                _Instance().m_ViewSetRemote.ShowDialog(GetMainView());
            }
            else
            {
                _Instance().m_ViewSetRemote.ShowDialog();
            }
            _Instance().m_ViewSetRemote = null;
        }
        /// <summary>
        /// メニューバーに以下の処理を登録
        /// Remote-GPIB接続設定Viewの表示
        /// </summary>
        /// <param name="mitem">ビュー</param>
        public static void Set_SetRemoteButton(ToolStripMenuItem mitem)
        {
            // Like the other Set*Button methods, each call adds a Click subscription. The handler
            // opens the dialog with the main view as owner when one exists.
            mitem.Click += _Instance()._SetRemote_Click;
        }
        /// <summary>
        /// ボタンに以下の処理を登録
        /// Remote-GPIB接続設定Viewの表示
        /// </summary>
        /// <param name="button">ボタン</param>
        public static void Set_SetRemoteButton(Button button)
        {
            button.Click += _Instance()._SetRemote_Click;
        }
        private void _SetRemote_Click(object sender, EventArgs e)
        {
            ShowSetRemoteView();
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////

        /**************************************************************************/
        /// <summary>
        /// ToLocalViewの表示
        /// </summary>
        public static void ShowToLocalView()
        {
            // The selector's thread is used for marshalling, and the caller blocks until the form
            // is shown and remote mode is entered.
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._ShowToLocalView));
                return;
            }
            _Instance()._ShowToLocalView();
        }
        /// <summary>
        /// Opens the ToLocal form modeless, owned by the selector, and then enters remote mode.
        /// _IntoRemote disables the main and selector views but leaves this form alone, so it stays
        /// usable as the way back. HideToLocalView closes it and returns to local mode.
        /// </summary>
        private void _ShowToLocalView()
        {
            m_ViewToLocal = new Form_ToLocal();
            m_ViewToLocal.Show(m_ViewSelector);
            _IntoRemote();
        }

        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// 校正(SQA)の表示
        /// </summary>
        public static void ShowAdujustingSQA()
        {
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._ShowAdujustingSQA));
                return;
            }
            _Instance()._ShowAdujustingSQA();
        }
        /// <summary>
        /// Same sequence as _ShowToLocalView, and it also minimises the main view. GetMainView()
        /// must not be null here. _HideAdujustingSQA only calls BringToFront and does not restore
        /// the window state.
        /// </summary>
        private void _ShowAdujustingSQA()
        {
            m_ViewAdujustingSQA = new Form_AdjustingSQA();
            m_ViewAdujustingSQA.Show(m_ViewSelector);
            _IntoRemote();
            Conts.GetMainView().WindowState = FormWindowState.Minimized;
        }

        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// 商標、ライセンスViewの表示
        /// </summary>
        /// <param name="parent">親ビュー</param>
        public static void ShowLicenseView(IWin32Window parent = null)
        {
            // Same owner fallback and field lifetime as ShowVersionView. _IntoRemote and
            // _IntoLocal both close it if it is open.
            _Instance().m_ViewLicense = new Form_License();

            if (parent != null)
            {
                _Instance().m_ViewLicense.ShowDialog(parent);
            }
            else if (GetMainView() != null)
            {
                _Instance().m_ViewLicense.ShowDialog(GetMainView());
            }
            else
            {
                _Instance().m_ViewLicense.ShowDialog();
            }
            _Instance().m_ViewLicense = null;
        }
        /// <summary>
        /// メニューバーに以下の処理を登録
        /// 商標、ライセンスViewの表示
        /// </summary>
        /// <param name="mitem">ビュー</param>
        public static void SetLicenseButton(ToolStripMenuItem mitem)
        {
            mitem.Click += _Instance()._License_Click;
        }
        /// <summary>
        /// ボタンに以下の処理を登録
        /// 商標、ライセンスViewの表示
        /// </summary>
        /// <param name="button">ボタン</param>
        public static void SetLicenseButton(Button button)
        {
            button.Click += _Instance()._License_Click;
        }
        private void _License_Click(object sender, EventArgs e)
        {
            ShowLicenseView();
        }

        // /////////////////////////////////////////////////////////////////////////////

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////

        /**************************************************************************/
        /// <summary>
        /// IsRemote=true
        /// </summary>
        public static void IntoRemote()
        {
            // From a worker thread the call is dropped while the plug-in is stopping, otherwise it
            // is sent synchronously. On the UI thread it always runs, whatever the stopping flag
            // says.
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                {
                    _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._IntoRemote));
                }
                return;
            }
            _Instance()._IntoRemote();
        }
        /// <summary>
        /// Disables the main and selector views and closes the version, remote-setting and license
        /// dialogs. Closing a modal dialog ends its ShowDialog, and the Show*View method waiting on
        /// it then nulls the field again. The ToLocal, SQA and log forms are left open.
        /// </summary>
        private void _IntoRemote()
        {
            // Viewをdisableにする
            if (m_ViewMain != null)
            {
                m_ViewMain.Enabled = false;
            }
            if (m_ViewSelector != null)
            {
                m_ViewSelector.Enabled = false;
            }
            if (m_ViewVersion != null)
            {
                m_ViewVersion.Close();
                m_ViewVersion = null;
            }
            if (m_ViewSetRemote != null)
            {
                m_ViewSetRemote.Close();
                m_ViewSetRemote = null;
            }
            if (m_ViewLicense != null)
            {
                m_ViewLicense.Close();
                m_ViewLicense = null;
            }
            m_Views.ForEach((V_VIEW v) =>
            {
                // Only visible mode views are closed, and hidden ones are left as they are. The
                // entry stays in m_Views after closing, so GetView keeps returning the same Form
                // object.
                if (v.m_View.Visible)
                {
                    v.m_View.Close();
                }
            });
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////

        /**************************************************************************/
        /// <summary>
        /// ToLocalViewを非表示にして、LocalModeのメインを表示
        /// </summary>
        public static void HideToLocalView()
        {
            // The caller blocks until the ToLocal form is closed and local mode is restored on the
            // selector's thread.
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._HideToLocalView));
                return;
            }
            _Instance()._HideToLocalView();
        }
        /// <summary>
        /// Closes the ToLocal form if one is recorded. An ObjectDisposedException from a form that
        /// is already gone is swallowed. _IntoLocal runs even when no ToLocal form existed, so this
        /// call always re-enables the main and selector views.
        /// </summary>
        private void _HideToLocalView()
        {
            if (m_ViewToLocal != null)
            {
                try
                {
                    m_ViewToLocal.Close();
                }
                catch (ObjectDisposedException)
                {
                    // use cases: abnormal condition
                    // In the event that the form field is lost due to a non-normal event
                }
                m_ViewToLocal = null;
            }
            _IntoLocal();
            if (m_ViewMain != null) { m_ViewMain.BringToFront(); }
        }

        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// 校正(SQA)を非表示にして、LocalModeのメインを表示
        /// </summary>
        public static void HideAdujustingSQA()
        {
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._HideAdujustingSQA));
                return;
            }
            _Instance()._HideAdujustingSQA();
        }
        /// <summary>
        /// Same flow as _HideToLocalView for the SQA form. It re-enables the views and raises the
        /// main view, but leaves the minimised window state set by _ShowAdujustingSQA unchanged.
        /// </summary>
        private void _HideAdujustingSQA()
        {
            if (m_ViewAdujustingSQA != null)
            {
                try
                {
                    m_ViewAdujustingSQA.Close();
                }
                catch (ObjectDisposedException)
                {
                    // use cases: abnormal condition
                    // In the event that the form field is lost due to a non-normal event
                }
                m_ViewAdujustingSQA = null;
            }
            _IntoLocal();
            if (m_ViewMain != null) { m_ViewMain.BringToFront(); }
        }
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// IsRemote=false;LocalMode
        /// </summary>
        public static void IntoLocal()
        {
            // Same marshalling rule as IntoRemote: it is dropped from a worker thread while the
            // plug-in is stopping and runs directly on the UI thread.
            if (_Instance().m_ViewSelector.InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                {
                    _Instance().m_ViewSelector.Invoke(new _ViewDelegate(_Instance()._IntoLocal));
                }
                return;
            }
            _Instance()._IntoLocal();
        }
        /// <summary>
        /// Mirrors _IntoRemote but enables the main and selector views. It also closes any open
        /// version, remote-setting or license dialog. Mode views closed by _IntoRemote are not
        /// reopened here.
        /// </summary>
        private void _IntoLocal()
        {
            // Viewをenableに戻す
            if (m_ViewMain != null)
            {
                m_ViewMain.Enabled = true;
            }
            if (m_ViewSelector != null)
            {
                m_ViewSelector.Enabled = true;
            }
            if (m_ViewVersion != null)
            {
                m_ViewVersion.Close();
                m_ViewVersion = null;
            }
            if (m_ViewSetRemote != null)
            {
                m_ViewSetRemote.Close();
                m_ViewSetRemote = null;
            }
            if (m_ViewLicense != null)
            {
                m_ViewLicense.Close();
                m_ViewLicense = null;
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        private class V_VIEW
        {
            /// <summary>
            /// Key/form pair for a mode view. Keys compare with string equality, so case matters.
            /// </summary>
            public string m_Key;
            public Form m_View;
            public V_VIEW(string key, Form view)
            {
                m_Key = key; m_View = view;
            }
        }
        /**************************************************************************/
        /// <summary>
        /// モードView（メイン）の登録
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="view">ビュー</param>
        public static void SetView(string key, Form view)
        {
            // Appends without replacing. With a second entry for the same key, GetView never finds
            // it because Find stops at the first match, but _Clear and _IntoRemote still close it.
            _Instance().m_Views.Add(new V_VIEW(key, view));
        }
        /// <summary>
        /// モードView（メイン）の表示(Hide,Close も可)
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>ビュー</returns>
        public static Form GetView(string key)
        {
            // Linear search in registration order. A missing key throws KeyNotFoundException
            // rather than returning null, unlike GetCont, so callers must register before looking
            // up.
            V_VIEW ret = _Instance().m_Views.Find((V_VIEW f) =>
            {
                return (f.m_Key == key);
            });
            if (ret == null)
            {
                throw new KeyNotFoundException("No such a View name in Conts.GetView(): " + key);
            }
            return ret.m_View;
        }
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// Logビューの表示
        /// </summary>
        public static void ShowLogView()
        {
            // Marshals through the log form itself. While m_ViewLog is still null there is nothing
            // to marshal through, so _ShowLogView, including any Form_Log creation, runs on the
            // calling thread.
            if (_Instance().m_ViewLog != null && _Instance().m_ViewLog.InvokeRequired)
            {
                _Instance().m_ViewLog.Invoke(new _ViewDelegate(_Instance()._ShowLogView));
                return;
            }
            _Instance()._ShowLogView();
        }
        private void _ShowLogView()
        {
            // A form is created only when logging is on and none exists yet. Once created, it is
            // shown again on later calls even if logging has since been turned off.
            if (Models.Log.IsLoggingOn() && m_ViewLog == null)
            {
                m_ViewLog = new Form_Log();
            }
            if (m_ViewLog != null) { m_ViewLog.Show(); }
        }
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// Logビューの非表示
        /// </summary>
        public static void HideLogView()
        {
            if (_Instance().m_ViewLog != null && _Instance().m_ViewLog.InvokeRequired)
            {
                _Instance().m_ViewLog.Invoke(new _ViewDelegate(_Instance()._HideLogView));
                return;
            }
            _Instance()._HideLogView();
        }
        private void _HideLogView()
        {
            // Hiding keeps the form and its text, so a later ShowLogView shows the same contents.
            if (m_ViewLog != null) { m_ViewLog.Hide(); }
        }
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        // LogViewクリアー＆テキスト追加のデリゲート
        private delegate void UpdateLogDelegate(string logtext, bool isClear);
        /// <summary>
        /// LogView クリアー＆テキスト追加用 インタフェース関数
        /// </summary>
        /// <param name="logtext"></param>
        /// <param name="isClear"></param>
        public static void WriteLogView(string logtext, bool isClear = false)
        {
            // Normally sends the write synchronously with Invoke. While the plug-in is stopping it
            // uses BeginInvoke instead, which queues the write and returns without waiting for the
            // UI thread.
            if (_Instance().m_ViewLog != null && _Instance().m_ViewLog.InvokeRequired)
            {
                object[] para = new object[] { logtext, isClear };
                if (!Models.GetStoppingPlugIn())
                {
                    _Instance().m_ViewLog.Invoke(
                        new UpdateLogDelegate(_Instance()._WriteLogView),
                        para
                    );
                }
                else
                {
                    _Instance().m_ViewLog.BeginInvoke(
                        new UpdateLogDelegate(_Instance()._WriteLogView),
                        para
                    );
                }
                return;
            }
            _Instance()._WriteLogView(logtext, isClear);
        }
        /// <summary>
        /// Clearing happens before appending, so one call can replace the contents. For example,
        /// ("", true) only empties the box, ("abc\r\n", true) leaves just that line, and
        /// ("abc\r\n", false) adds it after the existing text.
        /// </summary>
        private void _WriteLogView(string logtext, bool isClear)
        {
            if (m_ViewLog != null)
            {
                TextBox box = m_ViewLog.textBoxLog;
                if (isClear)
                {
                    box.Text = string.Empty;
                }
                if (logtext != string.Empty)
                {
                    box.AppendText(logtext);
                    box.SelectionStart = box.Text.Length;   // キャレットを文末へ移動
                    box.ScrollToCaret();                    // スクロール（キャレット位置へ移動）
                }
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// ユーザーコントロールの設定
        /// </summary>
        /// <param name="uctrl">ユーザーコントロール</param>
        public static void SetUserControl(string key, UserControl uctrl)
        {
            // Appends without replacing, as SetView does. The first entry registered with a key is
            // the one GetUserControl finds.
            _Instance().m_UCtrls.Add(new V_UCTRL(key, uctrl));
        }
        /// <summary>
        /// ユーザーコントロールの取得
        /// </summary>
        /// <returns>ユーザーコントロール</returns>
        public static UserControl GetUserControl(string key)
        {
            // Linear search by key. A missing key throws KeyNotFoundException instead of returning
            // null.
            V_UCTRL ret = _Instance().m_UCtrls.Find((V_UCTRL u) =>
            {
                return (u.m_Key == key);
            });
            if (ret == null)
            {
                throw new KeyNotFoundException("No such a View name in Conts.GetView(): " + key);
            }
            return ret.m_UCtrl;
        }
        /**************************************************************************/
        // 抽象化したUCtrlクラス
        private class V_UCTRL
        {
            public string m_Key;
            public UserControl m_UCtrl;
            public V_UCTRL(string key, UserControl uctrl)
            {
                m_Key = key; m_UCtrl = uctrl;
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        /**************************************************************************/
        /// <summary>
        /// メニューバーに以下の処理を登録
        /// Settingファイルの読込
        /// </summary>
        /// <param name="mitem">ビュー</param>
        public static void SetLoadSettingButton(ToolStripMenuItem mitem)
        {
            // Each call adds a subscription to the shared _Load_Click handler, so registering a
            // control twice opens the dialog twice per click.
            mitem.Click += _Instance()._Load_Click;
        }
        /// <summary>
        /// ボタンに以下の処理を登録
        /// Settingファイルの読込
        /// </summary>
        /// <param name="button">ボタン</param>
        public static void SetLoadSettingButton(Button button)
        {
            button.Click += _Instance()._Load_Click;
        }
        /// <summary>
        /// メニューバーに以下の処理を登録
        /// Settingファイルの保存
        /// </summary>
        /// <param name="mitem">ビュー</param>
        public static void SetSaveSettingButton(ToolStripMenuItem mitem)
        {
            mitem.Click += _Instance()._Save_Click;
        }
        /// <summary>
        /// ボタンに以下の処理を登録
        /// Settingファイルの保存
        /// </summary>
        /// <param name="button">ボタン</param>
        public static void SetSaveSettingButton(Button button)
        {
            button.Click += _Instance()._Save_Click;
        }
        /// <summary>
        /// メニューバーに以下の処理を登録
        /// Paramバッファの初期化
        /// </summary>
        /// <param name="mitem">ビュー</param>
        public static void SetInitSettingButton(ToolStripMenuItem mitem)
        {
            mitem.Click += _Instance()._Init_Click;
        }
        /// <summary>
        /// メニューバーに以下の処理を登録
        /// ブラウザ終了(Main CloseXclick相当)
        /// </summary>
        /// <param name="mitem">ビュー</param>
        public static void SetExitButton(ToolStripMenuItem mitem)
        {
            mitem.Click += _Instance()._Exit_Click;
        }
        /// <summary>
        /// ボタンに以下の処理を登録
        /// ブラウザ終了(Main CloseXclick相当)
        /// </summary>
        /// <param name="button">ボタン</param>
        public static void SetExitButton(Button button)
        {
            button.Click += _Instance()._Exit_Click;
        }
        /// <summary>
        /// メニューバーに以下の処理を登録
        /// 座標変換データのCSV書き出し
        /// </summary>
        /// <param name="fname">初期ファイル名</param>
        /// <param name="mitem">ビュー</param>
        public static void SetSaveCsvButton(
            string fname,
            ToolStripMenuItem mitem,
            params string[] model_keys
        )
        {
            // Subscribes the shared handler and records the control together with the suggested
            // file name and model keys. The handler tells bindings apart by the reference equality
            // of sender. Passing no model keys stores an empty list.
            mitem.Click += _Instance()._Save_Csv_Click;
            _Instance().m_Csvs.Add(new V_CSV(fname, mitem, model_keys));
        }
        /// <summary>
        /// ボタンに以下の処理を登録
        /// 座標変換データのCSV書き出し
        /// </summary>
        /// <param name="fname">初期ファイル名</param>
        /// <param name="button">ボタン</param>
        public static void SetSaveCsvButton(
            string fname,
            Button button,
            params string[] model_keys
        )
        {
            button.Click += _Instance()._Save_Csv_Click;
            _Instance().m_Csvs.Add(new V_CSV(fname, button, model_keys));
        }
        // ///////////////////////////////////////////////////////////////////////////
        private void _Load_Click(object sender, EventArgs e)
        {
            string dname, fname;
            // The dialog starts at the last directory and file name recorded in Models, which
            // _Load_Click and _Save_Click update after each success.
            Models.GetCfgFileName(out dname, out fname);
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = dname;
            dialog.FileName = fname;
            dialog.Filter = "XML File(*.xml)|*.xml|All Files(*.*)|*.*";
            dialog.FilterIndex = 1;
            dialog.Title = "Load Setting file";
            dialog.RestoreDirectory = false;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            // ダイアログを表示し、戻り値が[OK]の場合は、選択したファイルを読み込む
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // 機種混在エラーチェック
                if (!Models.IsValidFile(dialog.FileName) && !ScpiPackBase.IsRemote())
                {
                    // Reached only when Models.IsValidFile rejects the file while not remote. The
                    // file's configuration text is shown and nothing is loaded. In remote mode the
                    // same file skips this branch and goes to Models.Load below.
                    string errmsg = Models.GetConfigFromFile(dialog.FileName);
                    MessageBox.Show(
                            "Loadable file configuration is:"
                            + Environment.NewLine
                            + errmsg,
                            "Information",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                    );
                }
                else if (Models.Load(dialog.FileName))
                {
                    // Only a successful load updates the remembered directory and name, so the
                    // next dialog opens where this file was.
                    dname = Path.GetDirectoryName(dialog.FileName);
                    fname = Path.GetFileName(dialog.FileName);
                    Models.SetCfgFileName(dname, fname);
                }
                else
                {
                    // The failure box is shown only when not remote.
                    if (!ScpiPackBase.IsRemote())
                    {
                        MessageBox.Show(
                                "Failed to load file.",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error
                        );
                    }
                }
            }
        }
        private void _Save_Click(object sender, EventArgs e)
        {
            string dname, fname;
            // Starts from the same remembered location as _Load_Click. OverwritePrompt makes the
            // dialog ask before replacing an existing file.
            Models.GetCfgFileName(out dname, out fname);
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = dname;
            dialog.FileName = fname;
            dialog.Filter = "XML File(*.xml)|*.xml|All Files(*.*)|*.*";
            dialog.FilterIndex = 1;
            dialog.Title = "Save Setting file";
            dialog.RestoreDirectory = false;
            dialog.OverwritePrompt = true;
            dialog.CheckPathExists = true;
            // ダイアログを表示し、戻り値が[OK]の場合は、選択したファイルへ保存する
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (Models.Save(dialog.FileName))
                {
                    // A successful save becomes the remembered location that both dialogs open
                    // next.
                    dname = Path.GetDirectoryName(dialog.FileName);
                    fname = Path.GetFileName(dialog.FileName);
                    Models.SetCfgFileName(dname, fname);
                }
                else
                {
                    if (!ScpiPackBase.IsRemote())
                    {
                        MessageBox.Show(
                                "Failed to save file.",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error
                        );
                    }
                }
            }
        }
        private void _Init_Click(object sender, EventArgs e)
        {
            // Only Yes resets the parameters to their defaults. No leaves every setting untouched.
            DialogResult ret = MessageBox.Show(
                    "OK to initialize all settings?",
                    "Initialize",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
            );
            if (ret == DialogResult.Yes)
            {
                // デフォルトパラメータ
                Models.InitAllParams();
            }
        }
        private void _Exit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the Exit menu or button goes through the same
            // confirmation as the window's X button.
            _Instance().m_ViewMain.Close();
        }
        private void _CloseX_Click(object sender, FormClosingEventArgs e)
        {
            // Sets the stopping flag before anything else. While the prompt below is open,
            // worker-thread wrappers that check GetStoppingPlugIn stop sending synchronous Invokes
            // to the UI thread. Three paths follow: Windows shutdown, a stop already requested,
            // and the user prompt.
            Models.SetStoppingPlugIn(true);
            // Windowsのシャットダウンに対しては問答無用
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                // 再帰呼び出し対策
                _Instance().m_ViewMain.FormClosing -= _Instance()._CloseX_Click;
                // The handler is removed before StopPlugIn, so a second FormClosing during
                // shutdown does not run this logic again.
                Models.StopPlugIn(false);
                return;
            }
            // 要求処理中にメインビューが閉じられた場合
            if (m_RequestingStopPlugIn)
            {
                // 再帰呼び出し対策
                _Instance().m_ViewMain.FormClosing -= _Instance()._CloseX_Click;
                // Stops the plug-in without asking, because _RequestStopPlugIn has already decided
                // to terminate.
                Models.StopPlugIn(false);
                _Instance().m_RequestingStopPlugIn = false;
                // Releases the lock that _RequestStopPlugIn took on this same UI thread. The flag
                // is cleared first, so a later close goes back to the normal prompt path.
                Monitor.Exit(_Instance().m_LockRequestingStopPlugIn);
                return;
            }
            DialogResult ret = MessageBox.Show(
                    "Close this application?",
                    "Close application",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
            );
            if (ret == DialogResult.Yes)
            {
                // After Yes the handler stays subscribed, and the close continues once this
                // handler returns.
                Models.StopPlugIn(false);
            }
            else
            {
                // アプリの強制終了の際、Paramの更新が続いてダイアログが表示され続けるのを防ぐ
                Models.SetStoppingPlugIn(false);
                // Cancelling keeps the main view open. The stopping flag was reset on the line
                // above, so wrappers marshal onto the UI thread again.
                e.Cancel = true;
            }
        }
        private void _Save_Csv_Click(object sender, EventArgs e)
        {
            // Finds the binding by comparing sender references. A control that is not registered,
            // or one whose bindings were removed by Clear, returns silently.
            V_CSV v = _Instance().m_Csvs.Find((V_CSV c) =>
            {
                return (c.m_Sender == sender);
            });
            if (v == null) return;
            SaveFileDialog dialog = new SaveFileDialog();
            // The stored name gets the .csv extension, so a binding registered with "Coord"
            // suggests "Coord.csv". RestoreDirectory is true here, unlike in the settings dialogs,
            // so the current directory is put back after the dialog closes.
            dialog.FileName = v.m_Fname + ".csv";
            dialog.Filter = "CSV File(*.csv)|*.csv|All Files(*.*)|*.*";
            dialog.FilterIndex = 1;
            dialog.Title = "Export CSV file";
            dialog.RestoreDirectory = true;
            dialog.OverwritePrompt = true;
            dialog.CheckPathExists = true;
            // ダイアログを表示し、戻り値が[OK]の場合は、選択したファイルへ書き出す
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The failure box here is shown even in remote mode, unlike the settings load and
                // save handlers.
                if (!Models.SaveCsv(dialog.FileName, v.m_ModelKeys))
                {
                    MessageBox.Show(
                            "Failed to save file.",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                    );
                }
            }
        }
        // 大きくなると怖いのでとりあえず分けておく・・・
        private class V_CSV
        {
            /// <summary>
            /// Name given as the dialog's suggested file name, without extension.
            /// </summary>
            public string m_Fname;
            /// <summary>
            /// The registering control, used only as a reference-equality key in _Save_Csv_Click.
            /// </summary>
            public object m_Sender;
            public List<string> m_ModelKeys;
            public V_CSV(string fname, ToolStripMenuItem mitem, params string[] model_keys)
            {
                m_Fname = fname;
                m_Sender = mitem;
                // ToList copies the keys, so later changes to the caller's array do not affect the
                // binding. A params array passed explicitly as null would make ToList throw.
                m_ModelKeys = model_keys.ToList();
            }
            public V_CSV(string fname, Button button, params string[] model_keys)
            {
                m_Fname = fname;
                m_Sender = button;
                m_ModelKeys = model_keys.ToList();
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// コンテナの追加
        /// </summary>
        /// <param name="cbase">コンテナ</param>
        public static void SetCont(ContBase cbase)
        {
            // Init runs before the controller is added, so a controller whose Init throws is never
            // registered. Duplicate names are accepted, and GetCont returns the first.
            cbase.Init();
            _Instance().m_Conts.Add(cbase);
        }
        /// <summary>
        /// コンテナの取得
        /// </summary>
        /// <param name="contname">コンテナ名</param>
        /// <returns>コンテナ</returns>
        public static ContBase GetCont(string contname)
        {
            // Returns null when no controller has this name. AfterLoadSettingFile relies on that
            // null to skip the DAC block.
            return _Instance().m_Conts.Find((ContBase m) =>
            {
                return (m.GetContname() == contname);
            });
        }
        /// <summary>
        /// コンテナのステートを更新する
        /// </summary>
        /// <param name="type">優先度</param>
        /// <param name="state">機種共通ステート</param>
        /// <param name="lstate">機種固有ステート</param>
        /// <param name="jstate">機種固有ステート</param>
        /// <param name="bstate">機種固有ステート</param>
        internal static void UpdateState(
                string type,
                Meas.State state,
                Meas.LState lstate,
                Meas.JState jstate,
                Meas.BState bstate
        )
        {
            // Runs on the caller's thread with no marshalling, calling each controller in
            // registration order.
            _Instance().m_Conts.ForEach((ContBase c) =>
            {
                c.UpdateState(type, state, lstate, jstate, bstate);
            });
        }
        /// <summary>
        /// SyncModeを設定する
        /// </summary>
        /// <param name="b">SyncMode</param>
        public static void SetSyncMode(bool b)
        {
            // Passes the value straight to Models. No view is updated here.
            Models.SetSyncMode(b);
        }
        /// <summary>
        /// SyncModeを返す
        /// </summary>
        /// <returns>SyncMode</returns>
        public static bool GetSyncMode()
        {
            return Models.GetSyncMode();
        }
        /// <summary>
        /// コンテナのコネクションを更新する
        /// </summary>
        /// <param name="connect">connect</param>
        internal static void UpdateConnect(bool connect)
        {
            // Each controller is called with the connect value passed through the Invoke
            // arguments.
            Action<bool> act = delegate(bool localconnect)
            {
                _Instance().m_Conts.ForEach((ContBase cont) =>
                {
                    cont.UpdateConnect(localconnect);
                });
            };

            // Marshalled synchronously to the main view's thread and dropped while the plug-in is
            // stopping. The main view must be set, because GetMainView() is dereferenced first.
            if (GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                {
                    GetMainView().Invoke(act, connect);
                }
            }
            else
            {
                act(connect);
            }
        }

        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// LoadSettingFile()もしくはInitSetting()が呼ばれた後に呼ばれます。
        /// </summary>
        public static void AfterLoadSettingFile(
                ContBase.UPDATE_ALLPARAMS_EVENT upEvent
        )
        {
            // For each controller it first calls UpdateAllParams and then UpdateView. If a
            // controller named "DAC" is registered, it then rebuilds the ResBaudRate choices. That
            // block sits inside the loop, so with three controllers and a DAC it runs three times,
            // each time starting from a cleared list. The return skips only the rest of the
            // current iteration.
            _Instance().m_Conts.ForEach((ContBase cont) =>
            {
                cont.UpdateAllParams(upEvent);
                cont.UpdateView();
                if (GetCont("DAC") == null) return;
                // DACボーレート取得（初回）
                // ////////////////////////////////////////
                ParamList pl = Models.GetParamList("DAC", "BaudrateList");
                ParamEnum pe = Models.GetParamEnum("DAC", "ResBaudRate");
                pe.ClearItem();
                pe.SetEnable(true);
                for (int i = 0; i < pl.GetItemsSize(); i++)
                {
                    // The first column of each BaudrateList row serves as both the key and the
                    // label of the new item.
                    string k = pl.GetListItem(i).ElementAt(0);
                    pe.AddItem(k, k);
                }
                pe.SortItemsDAC();
                // ////////////////////////////////////////
                GetCont("DAC").InitComboBoxes("ResBaudRate", pe.GetItems());
                // The view receives pe.ToString() as it stands before SetText("0") below. The text
                // set afterwards is not pushed to the view by this method.
                GetCont("DAC").UpdateView("ResBaudRate", pe.ToString());
                pe.SetText("0");
            });
        }
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////////
        // シャットダウンなしであれば停止後の表示になる
        private delegate void _FuncShowMessage(String msg);
        /// <summary>
        /// Does nothing while ScpiPackBase reports remote. Otherwise the box is sent synchronously
        /// to the main view's thread, so the caller blocks until it is dismissed. It is dropped
        /// while the plug-in is stopping.
        /// </summary>
        internal static void ShowMessage(string msg)
        {
            if (ScpiPackBase.IsRemote()) { return; }
            if (GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                {
                    GetMainView().Invoke(
                            new _FuncShowMessage(_Instance()._ShowMessage),
                            new object[] { msg }
                    );
                }
                return;
            }
            _Instance()._ShowMessage(msg);
        }
        private delegate DialogResult _FuncShowMessageBox(string text, string caption, MessageBoxButtons buttons,
                MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, IWin32Window owner);
        /// <summary>
        /// MessageBox.Show on the main view's thread, owned by the main view unless an owner is given.
        /// </summary>
        public static DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons,
                MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, IWin32Window owner = null)
        {
            // From a worker thread this method invokes itself on the main view's thread, where
            // InvokeRequired is false and the box is shown. While the plug-in is stopping it
            // returns DialogResult.None without showing anything. Unlike ShowMessage, it does not
            // check the remote state.
            if (GetMainView().InvokeRequired)
            {
                if (Models.GetStoppingPlugIn()) { return DialogResult.None; }
                return (DialogResult)GetMainView().Invoke(new _FuncShowMessageBox(ShowMessageBox),
                        new object[] { text, caption, buttons, icon, defaultButton, owner });
            }
            // A given owner takes precedence, otherwise the main view owns the box. The
            // defaultButton choice applies in both cases.
            return MessageBox.Show(owner ?? _Instance().m_ViewMain, text, caption, buttons, icon, defaultButton);
        }
        private void _ShowMessage(string msg)
        {
            // Always owned by the main view and always an OK-only information box, so the result
            // is not returned.
            MessageBox.Show(
                    m_ViewMain,
                    msg,
                    "Information",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
            );
        }
    }
}
