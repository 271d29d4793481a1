/*
 * Reads one setting as text from under the root of Setting.xml beside the program. The file is
 * parsed again on every call, and a missing element throws NullReferenceException.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace CommonModule
{
    public static class XMLOperate
    {
        /// <summary>
        /// 実行中のプログラムの隣の設定ファイル Setting.xml から、キーの値を読み出す
        /// </summary>
        /// <param name="key">キー（要素名）</param>
        /// <returns>設定値</returns>
        public static string Load(string key)
        {
            XDocument setting = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setting.xml"));
            return setting.Root.Element(key).Value;
        }
    }
}
