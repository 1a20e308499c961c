/*
 * ExifTimestamp
 *
 * @(#)XmlLocation.cs
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Tools.File;

namespace Tools.Forms
{
    /// <summary>
    /// XmlLocation フォームの位置と大きさを設定ファイルに保存・復元
    /// </summary>
    public static class XmlLocation
    {
        /// <summary>
        /// The four values are separate elements under Location in the same settings file that
        /// holds the other settings.
        /// </summary>
        const string nodeLeft   = "Location/Left";
        const string nodeTop    = "Location/Top";
        const string nodeWidth  = "Location/Width";
        const string nodeHeight = "Location/Height";

        /// <summary>
        /// 前回保存した位置と大きさを復元(保存が無ければそのまま)
        /// </summary>
        /// <param name="form">対象のフォーム</param>
        public static void LoadLocation(Form form)
        {
            XmlSetting xml = new XmlSetting();
            int left, top, width, height;
            // Bounds are applied only when the file loads and all four values parse as integers;
            // one missing or non-numeric value leaves the form where it was designed to open.
            if (xml.Load() &&
                Int32.TryParse(xml.GetString(nodeLeft), out left) &&
                Int32.TryParse(xml.GetString(nodeTop), out top) &&
                Int32.TryParse(xml.GetString(nodeWidth), out width) &&
                Int32.TryParse(xml.GetString(nodeHeight), out height)) {
                // Manual start position stops Windows from choosing its own place when the form is
                // shown.
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = new Rectangle(left, top, width, height);
            }
        }

        /// <summary>
        /// 現在の位置と大きさを保存
        /// </summary>
        /// <param name="form">対象のフォーム</param>
        public static void SaveLocation(Form form)
        {
            XmlSetting xml = new XmlSetting();
            // The result is ignored: on failure a new document is built and Save writes only these
            // values, while on success the other settings are kept.
            xml.Load();
            xml.SetString(nodeLeft, form.Left.ToString());
            xml.SetString(nodeTop, form.Top.ToString());
            xml.SetString(nodeWidth, form.Width.ToString());
            xml.SetString(nodeHeight, form.Height.ToString());
            xml.Save();
        }
    }
}
