/*
 * A named CSV table: CreateTable splits the text into rows at line breaks and into cells at commas
 * (the same plain split that SaveRead uses); GetContent joins them back, so the text comes back
 * as it went in.
 */
using System.Collections.Generic;

namespace GameFrameWork
{
    public class CSVTable
    {
        private string _name;
        private List<string[]> _rows = new List<string[]>();

        /// <summary>
        /// 表名（保存时的文件名）
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 所有行，每行一个单元格数组
        /// </summary>
        public List<string[]> Rows
        {
            get { return _rows; }
        }

        private CSVTable(string name)
        {
            _name = name;
        }

        /// <summary>
        /// 由文本创建表格
        /// </summary>
        public static CSVTable CreateTable(string name, string content)
        {
            CSVTable table = new CSVTable(name);
            content = content ?? "";
            foreach (string line in content.Split('\n'))
            {
                table._rows.Add(line.Split(','));
            }
            return table;
        }

        /// <summary>
        /// 得到表格文本
        /// </summary>
        public string GetContent()
        {
            List<string> lines = new List<string>();
            foreach (string[] row in _rows)
            {
                lines.Add(string.Join(",", row));
            }
            return string.Join("\n", lines);
        }
    }
}
