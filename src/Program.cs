/*
 * ExifTimestamp
 *
 * @(#)Program.cs
 */
using System;
using System.Windows.Forms;

namespace ExifTimestamp
{
    /// <summary>
    /// Program アプリケーションの開始
    /// </summary>
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// コマンドラインのファイルはフォームが読み込みます。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ExifTimestampForm());
        }
    }
}
