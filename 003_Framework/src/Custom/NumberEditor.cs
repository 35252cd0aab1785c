/*
 * Lets a NumericUpDown be edited digit by digit with the mouse wheel and arrow keys. Attach hooks
 * MouseDown on a control. A right or middle click then calls StartEdit, which builds a
 * NumberUpDownModel from the control, makes the control the Target (the Target setter moves every
 * other event handler onto it) and enters UpDown mode. In the two wheel modes, the wheel and the
 * arrows either change the value of the focused digit or move the focus to another digit. Typing a
 * character switches to DirectInput, where the text is checked against the model's range. EndEdit
 * writes back the model value, the typed value or the starting value, then clears the target, the
 * model, the mode and the tooltip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Framework.Custom
{
    public class NumberEditor
    {
        #region 公開

        /// <summary>
        /// Shared by every editor; when false, showToolTip does nothing and no range hint appears.
        /// </summary>
        public static bool UseToolTip = true;
        /// <summary>
        /// Shared by every editor; when false, validateInput skips checking, so no error icon
        /// appears while typing.
        /// </summary>
        public static bool ValidateOnEdit = true;

        /// <summary>
        /// None means no edit is running. UpDown and LeftRight differ only in what the wheel does:
        /// UpDown changes the focused digit's value and LeftRight moves the focus. The arrow keys
        /// act the same in both. DirectInput is plain typing.
        /// </summary>
        public enum Mode
        {
            None, UpDown, LeftRight, DirectInput
        }

        public Mode CurrentMode
        {
            get { return m_CurrentMode; }
            // Private, so the mode changes only through the editor's own handlers, and each change
            // calls updateCursor so the pointer always matches the mode.
            private set
            {
                m_CurrentMode = value;
                updateCursor();
            }
        }
        public Cursor Cursor
        {
            // Every Mode value has an entry in m_Cursors, so this lookup does not fail for any
            // mode.
            get { return m_Cursors[CurrentMode]; }
        }

        public NumberEditor()
        {
            // The cursors are loaded once per editor from resource bytes; Mode.None uses the
            // system default cursor.
            m_Cursors = new Dictionary<Mode, Cursor>()
            {
                { Mode.None, Cursors.Default },
                { Mode.LeftRight, loadCursor(NumberEditorResource.CursorLeftRight) },
                { Mode.UpDown, loadCursor(NumberEditorResource.CursorUpDown) },
                { Mode.DirectInput, loadCursor(NumberEditorResource.CursorInput) },
            };
        }

        Cursor loadCursor(byte[] resource)
        {
            // Wraps the resource bytes in a MemoryStream because the Cursor constructor reads from
            // a stream.
            using (Stream stream = new MemoryStream(resource))
            {
                return new Cursor(stream);
            }
        }

        public void Attach(NumericUpDown edit)
        {
            // Only MouseDown stays hooked permanently; the wheel, key, text and leave handlers are
            // added when the control becomes Target and removed when it stops being Target.
            edit.MouseDown += new MouseEventHandler(onEditMouseDown);
            var inner = InnerTextBox(edit);
            // Turning off ShortcutsEnabled also turns off the text box's own shortcut menu, so
            // right click can be used to start and end editing.
            inner.ShortcutsEnabled = false;
        }

        /// <summary>
        /// 「マウスでぐりぐり」を開始する
        /// </summary>
        /// <param name="edit">対象のUpDown</param>
        public void StartEdit(NumericUpDown edit)
        {
            // Starting again on the control already being edited does nothing, so its model and
            // backup value are not rebuilt.
            if (edit == Target) { return; }

            // Commits any edit that is running on another control before switching to this one.
            EndEdit(true);

            // The model is built before Target is assigned. If its constructor throws, Target
            // stays null and no handlers are attached; enterEdit catches the exception.
            NumberModel = new NumberUpDownModel(edit);
            Target = edit;
            // Target's setter already updated the cursor for mode None; setting the mode here
            // updates it again to the UpDown cursor.
            CurrentMode = Mode.UpDown;
            // Turning this off lets Up and Down reach onEditKeyDown instead of being used by the
            // control's own stepping.
            Target.InterceptArrowKeys = false;
            // The focused digit is taken from the caret in the text as shown before reformatting;
            // updateText then replaces the text with the model's format and highlights that digit.
            NumberModel.MoveToNearest(InnerEdit.Text, InnerEdit.SelectionStart);
            updateText();
            showToolTip();
        }
        /// <summary>
        /// 「マウスでぐりぐり」を終了する
        /// </summary>
        /// <param name="commit">現在の値を反映するならtrue。キャンセル扱いにするならfalse</param>
        public void EndEdit(bool commit = true)
        {
            // EndEdit is also called when nothing is being edited (from StartEdit, or from the
            // parent click), so the write-back runs only while a target and a model exist.
            if (Target != null && NumberModel != null)
            {
                // This must run before CurrentMode is reset, because fixValue reads isDirectInput
                // to choose which value to keep.
                fixValue(commit);
                if (isWheelMode)
                {
                    // The caret is placed on the focused digit, measured in the control's text
                    // after the value has been written back.
                    Target.Select(NumberModel.CharacterPosition(Target.Text), 0);
                }

                // Hands the arrow keys back to the control's own stepping.
                Target.InterceptArrowKeys = true;
                // An empty message removes any error icon left from direct input.
                setEditError(string.Empty);
            }

            hideToolTip();
            // The reset runs even without a target. Setting Target to null detaches the handlers
            // and sets InnerEdit to null.
            CurrentMode = Mode.None;
            Target = null;
            NumberModel = null;
        }
        /// <summary>
        /// 値を確定又は復元する
        /// </summary>
        void fixValue(bool commit)
        {
            decimal fixed_value;

            if (commit)
            {
                // A commit in DirectInput keeps the control's own Value, not the model's. A commit
                // in a wheel mode keeps the model's Value. A cancel restores BackupValue. For
                // example, start at 10, wheel up to 30 and press Escape, and 10 is written back.
                fixed_value = (isDirectInput
                    // 直接入力の場合は入力値。
                    ? Target.Value
                    // それ以外は、UpDownModelの値。
                    : NumberModel.Value);
            }
            else
            {
                // キャンセルであれば、始めの値。
                fixed_value = NumberModel.BackupValue;
            }

            // Valueを直接変更すると副作用が入るのでチェックし
            // 変わっていなければ変更しない
            if (Target.Value != fixed_value) 
            {
                Target.Value = fixed_value;
            }
        }
        #endregion

        /// <summary>
        /// Backing field for CurrentMode; it starts as None.
        /// </summary>
        Mode m_CurrentMode;
        /// <summary>
        /// wheelで増減できるモード
        /// </summary>
        /// <returns>wheelで増減できるモードであればtrue</returns>
        bool isWheelMode
        {
            get { return CurrentMode == Mode.UpDown || CurrentMode == Mode.LeftRight; }
        }
        /// <summary>
        /// 直接編集できるモード
        /// </summary>
        /// <returns>直接編集できるモードであればtrue</returns>
        bool isDirectInput
        {
            get { return CurrentMode == Mode.DirectInput; }
        }
        /// <summary>
        /// wheelの意味を切り替える
        /// </summary>
        void shiftMode()
        {
            // Toggles only between the two wheel modes. In None or DirectInput a middle click
            // changes nothing, so it cannot bring typing back to wheel editing.
            switch (CurrentMode)
            {
                case Mode.LeftRight:
                    CurrentMode = Mode.UpDown;
                    break;
                case Mode.UpDown:
                    CurrentMode = Mode.LeftRight;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 編集対象のnumeric updown
        /// </summary>
        public NumericUpDown Target
        {
            get { return m_Target; }
            private set
            {
                // Assigning the same control again does nothing, so handlers are never attached
                // twice.
                if (value != m_Target)
                {
                    // Detaches from the old control and its text box before InnerEdit is replaced,
                    // because removeEvents needs the old text box.
                    removeEvents(m_Target, InnerEdit);
                    m_Target = value;
                    // InnerEdit is found again for every new target; for null it becomes null and
                    // addEvents skips the attachment.
                    InnerEdit = InnerTextBox(m_Target);
                    addEvents(m_Target, InnerEdit);
                    updateCursor();
                }
            }
        }
        /// <summary>
        /// UpDownに含まれる編集行コントロール
        /// </summary>
        /// <remarks>
        /// UpDown.ControlsからTextBoxを見つける。
        /// 見つからなければnull
        /// </remarks>
        public TextBox InnerEdit { get; private set; }

        /// <summary>
        /// updownと内包するtextboxにイベントハンドラを添付する。
        /// </summary>
        void addEvents(NumericUpDown updown, TextBox inner_edit)
        {
            // MouseUp goes on the NumericUpDown itself. The wheel, keys, text and focus events go
            // on the inner TextBox, where they actually arrive. The parent's MouseDown lets a
            // click on the surrounding area end or toggle the edit.
            if (updown != null)
            {
                updown.MouseUp += new MouseEventHandler(onEditMouseUp);

                if (inner_edit != null)
                {
                    inner_edit.MouseWheel += new MouseEventHandler(onEditMouseWheel);
                    inner_edit.KeyDown += new KeyEventHandler(onEditKeyDown);
                    inner_edit.KeyPress += new KeyPressEventHandler(onEditKeyPress);
                    inner_edit.TextChanged += new EventHandler(onEditTextChange);
                    inner_edit.Leave += new EventHandler(onEditLeave);
                }

                if (updown.Parent != null)
                {
                    updown.Parent.MouseDown += new MouseEventHandler(onParentMouseDown);
                }
            }
        }
        void removeEvents(NumericUpDown updown, TextBox inner_edit)
        {
            if (updown != null)
            {
                // Removing with a new delegate instance works because delegates compare equal when
                // they have the same target and method.
                updown.MouseUp -= new MouseEventHandler(onEditMouseUp);

                if (inner_edit != null)
                {
                    inner_edit.MouseWheel -= new MouseEventHandler(onEditMouseWheel);
                    inner_edit.KeyDown -= new KeyEventHandler(onEditKeyDown);
                    inner_edit.KeyPress -= new KeyPressEventHandler(onEditKeyPress);
                    inner_edit.TextChanged -= new EventHandler(onEditTextChange);
                    inner_edit.Leave -= new EventHandler(onEditLeave);
                }

                if (updown.Parent != null)
                {
                    updown.Parent.MouseDown -= new MouseEventHandler(onParentMouseDown);
                }
            }
        }

        /// <summary>
        /// UpDownの内部編集行を得る
        /// </summary>
        /// <param name="updown">UpDownコントロール</param>
        /// <returns>内部編集行。得られない場合はnull</returns>
        public static TextBox InnerTextBox(NumericUpDown updown)
        {
            if (updown != null)
            {
                // Returns the first TextBox among the direct child controls; a null updown, or one
                // with no TextBox child, gives null.
                foreach (Control control in updown.Controls)
                {
                    TextBox tb = control as TextBox;

                    if (tb != null)
                    {
                        return tb;
                    }
                }
            }

            return null;
        }

        #region ぐりぐり
        /// <summary>
        /// 範囲表示用のツールチップ
        /// </summary>
        ToolTip m_ToolTip = new ToolTip();
        /// <summary>
        /// 入力エラー表示
        /// </summary>
        ErrorProvider m_ErrorProvider = new ErrorProvider();
        /// <summary>
        /// 使用するカーソル定義
        /// </summary>
        readonly Dictionary<Mode, Cursor> m_Cursors;
        /// <summary>
        /// Backing field for Target; it is changed only through the setter, so the event wiring
        /// always follows it.
        /// </summary>
        NumericUpDown m_Target;

        /// <summary>
        /// カーソルを反映する
        /// </summary>
        void updateCursor()
        {
            // Cursor.Current changes the pointer at once, while the control properties keep it
            // while the mouse hovers over the target, its text box and its parent.
            var cursor = Cursor;
            Cursor.Current = cursor;

            if (Target != null)
            {
                // 個別のコントロールを、外のカーソルから管理
                Target.Cursor = cursor;
                // When no special mode is active, the text box gets the text-entry I-beam rather
                // than the default arrow.
                InnerEdit.Cursor = (cursor == Cursors.Default) ? Cursors.IBeam : cursor;

                var parent = Target.Parent;
                if (parent != null)
                {
                    parent.Cursor = cursor;
                }
            }
        }

        /// <summary>
        /// ツールチップを出す
        /// </summary>
        void showToolTip()
        {
            // Target is set only after NumberModel and is cleared before it, so a non-null Target
            // means a model exists here. Calls from onEditMouseDown outside an edit do nothing.
            if (UseToolTip && Target != null)
            {
                string text = makeToolTipText(NumberModel);

                // A zero delay together with an explicit Show makes the range hint appear at once,
                // next to the target.
                m_ToolTip.InitialDelay = 0;
                m_ToolTip.Show(text, Target);
            }
        }
        /// <summary>
        /// ツールチップを隠す
        /// </summary>
        void hideToolTip()
        {
            // Clears the tooltip text for every control this ToolTip manages.
            m_ToolTip.RemoveAll();
        }
        /// <summary>
        /// ツールチップで表示する文字列を作る
        /// </summary>
        static string makeToolTipText(NumberUpDownModel model)
        {
            // For example, a hex model with range 0 to 255 and DigitPlaces 2 gives "Min: 0x00" and
            // "Max: 0xFF" on two lines.
            return string.Format("Min: {0}\nMax: {1}",
                formatNumber(model.Minimum, model),
                formatNumber(model.Maximum, model));
        }
        static string formatNumber(decimal value, NumberUpDownModel model)
        {
            if (model.Hexadecimal)
            {
                string type = string.Format("X{0}", model.DigitPlaces);
                // Hex bounds are cast to Int64 and padded to DigitPlaces with uppercase digits.
                return "0x" + ((Int64)value).ToString(type);
            }
            else
            {
                // Decimal bounds use the N format, so they show DecimalPlaces fraction digits and
                // the culture's group separators; for example, 1000 with two places shows as
                // 1,000.00 in an English culture.
                string type = string.Format("N{0}", model.DecimalPlaces);
                return value.ToString(type);
            }
        }

        /// <summary>
        /// Set in StartEdit and cleared in EndEdit; it is null whenever no edit is running.
        /// </summary>
        NumberUpDownModel NumberModel { get; set; }
        /// <summary>
        /// 編集行にModelのテキストを反映する
        /// </summary>
        void updateText()
        {
            // Only the wheel modes rewrite the text. In DirectInput the user's typing is left
            // alone. The TextChanged this raises is ignored by onEditTextChange outside
            // DirectInput.
            if (isWheelMode)
            {
                InnerEdit.Text = NumberModel.Text;
                updateSelection();
            }
        }
        /// <summary>
        /// 編集行に現在位置を反映する
        /// </summary>
        void updateSelection()
        {
            if (isWheelMode)
            {
                // Selects exactly one character, the focused digit, so it is shown highlighted.
                InnerEdit.Select(NumberModel.CharacterPosition(InnerEdit.Text), 1);
            }
        }

        /// <summary>
        /// 着目位置を変更する
        /// </summary>
        /// <param name="amount">移動桁数。正は左、負は右</param>
        void movePlace(int amount)
        {
            // The model clamps Place to its allowed range; the highlight then follows the clamped
            // position.
            NumberModel.MovePlace(amount);
            updateSelection();
        }
        /// <summary>
        /// 着目桁の値を変更する
        /// </summary>
        /// <param name="amount"></param>
        void moveDigit(int amount)
        {
            // The model clamps the new value to its range; the text is then rebuilt so that
            // padding and separators stay correct.
            NumberModel.MoveDigit(amount);
            updateText();
        }
        #endregion

        #region イベントハンドラ
        bool isTarget(object sender)
        {
            // Handlers are attached both to the updown and to its text box, so either one counts
            // as the current target.
            return (sender == Target || sender == InnerEdit);
        }
        NumericUpDown toNumericUpDown(object sender)
        {
            // Returns the sender if it is a NumericUpDown, the parent of a TextBox sender if that
            // parent is a NumericUpDown, and null otherwise.
            NumericUpDown updown = sender as NumericUpDown;

            if (updown != null)
            {
                return updown;
            }
            else
            {
                TextBox tb = sender as TextBox;

                if (tb != null)
                {
                    return tb.Parent as NumericUpDown;
                }
                else
                {
                    return null;
                }
            }
        }

        bool enterEdit(object sender)
        {
            // Only a NumericUpDown sender can start an edit; MouseDown from Attach is raised by
            // the updown itself.
            NumericUpDown updown = sender as NumericUpDown;

            if (updown != null)
            {
                updown.Focus();

                // NumberUpDownModel をインスタンス化できないコントロールが渡されると exception
                // とりあえず編集の開始だけで exception が起きているなら、メッセージを出して編集しない
                try
                {
                    StartEdit(updown);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, updown.Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                // Returns true only when an edit actually started, which lets the middle-click
                // path toggle the mode right away.
                return true;
            }

            return false;
        }
        /// <summary>
        /// ダイレクト入力を妥当性検査する
        /// </summary>
        void validateInput()
        {
            if (ValidateOnEdit)
            {
                // Parses the current text; an empty result removes the error icon.
                setEditError(examineInput(InnerEdit.Text));
            }
        }
        /// <summary>
        /// 入力値が妥当化どうか調べる
        /// </summary>
        /// <param name="text">入力テキスト</param>
        /// <returns>入力値が妥当であればエラー文字列はempty。そうでなければエラーメッセージ</returns>
        string examineInput(string text)
        {
            decimal input;

            // The checks run in order: parse, then minimum, then maximum. For example, with range
            // 0 to 100, "abc" or an empty text gives the invalid message and "150" gives the
            // maximum message.
            if (!tryParseInput(text, out input))
            {
                return NumberEditorResource.InputError_Invalid;
            }
            else if (input < NumberModel.Minimum)
            {
                return NumberEditorResource.InputError_Min;
            }
            else if (input > NumberModel.Maximum)
            {
                return NumberEditorResource.InputError_Max;
            }

            return string.Empty;
        }

        /// <summary>
        /// 入力が正しそうかどうかトライする
        /// </summary>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool tryParseInput(string text, out decimal value)
        {
            if (NumberModel.Hexadecimal)
            {
                try
                {
                    // 16進のStringを、一度ulongにキャストしてから、decimalに渡す
                    ulong hex_value = Convert.ToUInt64(text, 16);
                    value = hex_value;

                    return true;
                }
                catch
                {
                    value = 0;
                    return false;
                }
            }
            else
            {
                // decimal.TryParse uses the current culture, so that culture's sign, decimal point
                // and group separators are accepted.
                return decimal.TryParse(text, out value);
            }
        }

        /// <summary>
        /// エディットコントロールのエラー欄にメッセージを設定する
        /// </summary>
        /// <param name="error"></param>
        void setEditError(string error)
        {
            // The error icon is always attached to the NumericUpDown, not to its inner text box.
            m_ErrorProvider.SetError(Target, error);
        }
        #endregion

        #region マウスイベント
        void onEditMouseDown(object sender, MouseEventArgs e)
        {
            // This handler is attached to every control passed to Attach, so the sender may or may
            // not be the current target. A right click on the target commits and ends the edit; a
            // right click on another control starts editing that control.
            if (e.Button == MouseButtons.Right)
            {
                if (isTarget(sender))
                {
                    // 対象に対して右クリック: 終了
                    EndEdit();
                }
                else
                {
                    // 非対象: 編集モード開始
                    enterEdit(sender);
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // A middle click on another control starts editing it and toggles at once, so that
                // edit begins in LeftRight mode.
                if (isTarget(sender))
                {
                    // 対象に対して、WhellClickなら、何度も切り替える（価値有るのか?）
                    shiftMode();
                }
                else if (enterEdit(sender))
                {
                    // 非対象で、かつ編集モード開始できた場合、WheelClickはwheelの意味を切り替える
                    shiftMode();
                }
            }

            // Runs for every button, so the range tooltip reappears while an edit is running.
            showToolTip();
        }
        void onParentMouseDown(object sender, MouseEventArgs e)
        {
            if (Target != null)
            {
                // A left or right click on the empty area of the target's container commits; a
                // middle click there toggles the wheel mode.
                switch (e.Button)
                {
                    case MouseButtons.Left:
                    case MouseButtons.Right:
                        // 関連する枠がLeft or Right クリック: 終了
                        EndEdit();
                        break;

                    case MouseButtons.Middle:
                        // 関連する枠がMiddleクリック: 編集中であれば変更する
                        shiftMode();
                        break;

                    default:
                        break;
                }
            }
        }
        void onEditMouseUp(object sender, MouseEventArgs e)
        {
            // MouseUp is attached to the updown, not to the text box, so the sender here is the
            // NumericUpDown.
            if (e.Button == MouseButtons.Left && isTarget(sender))
            {
                // 対象で左マウスが離れれば、カーソル位置を反映する
                // （この時点ではマウスでのカーソル移動中はInnerEditにまで
                //   選択状況が伝搬されていないので）
                if (isWheelMode)
                {
                    // Re-reads the caret after the mouse has moved it, then snaps the highlight to
                    // the digit nearest to it.
                    NumberModel.MoveToNearest(InnerEdit.Text, InnerEdit.SelectionStart);
                    updateText();
                }
            }
        }
        void onEditMouseWheel(object sender, MouseEventArgs e)
        {
            if (!isTarget(sender)) { return; }

            bool handled = false;

            switch (CurrentMode)
            {
                case Mode.LeftRight:
                    // Moves one place per event whatever the size of Delta; rolling forward
                    // (positive Delta) moves toward more significant digits.
                    movePlace(Math.Sign(e.Delta));
                    handled = true;
                    break;

                case Mode.UpDown:
                    // Integer division by the standard notch size: a 240 delta gives 2 steps,
                    // while a 60 delta from a fine-grained wheel gives 0 steps and no change.
                    moveDigit(e.Delta / SystemInformation.MouseWheelScrollDelta);
                    handled = true;
                    break;

                default:
                    break;
            }

            if (handled)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// キーイベント
        /// </summary>
        void onEditKeyDown(object sender, KeyEventArgs e)
        {
            if (!isTarget(sender)) { return; }

            switch (e.KeyCode)
            {
                // Enter commits and Escape cancels in every mode, DirectInput included.
                case Keys.Return:
                    EndEdit();
                    e.Handled = true;
                    break;

                case Keys.Escape:
                    EndEdit(false);
                    e.Handled = true;
                    break;

                default:
                    if (isWheelMode)
                    {
                        switch (e.KeyCode)
                        {
                            // Left gives +1, toward the more significant digit, to match the sign
                            // rule of movePlace.
                            case Keys.Left:
                                movePlace(1);
                                break;

                            case Keys.Right:
                                movePlace(-1);
                                break;

                            case Keys.Up:
                                moveDigit(1);
                                break;

                            case Keys.Down:
                                moveDigit(-1);
                                break;

                            default:
                                break;
                        }
                        // Every key is marked handled in the wheel modes, but Handled on KeyDown
                        // does not stop KeyPress, so a character key still reaches onEditKeyPress.
                        e.Handled = true;
                    }
                    break;
            }
        }
        /// <summary>
        /// キープレスイベント
        /// </summary>
        void onEditKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!isTarget(sender)) { return; }

            // The first character typed in a wheel mode switches to direct input. KeyPress comes
            // before the character is inserted, so SelectAll makes that character replace the
            // whole formatted text.
            if (isWheelMode)
            {
                // Wheel効果の副モードはやめて、直接記入モードになる
                CurrentMode = Mode.DirectInput;
                // Hands the arrow keys back to the control, so they step the value as usual while
                // typing.
                Target.InterceptArrowKeys = true;
                InnerEdit.SelectAll();
                validateInput();
            }
        }
        /// <summary>
        /// キー入力による値の変化
        /// </summary>
        void onEditTextChange(object sender, EventArgs e)
        {
            if (!isTarget(sender)) { return; }

            // Validates only in DirectInput; the rewrites that updateText makes in the wheel modes
            // are not checked.
            if (isDirectInput)
            {
                validateInput();
            }
        }
        /// <summary>
        /// 枠から外れてフォーカスがなくなる
        /// </summary>
        void onEditLeave(object sender, EventArgs e)
        {
            if (!isTarget(sender)) { return; }

            // Losing focus commits the value, the same as pressing Enter.
            EndEdit();
        }
    }
}
