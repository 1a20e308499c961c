/*
 * ExifTimestamp
 *
 * @(#)XmlSetting.cs
 */
using System;
using System.IO;
using System.Xml;

namespace Tools.File
{
    /// <summary>
    /// XmlSetting 設定ファイル(XML)の読み込み・保存
    /// </summary>
    /// <remarks>
    /// 設定ファイルはプログラムのアセンブリと同じフォルダにある同じ名前の .xml です。
    /// ノードはルート要素からのパス("Setting/Rename" など)で指定します。
    /// 要素の内容が保存した値、属性 initial が初期値です。
    /// </remarks>
    public class XmlSetting
    {
        /// <summary>
        /// GetInitialString reads this attribute, while SetString writes only the element text, so
        /// a default and a saved value can sit in the same element without overwriting each other.
        /// </summary>
        const string attrInitial = "initial";           /* 初期値の属性名 */

        string fileName;                                /* 設定ファイルのパス */
        /// <summary>
        /// Starts empty, so until Load succeeds every lookup returns null and SetString builds a
        /// new tree from the root.
        /// </summary>
        XmlDocument doc = new XmlDocument();            /* 設定ファイルの内容 */

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlSetting"/> class.
        /// </summary>
        public XmlSetting()
        {
            // The settings path is the assembly path with its extension replaced, so App.exe in a
            // folder gives App.xml in that same folder.
            fileName = Path.ChangeExtension(typeof(XmlSetting).Assembly.Location, ".xml");
        }

        /// <summary>
        /// 設定ファイルを読み込む
        /// </summary>
        /// <returns>成否(ファイルが無い、読めない場合は false)</returns>
        public bool Load()
        {
            // Parsing into a separate document means a failed or partial read leaves doc,
            // including values already set, unchanged.
            XmlDocument loaded = new XmlDocument();
            try {
                loaded.Load(fileName);
            }
            catch (Exception) {
                // A missing file, denied access and malformed XML are all reported only as false.
                return false;
            }
            doc = loaded;
            return true;
        }

        /// <summary>
        /// 設定ファイルに書き込む(無ければ作成する)
        /// </summary>
        /// <returns>成否</returns>
        public bool Save()
        {
            try {
                // The whole in-memory document is written, so file content that was never loaded
                // into doc is replaced.
                doc.Save(fileName);
            }
            catch (Exception) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 保存した値を取得(ノードが無い場合は null)
        /// </summary>
        public string GetString(string node)
        {
            XmlNode n = FindNode(node);
            // InnerText joins all descendant text; for an element that has only an initial
            // attribute it is an empty string, not null.
            return n == null ? null : n.InnerText;
        }

        /// <summary>
        /// 初期値を取得(ノードが無い場合は null)
        /// </summary>
        public string GetInitialString(string node)
        {
            XmlElement n = FindNode(node) as XmlElement;
            // XmlElement.GetAttribute returns an empty string when the attribute is absent, so
            // null here means only that the node is missing.
            return n == null ? null : n.GetAttribute(attrInitial);
        }

        /// <summary>
        /// 値を設定(無い要素は作成する)
        /// </summary>
        public void SetString(string node, string value)
        {
            if (doc.DocumentElement == null) {
                // The root element is named after the settings file, so App.xml gets an App root.
                doc.AppendChild(doc.CreateElement(Path.GetFileNameWithoutExtension(fileName)));
            }
            XmlNode n = doc.DocumentElement;
            // Each path segment is found or created under the previous one, so "Setting/Rename"
            // creates Setting and then Rename if they are absent.
            foreach (string name in node.Split('/')) {
                // The name is evaluated as XPath, so the first matching child is reused and later
                // duplicates are left alone.
                XmlNode child = n.SelectSingleNode(name);
                if (child == null) {
                    child = n.AppendChild(doc.CreateElement(name));
                }
                n = child;
            }
            // Replaces the element's child content with a single text node; attributes such as
            // initial are kept.
            n.InnerText = value;
        }

        // ルート要素からのパスでノードを検索
        private XmlNode FindNode(string node)
        {
            // The path is relative to the root element, so it must not include the root name.
            return doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode(node);
        }
    }
}
