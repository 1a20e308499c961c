/*
 * ExifTimestamp
 *
 * @(#)ExifTimestampForm.cs
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Tools;
using Tools.File;
using Tools.Forms;

namespace ExifTimestamp
{
    /// <summary>
    /// ExifTimestampForm The class.
    /// </summary>
    public class ExifTimestampForm : Form
    {
        /// <summary>
        /// Indexes into each row's SubItems, in the order the columns are added in
        /// InitializeComponent, not their DisplayIndex order. SubItems[0] is the row's own text,
        /// which holds the full file path.
        /// </summary>
        const int SUBITEM_FILENAME = 0;      // ファイル名
        /// <summary>
        /// The status cell steers every pass. An empty cell marks a row still to be processed, "○"
        /// one written by Exec, "×" one that failed, and "－" a failed row set aside by the Exec
        /// button so later passes skip it.
        /// </summary>
        const int SUBITEM_STATUS   = 1;      // 結果
        const int SUBITEM_DATETIME = 2;      // Exif情報の撮影日
        const int SUBITEM_MESSAGE  = 3;      // メッセージ
        const int SUBITEM_RENAME   = 4;      // 変更名

        /// <summary>
        /// Also used as the form's title in InitializeComponent.
        /// </summary>
        const string strClassName  = "ExifTimestamp";       	/* Class名、プロジェクト名 */
        const string strDebugTitle = strClassName + ": ";		/* デバック時の接頭詞 */

        /// <summary>
        /// The node paths are passed to XmlSetting by ReadSetting and WriteSetting. The three
        /// fields carry the values between the settings file and the option controls.
        /// </summary>
        struct SettingStruct {
            public const string nodeRename = "Setting/Rename";
            public const string nodePrefix = "Setting/Prefix";
            public const string nodeOldname  = "Setting/Oldname";

            public bool bRename;
            public string strPrefix;
            public bool bOldname;
        };
        /// <summary>
        /// Starts with false, false and a null prefix, and keeps them for any node that ReadSetting
        /// cannot find or parse.
        /// </summary>
        SettingStruct setting = new SettingStruct();                            // XMLファイルから取得・保存する設定内容

        const int SIZEGRIP_SIZE = 16;				/* サイズグリップのサイズ */
        /// <summary>
        /// Set after a successful Exec run, so the next click of the same button rolls back. It is
        /// cleared by the rollback or by a new drop.
        /// </summary>
        bool execFlag = false;							/* 実行中フラグ */
        /// <summary>
        /// Its Start and End calls are paired around each long list operation in this form.
        /// </summary>
        WaitCursor wait = new WaitCursor();				/* WaitCursor */
        /// <summary>
        /// Created on the first paint that can use visual styles, then reused.
        /// </summary>
        VisualStyleRenderer _sizeGripRenderer;
        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// Initializes a new instance of the <see cref="ExifTimestampForm"/> class.
        /// </summary>
        public ExifTimestampForm()
        {

            // この呼び出しは Windows フォーム デザイナで必要です。
            InitializeComponent();

            // The struct default is already false. ExifTimestamp_Load overwrites this when the
            // settings file holds a value.
            setting.bRename = false;
        }
        #endregion
        #region DLLプロジェクト関係

        #region private 変数
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.ToolTip toolTip;
        private Panel panelTop;
        private Label labelMessage;
        private Panel panelFileList;
        private ListView listViewFile;
        private ColumnHeader columnFileName;
        private ColumnHeader columnStatus;
        private ColumnHeader columnDateTime;
        private ColumnHeader columnMessage;
        private Label labelComment;
        private Button buttonExec;
        private Button buttonRedraw;
        private CheckBox checkRename;
        private ColumnHeader columnRename;
        private System.ComponentModel.IContainer components;
        private TextBox textPrefix;
        private Label labelPrefix;
        private CheckBox checkOldname;
        private GroupBox groupOption;
        private ProgressBar progressBar;
        private Label labelStatus;
        #endregion

        #region フォームイベント
        /// <summary>
        /// フォームが現れる時のハンドラ
        /// </summary>
        /// <param name="sender">イベントを起動したオブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ExifTimestamp_Load(object sender, System.EventArgs e)
        {
            // The window position is restored before the settings are copied into the controls.
            XmlLocation.LoadLocation(this);				    // 前回終了時の位置を復元させます
            ReadSetting();                                  // 設定値の読み込み

            // If this changes the check state, checkRename_CheckedChanged runs now, while the list
            // is still empty, so its preview pass returns at once.
            checkRename.Checked = setting.bRename;
            textPrefix.Text = setting.strPrefix;
            checkOldname.Checked = setting.bOldname;

            // The option group and the redraw button are usable only while renaming is on.
            groupOption.Enabled = checkRename.Checked;
            buttonRedraw.Enabled = checkRename.Checked;

            listViewFile.Items.Clear();
            buttonExec.Enabled = false;

            // コマンドラインから起動してきた場合項目を登録
            string[] cmd = System.Environment.GetCommandLineArgs();
            // Element 0 is the program itself, so the file paths start at index 1.
            if (cmd.Length > 1) {
                for (int i = 1; i < cmd.Length; i++) {
                    // A path for which any step throws is left out of the list.
                    try {
                        ListViewItem li = new ListViewItem(cmd[i]);
                        li.ToolTipText = cmd[i];
                        // Adds blank cells so that every index up to SUBITEM_RENAME exists.
                        // SubItems[0] already comes with the item.
                        for (int j = 1; j < listViewFile.Columns.Count; j++) {
                            li.SubItems.Add("");
                        }
                        DateTime fileDateTime = System.IO.File.GetLastWriteTime(cmd[i]);
                        // The last-write time read when the row was added is the time ExecRollback
                        // restores.
                        li.SubItems[SUBITEM_FILENAME].Tag = fileDateTime;
                        li.ToolTipText += "[" + fileDateTime.ToString("yyyy/MM/dd HH:mm:ss") + "]";
                        listViewFile.Items.Add(li);
                    }
                    catch (Exception) { }
                }
                if (listViewFile.Items.Count > 0) {
                    // 画像ファイルの抽出と表示
                    int count;
                    // This preview pass reads dates without touching any file. Exec is enabled
                    // only when at least one row got a date.
                    ExecExifTimestamp(false, out count);
                    if (count > 0) {
                        buttonExec.Enabled = true;
                    }
                    else {
                        buttonExec.Enabled = false;
                    }
                }
            }
            buttonExec.Focus();
        }

        /// <summary>
        /// フォームが閉じた時のハンドラ
        /// </summary>
        /// <param name="sender">イベントを起動したオブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ExifTimestamp_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // 設定値を保存
            setting.bRename = checkRename.Checked;
            setting.bOldname = checkOldname.Checked;
            // The prefix is saved trimmed, the same way ExecExifTimestamp uses it.
            setting.strPrefix = textPrefix.Text.Trim();
            WriteSetting();

            XmlLocation.SaveLocation(this);					// 今回終了時の位置を保存します
        }
        #endregion

        #region ボタンイベント
        /// <summary>
        /// 終了ボタンのハンドラ
        /// </summary>
        /// <param name="sender">イベントを起動したオブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void buttonExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 実行ボタンのハンドラ
        /// </summary>
        /// <param name="sender">イベントを起動したオブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void buttonExec_Click(object sender, System.EventArgs e)
        {
            // The same button applies the change on the first click and undoes it on the second.
            if (!execFlag) {
                ListView li = listViewFile;

                // エラーのあるファイルは undo
                for (int i = 0; i < li.Items.Count; i++) {
                    // A row that failed in the preview is grayed and marked "－". ExecExifTimestamp
                    // then skips it, because it only processes empty-status rows, and ExecRollback
                    // also leaves it alone.
                    if (li.Items[i].SubItems[SUBITEM_STATUS].Text.Equals("×")) {
                        li.Items[i].ForeColor = System.Drawing.Color.Gray;
                        li.Items[i].SubItems[SUBITEM_STATUS].Text = "－";
                    }
                }

                int count = 0;
                // ExecExifTimestamp returns false only for an empty list. It returns true even
                // when every file fails, so the button still switches to its undo label.
                if (ExecExifTimestamp(true, out count)) {
                    buttonExec.Text = "戻す";
                    checkRename.Enabled = false;
                    buttonRedraw.Enabled = false;
                    groupOption.Enabled = false;
                    execFlag = true;
                }
            }
            else {
                // ファイル情報の更新をrollback
                ExecRollback();
                // The option group comes back only when renaming is checked, matching the rule
                // used on load.
                buttonExec.Text = "実行";
                checkRename.Enabled = true;
                buttonRedraw.Enabled = true;
                if (checkRename.Checked) {
                    groupOption.Enabled = true;
                }
                execFlag = false;
            }
            buttonExec.Focus();
        }

        /// <summary>
        /// 再表示ボタンのハンドラ
        /// </summary>
        /// <param name="sender">イベントを起動したオブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void buttonRedraw_Click(object sender, System.EventArgs e) {
            // Repeats the preview, so rows still pending pick up the current prefix and name
            // options. It can disable Exec but never enables it.
            int count = 0;
            ExecExifTimestamp(false, out count);
            if (count == 0) {
                buttonExec.Enabled = false;
            }
        }
        #endregion

        #region Drag&Dropイベント
        /// <summary>
        /// ファイルドラッグ中のハンドラ
        /// </summary>
        /// <param name="sender">イベントを起動したオブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void file_DragEnter(object sender, DragEventArgs e)
        {
            // ドラッグ中のファイルやディレクトリの取得
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                // Any drag that carries files is accepted. file_DragDrop then filters them by
                // whether an Exif date can be read.
                e.Effect = DragDropEffects.All;
            }
            else {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// ファイルドロップ時のハンドラ
        /// </summary>
        /// <param name="sender">イベントを起動したオブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void file_DragDrop(object sender, DragEventArgs e) {
            // The bottom panel is disabled only while a run's loop reads the list, so a drop then
            // is ignored rather than clearing the list under it.
            if (!panelBottom.Enabled) {
                return;
            }
            // Brings the form to the front, since the drop comes from another window.
            this.Activate();
            wait.Start();

            labelStatus.Text = "";

            // 状態の初期化
            buttonExec.Text = "実行";
            // A drop starts a new list, so any pending undo state is dropped with it.
            execFlag = false;
            // The options that Exec locked follow checkRename again, as on load.
            checkRename.Enabled = true;
            groupOption.Enabled = checkRename.Checked;
            buttonRedraw.Enabled = checkRename.Checked;

            // 以前のリストの消去
            listViewFile.Items.Clear();

            // ドラッグ中のファイルやディレクトリの取得
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            // ドロップされた全ファイルの処理
            for (int j = 0; j < files.Length; j++) {
                // Builds each row the same way ExifTimestamp_Load does.
                try {
                    ListViewItem li = new ListViewItem(files[j]);
                    li.ToolTipText = files[j];
                    for (int i = 1; i < listViewFile.Columns.Count; i++) {
                        li.SubItems.Add("");
                    }
                    DateTime fileDateTime = System.IO.File.GetLastWriteTime(files[j]);
                    li.SubItems[SUBITEM_FILENAME].Tag = fileDateTime;
                    li.ToolTipText += "[" + fileDateTime.ToString("yyyy/MM/dd HH:mm:ss") + "]";
                    listViewFile.Items.Add(li);
                }
                catch(Exception) { }
            }
            if (listViewFile.Items.Count > 0) {
                // 画像ファイルの抽出と表示
                int count;
                // This is a preview pass only. No file is written until Exec is clicked.
                ExecExifTimestamp(false, out count);
                if (count > 0) {
                    buttonExec.Enabled = true;
                }
                else {
                    buttonExec.Enabled = false;
                }
            }
            // Ends the wait started at the top of this handler.
            wait.End();
            buttonExec.Focus();
        }
        #endregion

        #region コントロールイベント
        // リスト列について
        private void listViewFile_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
            // Any selection is cleared as soon as it is made, so no row ever stays highlighted.
            if (e.IsSelected) {
                e.Item.Selected = false;
            }
        }

        private void checkRename_CheckedChanged(object sender, EventArgs e) {
            labelStatus.Text = "";

            // Turning renaming on runs the preview again, so the rename column fills in for the
            // pending rows.
            if (checkRename.Checked) {
                groupOption.Enabled = true;
                buttonRedraw.Enabled = true;

                // 画像ファイルの抽出と表示
                int count = 0;
                ExecExifTimestamp(false, out count);
            }
            else {
                groupOption.Enabled = false;
                buttonRedraw.Enabled = false;

                // 項目の変更
                ListView li = listViewFile;
                if (li.Items.Count > 0) {
                    wait.Start();
                    for (int i = 0; i < li.Items.Count; i++) {
                        // Only pending rows lose their proposed name. Rows carrying a status keep
                        // it, because ExecRollback reads the rename column to find a moved file.
                        if (li.Items[i].SubItems[SUBITEM_STATUS].Text.Length <= 0) {
                            li.Items[i].SubItems[SUBITEM_RENAME].Text = "";
                        }
                    }
                    adjustListView();
                    wait.End();
                }
            }
        }
        #endregion

        #region auto position
        /// <summary>
        /// Draws a 16 by 16 size grip in the bottom-right corner of the bottom panel.
        /// </summary>
        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {
            // サイズグリップのサイズの取得
            Size sizeGrip = this.panelBottom.ClientSize;
            // コントロールの右下隅タに描く為のRectangleを作成
            Rectangle r = new Rectangle(
                sizeGrip.Width - SIZEGRIP_SIZE,
                sizeGrip.Height - SIZEGRIP_SIZE,
                SIZEGRIP_SIZE,
                SIZEGRIP_SIZE);

            // Uses the themed status-bar gripper when visual styles are active and define it.
            // Otherwise it falls back to the classic drawing.
            if (Application.RenderWithVisualStyles &&
                VisualStyleRenderer.IsElementDefined(
                VisualStyleElement.Status.Gripper.Normal))
            {
                if (_sizeGripRenderer == null)
                    _sizeGripRenderer =
                        new VisualStyleRenderer(
                        VisualStyleElement.Status.Gripper.Normal);
                _sizeGripRenderer.DrawBackground(e.Graphics, r);
            }
            else
            {
                ControlPaint.DrawSizeGrip(e.Graphics, BackColor, r);
            }
        }

        /// <summary>
        /// The grip's position depends on the panel size, so each resize forces a repaint.
        /// </summary>
        private void panelBottom_Resize(object sender, EventArgs e)
        {
            // サイズグリップをリペイントしてサイズの再描画を行う
            this.panelBottom.Invalidate();
        }
        #endregion
        #endregion

        #region メソッド
        /// <summary>
        /// リストビューのアイテム名を自動調整
        /// </summary>
        private void adjustListView()
        {
            // Width -2 asks the list view to size each column to fit its contents and header. The
            // file-name column is then capped at 200 pixels.
            for (int i = 0; i < listViewFile.Columns.Count; i++) {
                listViewFile.Columns[i].Width = -2;
                if (i == SUBITEM_FILENAME && listViewFile.Columns[i].Width > 200) {
                    listViewFile.Columns[i].Width = 200;
                }
            }
        }

        /// <summary>
        /// Exif情報を取得
        /// </summary>
        private bool ReadExif(string imgFile, out DateTime fileDateTime, out string message) {
            // Returns true only when an Exif DateTimeOriginal tag is found and parsed. On any
            // failure, message names the step that failed, and the out date is not a usable
            // result.
            bool ret = false;
            message = "";

            // The out parameter must be set before any return path.
            fileDateTime = DateTime.Now;
            try {
                // Reading the write time first serves as a check that the file is reachable at
                // all.
                fileDateTime = File.GetLastWriteTime(imgFile);
            }
            catch (Exception) {
                message = "ファイルが読み取れません";
                return false;
            }

            // Exif情報を取得
            Bitmap exifImage = null;
            try {
                // Throws for files GDI+ cannot open as an image, so non-image drops end here.
                exifImage = new Bitmap(imgFile);
            }
            catch (Exception) {
                message = "画像情報を取得できません";
                return false;
            }
            bool exifDateTimeFind = false;
            try {
                // If the tag appears more than once, the last match wins. A value not in the exact
                // "yyyy:MM:dd HH:mm:ss" form makes ParseExact throw, and that is reported like a
                // missing tag.
                foreach (PropertyItem exifProp in exifImage.PropertyItems) {
                    // DateTimeOriginal (ASCII)
                    if (exifProp.Id == 0x9003 && exifProp.Type == 2) {
                        string strdate = System.Text.Encoding.ASCII.GetString(exifProp.Value);
                        // Exif ASCII values end in a NUL byte, which must go before the exact
                        // parse.
                        strdate = strdate.Trim('\0');
                        fileDateTime = DateTime.ParseExact(strdate, "yyyy:MM:dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                        exifDateTimeFind = true;
                    }
                }
            }
            catch (Exception) {
                message = "Exif情報を取得できません";
                return false;
            }
            finally {
                // A Bitmap built from a path keeps the file locked until it is disposed. Without
                // this, the later time change and move on the same file would fail.
                if (exifImage != null) {
                    exifImage.Dispose();
                    exifImage = null;
                }
            }
            if (exifDateTimeFind) {
                ret = true;
            }
            else {
                message = "Exif情報を取得できません";
            }
            return ret;
        }

        // ファイルの更新日を変更
        private bool changeFiletime(string imgFile, DateTime fileDateTime, out string message) {
            // Creation and last-write times are both set to the Exif date. If the second call
            // throws, the creation time has already changed.
            message = "";
            try {
                System.IO.File.SetCreationTime(imgFile, fileDateTime);
                System.IO.File.SetLastWriteTime(imgFile, fileDateTime);
            }
            catch (Exception) {
                message = "ファイル更新日を変更できません";
                return false;
            }
            return true;
        }

        // リネームファイル名を作成
        private string MakeFilename(string oldFile, DateTime dt, string strPrefix, bool bOldName) {
            // With prefix "trip", old name IMG_01.JPG and bOldName true, the result is "trip_"
            // plus the date as yyyyMMdd-HHmmss, then "_IMG_01.JPG". An empty prefix adds no
            // underscore. Only a bare file name is returned, with the original extension.
            string newName = "";
            string keyname = Path.GetFileNameWithoutExtension(oldFile);
            string ext = Path.GetExtension(oldFile);

            // Two photos taken in the same second get the same name. File.Move then throws for the
            // second one, and its row is marked "×".
            string baseTime = dt.ToString("yyyyMMdd-HHmmss");

            if (strPrefix.Length > 0) {
                newName += strPrefix + "_";
            }
            newName += baseTime;
            if (bOldName) {
                newName += "_" + keyname;
            }
            newName += ext;
            return newName;
        }

        // ExifTimestamp に変更
        private bool ExecExifTimestamp(bool mode, out int count) {
            // When mode is false, this only previews. When true, it writes times and renames
            // files. count receives the number of successful rows, which callers use to enable
            // Exec.
            count = 0;
            ListView li = listViewFile;
            if (li.Items.Count == 0) {
                return false;
            }
            wait.Start();
            // The panel stays disabled while DoEvents keeps the window responsive. This is the
            // flag file_DragDrop checks before touching the list.
            panelBottom.Enabled = false;
            progressBar.Minimum = 0;
            progressBar.Maximum = li.Items.Count;
            labelStatus.Text = "";

            // The options are read once, so every row in this run uses the same values.
            bool renameFlag = checkRename.Checked;
            bool oldNameFlag = checkOldname.Checked;
            string strPrefix = textPrefix.Text.Trim();
            int success = 0;
            int fault = 0;
            for (int i = 0; i < li.Items.Count; i++) {
                progressBar.Value = i + 1;
                Application.DoEvents();

                // Only rows with an empty status are processed. Rows marked "○", "×" or "－" keep
                // their results.
                if (li.Items[i].SubItems[SUBITEM_STATUS].Text.Length <= 0) {
                    string imgFile = li.Items[i].Text;
                    DateTime fileDateTime = (DateTime)(li.Items[i].SubItems[SUBITEM_FILENAME].Tag);
                    string message = "";
                    bool ok = true;
                    bool read = true;
                    DateTime exifDateTime;
                    // The item's Tag caches a date found by an earlier pass, either its own read
                    // or a same-name match. This lets Exec reuse the date from the preview instead
                    // of reading the file again.
                    if (li.Items[i].Tag != null) {      // 同名の画像ファイルから取得した
                        exifDateTime = (DateTime)li.Items[i].Tag;
                    }
                    else {
                        read = ReadExif(imgFile, out exifDateTime, out message);
                    }
                    if (read) {
                        li.Items[i].SubItems[SUBITEM_DATETIME].Text = exifDateTime.ToString("yyyy/MM/dd HH:mm:ss");
                        li.Items[i].Tag = exifDateTime;
                        li.Items[i].ToolTipText = imgFile + "[" + fileDateTime.ToString("yyyy/MM/dd HH:mm:ss") + "]\n変更:" + exifDateTime.ToString("yyyy/MM/dd HH:mm:ss");
                        // When changeFiletime fails here, read becomes false, so the rename below
                        // is skipped for this row.
                        if (mode) {
                            read = changeFiletime(imgFile, exifDateTime, out message);
                            if (read) {
                                li.Items[i].SubItems[SUBITEM_STATUS].Text = "○";
                                li.Items[i].ForeColor = System.Drawing.Color.Blue;
                                ok = true;
                            }
                            else {
                                li.Items[i].SubItems[SUBITEM_STATUS].Text = "×";
                                li.Items[i].SubItems[SUBITEM_MESSAGE].Text = message;
                                li.Items[i].ToolTipText += "\n" + message;
                                li.Items[i].ForeColor = System.Drawing.Color.Red;
                                ok = false;
                            }
                        }
                        // The new name is shown even in preview, but the file is moved only in
                        // apply mode. The row's text keeps the old path, and ExecRollback combines
                        // its directory with the rename column to find the moved file.
                        if (renameFlag) {
                            if (read) {
                                string newFile = MakeFilename(imgFile, exifDateTime, strPrefix, oldNameFlag);
                                li.Items[i].SubItems[SUBITEM_RENAME].Text = newFile;
                                li.Items[i].ToolTipText += "\n変更:" + newFile;
                                if (mode) {
                                    string dirName = Path.GetDirectoryName(imgFile);
                                    string newFullPath = Path.Combine(dirName, newFile);
                                    try {
                                        // The times were set before the move, so if the move
                                        // fails, the file keeps its new times while this row shows
                                        // "×". Rollback restores them.
                                        System.IO.File.Move(imgFile, newFullPath);
                                    }
                                    catch (Exception) {
                                        message = "ファイル名を変更できません";
                                        li.Items[i].SubItems[SUBITEM_STATUS].Text = "×";
                                        li.Items[i].SubItems[SUBITEM_MESSAGE].Text = message;
                                        li.Items[i].ToolTipText += "\n" + message;
                                        li.Items[i].ForeColor = System.Drawing.Color.Red;
                                        ok = false;
                                    }
                                }
                            }
                        }
                    }
                    else {
                        // A row whose date could not be read gets no date or new name, only the
                        // failure message.
                        li.Items[i].SubItems[SUBITEM_STATUS].Text = "×";
                        li.Items[i].SubItems[SUBITEM_DATETIME].Text = "";
                        li.Items[i].SubItems[SUBITEM_MESSAGE].Text = message;
                        li.Items[i].ToolTipText = imgFile + "[" + fileDateTime.ToString("yyyy/MM/dd HH:mm:ss") + "]\n" + message;
                        li.Items[i].ForeColor = System.Drawing.Color.Red;
                        ok = false;
                    }

                    // ok is still true for a row that was only previewed, so in preview mode
                    // success counts rows with a readable date.
                    if (ok) {
                        success++;
                    }
                    else {
                        fault++;
                    }
                }
            }

            // Exif情報が不明なファイルについて、同じ名前の画像ファイルから撮影日を取得する
            for (int i = 0; i < li.Items.Count; i++) {
                // Gives a failed or set-aside row the date of another row with the same base name.
                // Everything after the first dot is cut from the name without its extension, so
                // IMG_01.MOV and IMG_01.JPG.xmp both match a row named IMG_01.JPG.
                if (li.Items[i].SubItems[SUBITEM_STATUS].Text.Length > 0 && !li.Items[i].SubItems[SUBITEM_STATUS].Text.Equals("○")) {

                    string imgFile = li.Items[i].Text;
                    DateTime fileDateTime = (DateTime)(li.Items[i].SubItems[SUBITEM_FILENAME].Tag);
                    string keyname = Path.GetFileNameWithoutExtension(imgFile);
                    int idx = keyname.IndexOf('.');
                    if (idx > 0) {
                        keyname = keyname.Substring(0, idx);
                    }

                    for (int j = 0; j < li.Items.Count; j++) {
                        if (i == j) continue;
                        // The candidate must have an empty status. After an apply pass, that rules
                        // out every row just marked "○".
                        if (li.Items[j].SubItems[SUBITEM_STATUS].Text.Length == 0) {
                            string keyname2 = Path.GetFileNameWithoutExtension(li.Items[j].Text);
                            if (String.Compare(keyname, keyname2) == 0) {
                                // The search stops at the first same-name candidate whether or not
                                // it has a cached date. The comparison is case-sensitive.
                                if (li.Items[j].Tag == null) {
                                    break;
                                }
                                DateTime exifDateTime2 = (DateTime)(li.Items[j].Tag);
                                li.Items[i].SubItems[SUBITEM_DATETIME].Text = exifDateTime2.ToString("yyyy/MM/dd HH:mm:ss");
                                li.Items[i].Tag = exifDateTime2;

                                li.Items[i].ToolTipText = imgFile + "[" + fileDateTime.ToString("yyyy/MM/dd HH:mm:ss") + "]\n変更:" + exifDateTime2.ToString("yyyy/MM/dd HH:mm:ss");

                                string message = "同名画像ファイルから取得";

                                // No file is written for this row here, even in apply mode.
                                // Clearing the status makes it pending, so the next Exec writes
                                // its times using the date just cached in Tag.
                                li.Items[i].SubItems[SUBITEM_STATUS].Text = "";
                                li.Items[i].SubItems[SUBITEM_MESSAGE].Text = message;
                                li.Items[i].ForeColor = System.Drawing.Color.Black;
                                // Moves the row from the failure tally to the success tally.
                                success++;
                                fault--;

                                if (renameFlag) {
                                    string newFile = MakeFilename(imgFile, exifDateTime2, strPrefix, oldNameFlag);
                                    li.Items[i].SubItems[SUBITEM_RENAME].Text = newFile;
                                    li.Items[i].ToolTipText += "\n変更:" + newFile;
                                }
                                break;
                            }
                        }
                    }

                }
            }

            adjustListView();
            if (mode) {
                // The label wording differs: apply results are reported as success and failure,
                // preview results as valid and invalid.
                labelStatus.Text = string.Format("成功:{0}  失敗:{1}", success, fault);
            }
            else {
                labelStatus.Text = string.Format("正常:{0}  不正:{1}", success, fault);
            }
            count = success;

            progressBar.Value = 0;
            panelBottom.Enabled = true;
            wait.End();
            return true;
        }

        // 元に戻す
        private void ExecRollback() {
            // Undoes what Exec did for each row that was written, working from the values stored
            // when the rows were added.
            ListView li = listViewFile;
            if (li.Items.Count == 0) {
                return;
            }
            wait.Start();
            panelBottom.Enabled = false;
            progressBar.Minimum = 0;
            progressBar.Maximum = li.Items.Count;
            labelStatus.Text = "";
            for (int i = 0; i < li.Items.Count; i++) {
                progressBar.Value = i + 1;
                Application.DoEvents();

                // Rows marked "○" or "×" by this run get here, "×" ones too since their times may
                // be set before a failed move. Empty rows were never written, and "－" rows are
                // left as they are.
                if (li.Items[i].SubItems[SUBITEM_STATUS].Text.Length != 0) {
                    if (!li.Items[i].SubItems[SUBITEM_STATUS].Text.Equals("－")) {
                        string imgFile = li.Items[i].Text;
                        // This is the last-write time recorded when the file was dropped or passed
                        // on the command line.
                        DateTime fileDateTime = (DateTime)(li.Items[i].SubItems[SUBITEM_FILENAME].Tag);
                        string newFile = li.Items[i].SubItems[SUBITEM_RENAME].Text;

                        // ファイル名変更したファイルを元に戻す
                        // Only a "○" row was moved; a "×" row's move failed or was never tried.
                        if (newFile.Length > 0 && li.Items[i].SubItems[SUBITEM_STATUS].Text.Equals("○")) {
                            string dirName = Path.GetDirectoryName(imgFile);
                            string newFullPath = Path.Combine(dirName, newFile);
                            try {
                                // Moves the file back from the new name in the rename column to
                                // the row's original path.
                                System.IO.File.Move(newFullPath, imgFile);
                            }
                            catch (Exception) {
                                // A file that cannot be moved back keeps its new name and times,
                                // so its row is left as it is.
                                continue;
                            }
                        }

                        // ファイルの更新時間を元に戻す
                        string message = "";
                        // A failure to restore the time is ignored. Clearing the status makes the
                        // row pending, so another Exec applies it again.
                        changeFiletime(imgFile, fileDateTime, out message);
                        li.Items[i].SubItems[SUBITEM_STATUS].Text = "";
                        li.Items[i].ForeColor = System.Drawing.Color.Black;
                    }
                }
            }
            progressBar.Value = 0;
            panelBottom.Enabled = true;
            wait.End();
        }
        #endregion

        /// <summary>
        /// 設定値の取得・保存
        /// </summary>
        #region 設定値の取得・保存
        /// <summary>
        /// ユーザ設定ファイルを読み込む
        /// </summary>
        /// <returns>成否</returns>
        private bool ReadSetting() {
            // Returns false when no settings file loads, leaving the setting values as they were.
            XmlSetting xml = new XmlSetting();

            // ユーザ設定の読み込み
            if (!xml.Load()) {
                return false;
            }

            // 設定値の取得
            #region 設定値の取得
            string strbRename = xml.GetString(SettingStruct.nodeRename);
            // An empty stored value falls back to the value from GetInitialString.
            if (strbRename == null || strbRename.Length == 0) {
                strbRename = xml.GetInitialString(SettingStruct.nodeRename);
            }
            int rename;
            // Any nonzero integer turns the option on. Text that is not a number leaves the
            // current value unchanged.
            if (strbRename != null && strbRename.Length > 0 && Int32.TryParse(strbRename, out rename)) {
                setting.bRename = rename == 0 ? false : true;
            }

            string strPrefix = xml.GetString(SettingStruct.nodePrefix);
            if (strPrefix == null || strPrefix.Length == 0) {
                strPrefix = xml.GetInitialString(SettingStruct.nodePrefix);
            }
            // An empty prefix leaves setting.strPrefix as it was, which is null on a first run.
            if (strPrefix != null && strPrefix.Length > 0) {
                setting.strPrefix = strPrefix;
            }

            string strOldname = xml.GetString(SettingStruct.nodeOldname);
            if (strOldname == null || strOldname.Length == 0) {
                strOldname = xml.GetInitialString(SettingStruct.nodeOldname);
            }
            int oldname;
            if (strOldname != null && strOldname.Length > 0 && Int32.TryParse(strOldname, out oldname)) {
                setting.bOldname = oldname == 0 ? false : true;
            }
            #endregion

            return true;
        }

        /// <summary>
        /// ユーザ設定ファイルを書き込む
        /// </summary>
        /// <returns>成否</returns>
        private bool WriteSetting() {
            XmlSetting xml = new XmlSetting();

            // The load result is not checked, so a missing file still ends in a Save with the
            // values below.
            xml.Load();

            #region 設定値の保存
            // The booleans are stored as "1" and "0", which ReadSetting parses back with TryParse.
            xml.SetString(SettingStruct.nodeRename, setting.bRename ? "1" : "0");
            xml.SetString(SettingStruct.nodePrefix, setting.strPrefix);
            xml.SetString(SettingStruct.nodeOldname, setting.bOldname ? "1" : "0");
            #endregion

            // 設定ファイルに書き込み保存する
            if (!xml.Save()) {
                return false;
            }
            return true;
        }
        #endregion

        #region 使用しているリソースに後処理を実行します。
        /// <summary>
        /// 使用しているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 
        /// true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which holds the tooltip created in
            // InitializeComponent.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExifTimestampForm));
            this.panelBottom = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonExec = new System.Windows.Forms.Button();
            this.groupOption = new System.Windows.Forms.GroupBox();
            this.checkOldname = new System.Windows.Forms.CheckBox();
            this.labelPrefix = new System.Windows.Forms.Label();
            this.textPrefix = new System.Windows.Forms.TextBox();
            this.buttonRedraw = new System.Windows.Forms.Button();
            this.checkRename = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.listViewFile = new System.Windows.Forms.ListView();
            this.columnFileName = new System.Windows.Forms.ColumnHeader();
            this.columnStatus = new System.Windows.Forms.ColumnHeader();
            this.columnDateTime = new System.Windows.Forms.ColumnHeader();
            this.columnMessage = new System.Windows.Forms.ColumnHeader();
            this.columnRename = new System.Windows.Forms.ColumnHeader();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelComment = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.panelFileList = new System.Windows.Forms.Panel();
            this.panelBottom.SuspendLayout();
            this.groupOption.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelFileList.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.labelStatus);
            this.panelBottom.Controls.Add(this.progressBar);
            this.panelBottom.Controls.Add(this.buttonExit);
            this.panelBottom.Controls.Add(this.buttonExec);
            this.panelBottom.Controls.Add(this.groupOption);
            this.panelBottom.Controls.Add(this.buttonRedraw);
            this.panelBottom.Controls.Add(this.checkRename);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 265);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(585, 91);
            this.panelBottom.TabIndex = 1;
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
            this.panelBottom.Resize += new System.EventHandler(this.panelBottom_Resize);
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelStatus.Location = new System.Drawing.Point(454, 16);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(119, 19);
            this.labelStatus.TabIndex = 11;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar.Location = new System.Drawing.Point(12, 61);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(124, 17);
            this.progressBar.TabIndex = 10;
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Location = new System.Drawing.Point(518, 47);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(55, 32);
            this.buttonExit.TabIndex = 11;
            this.buttonExit.Text = "終了";
            this.toolTip.SetToolTip(this.buttonExit, "終了します。");
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonExec
            // 
            this.buttonExec.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExec.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonExec.Location = new System.Drawing.Point(454, 47);
            this.buttonExec.Name = "buttonExec";
            this.buttonExec.Size = new System.Drawing.Size(55, 32);
            this.buttonExec.TabIndex = 10;
            this.buttonExec.Text = "実行";
            this.toolTip.SetToolTip(this.buttonExec, "変更を実行します。");
            this.buttonExec.UseVisualStyleBackColor = true;
            this.buttonExec.Click += new System.EventHandler(this.buttonExec_Click);
            // 
            // groupOption
            // 
            this.groupOption.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupOption.Controls.Add(this.checkOldname);
            this.groupOption.Controls.Add(this.labelPrefix);
            this.groupOption.Controls.Add(this.textPrefix);
            this.groupOption.Location = new System.Drawing.Point(140, 5);
            this.groupOption.Name = "groupOption";
            this.groupOption.Size = new System.Drawing.Size(294, 74);
            this.groupOption.TabIndex = 3;
            this.groupOption.TabStop = false;
            this.groupOption.Text = "オプション";
            // 
            // checkOldname
            // 
            this.checkOldname.AutoSize = true;
            this.checkOldname.Location = new System.Drawing.Point(15, 40);
            this.checkOldname.Name = "checkOldname";
            this.checkOldname.Size = new System.Drawing.Size(155, 16);
            this.checkOldname.TabIndex = 5;
            this.checkOldname.Text = "元の名前を最後に付加する";
            this.toolTip.SetToolTip(this.checkOldname, "ファイル名の最後に元のファイル名を付加します。");
            this.checkOldname.UseVisualStyleBackColor = true;
            // 
            // labelPrefix
            // 
            this.labelPrefix.AutoSize = true;
            this.labelPrefix.Location = new System.Drawing.Point(13, 18);
            this.labelPrefix.Name = "labelPrefix";
            this.labelPrefix.Size = new System.Drawing.Size(105, 12);
            this.labelPrefix.TabIndex = 4;
            this.labelPrefix.Text = "先頭に付加する文字";
            // 
            // textPrefix
            // 
            this.textPrefix.Location = new System.Drawing.Point(124, 15);
            this.textPrefix.MaxLength = 20;
            this.textPrefix.Name = "textPrefix";
            this.textPrefix.Size = new System.Drawing.Size(157, 19);
            this.textPrefix.TabIndex = 2;
            this.toolTip.SetToolTip(this.textPrefix, "先頭に文字を付加する場合は入力して下さい。");
            // 
            // buttonRedraw
            // 
            this.buttonRedraw.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRedraw.Location = new System.Drawing.Point(81, 27);
            this.buttonRedraw.Name = "buttonRedraw";
            this.buttonRedraw.Size = new System.Drawing.Size(53, 28);
            this.buttonRedraw.TabIndex = 2;
            this.buttonRedraw.Text = "再表示";
            this.toolTip.SetToolTip(this.buttonRedraw, "「変更名」を再表示します。");
            this.buttonRedraw.UseVisualStyleBackColor = true;
            this.buttonRedraw.Click += new System.EventHandler(this.buttonRedraw_Click);
            // 
            // checkRename
            // 
            this.checkRename.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkRename.AutoSize = true;
            this.checkRename.Location = new System.Drawing.Point(12, 5);
            this.checkRename.Name = "checkRename";
            this.checkRename.Size = new System.Drawing.Size(122, 16);
            this.checkRename.TabIndex = 1;
            this.checkRename.Text = "ファイル名を変更する";
            this.toolTip.SetToolTip(this.checkRename, "ファイル名を変更する場合はチェックして下さい。");
            this.checkRename.UseVisualStyleBackColor = true;
            this.checkRename.CheckedChanged += new System.EventHandler(this.checkRename_CheckedChanged);
            // 
            // listViewFile
            // 
            this.listViewFile.AllowDrop = true;
            this.listViewFile.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFileName,
            this.columnStatus,
            this.columnDateTime,
            this.columnMessage,
            this.columnRename});
            this.listViewFile.FullRowSelect = true;
            this.listViewFile.LabelWrap = false;
            this.listViewFile.Location = new System.Drawing.Point(12, 6);
            this.listViewFile.MultiSelect = false;
            this.listViewFile.Name = "listViewFile";
            this.listViewFile.ShowItemToolTips = true;
            this.listViewFile.Size = new System.Drawing.Size(561, 191);
            this.listViewFile.TabIndex = 0;
            this.listViewFile.TabStop = false;
            this.toolTip.SetToolTip(this.listViewFile, "ここに画像(JPEG)ファイルをドロップして下さい。");
            this.listViewFile.UseCompatibleStateImageBehavior = false;
            this.listViewFile.View = System.Windows.Forms.View.Details;
            this.listViewFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.file_DragDrop);
            this.listViewFile.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewFile_ItemSelectionChanged);
            this.listViewFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.file_DragEnter);
            // 
            // columnFileName
            // 
            this.columnFileName.DisplayIndex = 1;
            this.columnFileName.Text = "名前";
            this.columnFileName.Width = 189;
            // 
            // columnStatus
            // 
            this.columnStatus.DisplayIndex = 0;
            this.columnStatus.Text = "結果";
            this.columnStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnStatus.Width = 36;
            // 
            // columnDateTime
            // 
            this.columnDateTime.Text = "更新日時";
            this.columnDateTime.Width = 128;
            // 
            // columnMessage
            // 
            this.columnMessage.DisplayIndex = 4;
            this.columnMessage.Text = "メッセージ";
            this.columnMessage.Width = 115;
            // 
            // columnRename
            // 
            this.columnRename.DisplayIndex = 3;
            this.columnRename.Text = "変更名";
            this.columnRename.Width = 106;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelComment);
            this.panelTop.Controls.Add(this.labelMessage);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(585, 62);
            this.panelTop.TabIndex = 2;
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelComment.Location = new System.Drawing.Point(7, 9);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(298, 12);
            this.labelComment.TabIndex = 2;
            this.labelComment.Text = "Exif情報の撮影日により、ファイルの更新日を変更します";
            // 
            // labelMessage
            // 
            this.labelMessage.AllowDrop = true;
            this.labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelMessage.Location = new System.Drawing.Point(12, 31);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(561, 25);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "画像(JPEG)ファイルをドロップして下さい";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelMessage.DragDrop += new System.Windows.Forms.DragEventHandler(this.file_DragDrop);
            this.labelMessage.DragEnter += new System.Windows.Forms.DragEventHandler(this.file_DragEnter);
            // 
            // panelFileList
            // 
            this.panelFileList.Controls.Add(this.listViewFile);
            this.panelFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFileList.Location = new System.Drawing.Point(0, 62);
            this.panelFileList.Name = "panelFileList";
            this.panelFileList.Size = new System.Drawing.Size(585, 203);
            this.panelFileList.TabIndex = 3;
            // 
            // ExifTimestampForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(585, 356);
            this.Controls.Add(this.panelFileList);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(593, 250);
            this.Name = "ExifTimestampForm";
            this.Text = strClassName;
            this.Load += new System.EventHandler(this.ExifTimestamp_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExifTimestamp_FormClosed);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.groupOption.ResumeLayout(false);
            this.groupOption.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelFileList.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
