/*
 * ExifTimestamp
 *
 * @(#)WaitCursor.cs
 */
using System;
using System.Windows.Forms;

namespace Tools.Forms
{
    /// <summary>
    /// WaitCursor 待機カーソルの表示・解除
    /// </summary>
    /// <remarks>
    /// Start と End は入れ子にでき、最初の Start から対応する最後の End まで表示します。
    /// Application.DoEvents() の間も待機カーソルのままです。
    /// </remarks>
    public class WaitCursor
    {
        int depth = 0;                  /* Start の入れ子の深さ */

        /// <summary>
        /// 待機カーソルを表示
        /// </summary>
        public void Start()
        {
            if (depth++ == 0) {
                Application.UseWaitCursor = true;
            }
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// 待機カーソルを解除(最後の End で元に戻す)
        /// </summary>
        public void End()
        {
            if (--depth == 0) {
                Application.UseWaitCursor = false;
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
