/*
 * Reads comma-separated tables, either from bundled resources under "CsvConfig/" or from a file
 * path on disk, and writes rows to ".csv" files in the streaming-assets Data folder. Reading
 * splits the text on newlines, then splits each row on commas and carriage returns into one string
 * array per line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
 

namespace CSVDemo
{
    public class SaveRead
    {
        public static void WriteCSV(string filePathName, List<string[]> ls)
        {
            // Defaults to appending, so repeated calls add rows instead of replacing the file.
            WriteCSV(filePathName, true, ls);
        }
         
        public static void WriteCSV(string filePathName, bool append , List<string[]> ls)
        {
            // Passing false for append overwrites the whole file.
            StreamWriter sw = new StreamWriter(PathURL + filePathName + ".csv", append, System.Text.Encoding.Default);
            for (int i = 0; i < ls.Count; i++) {
                sw.WriteLine(string.Join(",", ls[i]));

            }
            sw.Flush();
            sw.Close();
 
        }

        public static List<string[]> ReadCSV(string filePathName)
        {
            List<string[]> csvContents = new List<string[]>();
            string[] rows = Resources.Load<TextAsset>("CsvConfig/" + filePathName).ToString().Split('\n');
            string row = "";

            for (int i = 0; i < rows.Length; i++)
            {
                row = rows[i];
              
                //row.Split(',') 使得分割单元格和折行指令符号可以用逗号分割
                csvContents.Add(row.Split(new char[] { ',', '\r' })); 
            }

            return csvContents;
        }
        public static List<string[]> ReadCSVWithFile(string filePathName) { 
            List<string[]> csvContents = new List<string[]>();
            // An empty file gives an empty list.
            if (!string.IsNullOrEmpty(File.ReadAllText(filePathName)))
            {
                string[] rows = File.ReadAllText(filePathName).Split('\n');
                string row = "";

                for (int i = 0; i < rows.Length; i++)
                {
                    row = rows[i];

                    //row.Split(',') 使得分割单元格和折行指令符号可以用逗号分割
                    csvContents.Add(row.Split(new char[] { ',', '\r' }));
                }
            }

            return csvContents;
        }

        /// <summary>
        /// The private constructor leaves only the static methods usable.
        /// </summary>
        private SaveRead() { }
        static readonly string PathURL = Application.streamingAssetsPath + "/Data/";

        string _savePath = Application.persistentDataPath;
 
    }
}
