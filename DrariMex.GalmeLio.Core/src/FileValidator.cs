/*
 * Checks that a path names an existing .csv or .txt file and, unless told otherwise, that every
 * row splits into as many columns as the first line. It answers only true or false. The reason for
 * a false is left in LastException, a static field that each call clears first and that all
 * callers share.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;
    using System.IO;

    /// <summary>
    /// generic class to provide validation methods for file read/write operations
    /// </summary>
    public class FileValidator
    {
        /// <summary>
        /// store exceptions that occurred
        /// </summary>
        static System.Exception m_LastException;

        /// <summary>
        /// returns the last occurred exception
        /// </summary>
        public static System.Exception LastException
        {
            get { return m_LastException; }
        }

        /// <summary>
        /// validate whether the given file is a correct csv-file or not, if so this source or sink queries can be used
        /// </summary>
        public static bool isValidCSV(string file, bool ignoreColCount)
        {
            m_LastException = null;
            // check for existance
            if (!File.Exists(file))
            {
                m_LastException = new FileNotFoundException(string.Format("File {0} does not exists.", file), file);
                return false;
            }

            // check for csv file type
            if (!Path.GetExtension(file).Equals(".csv", StringComparison.OrdinalIgnoreCase) &&
                !Path.GetExtension(file).Equals(".txt", StringComparison.OrdinalIgnoreCase))
            {
                m_LastException = new FileNotFoundException(string.Format("File {0} has wrong extension, csv and txt supported.", file), file);
                return false;
            }

            StreamReader fileReader = new StreamReader(file, System.Text.Encoding.Default);
            string headline = fileReader.ReadLine();
            // The first line is the headline; it is always split on plain commas and sets the
            // expected column count. An empty file has no headline and counts as no columns.
            int colCountHeadline = headline == null ? 0 : headline.Split(',').GetLength(0);

            // check for comma separator
            if (colCountHeadline == 0)
            {
                // Exception here is the library's own class, so the stored message starts with its
                // fixed prefix.
                m_LastException = new Exception("CSV-File " + file + " is not valid, comma separator expected");
                fileReader.Close();
                return false;
            }

            // check for consistent csv file structure
            if (!ignoreColCount)
            {
                // Counting starts at 1 for the headline, so the first data row is reported as row
                // 2.
                int rowCount = 1;
                while (!fileReader.EndOfStream)
                {
                    rowCount++;
                    bool commaInDescription = false;
                    string line = fileReader.ReadLine();
                    // Spaces are removed first so that a separator written as ", " still matches
                    // the quoted "," pattern.
                    line = line.Replace(" ", "");
                    commaInDescription = line.Contains("\",\"");
                    // A line with quoted cells is split on the sequence "," so commas inside a
                    // quoted cell do not count. With headline a,b,c, the row "x","y,z","w" gives
                    // three parts and passes. Without that sequence, the line is split on every
                    // comma.
                    if (commaInDescription && colCountHeadline == line.Split(new string[] { "\",\"" }, StringSplitOptions.None).GetLength(0))
                        continue;
                    if (!commaInDescription && colCountHeadline == line.Split(',').GetLength(0))
                        continue;
                    m_LastException = new Exception("CSV-File " + file + " is not valid, column count is different from row headline count, in row " + rowCount.ToString());
                    fileReader.Close();
                    return false;
                }
            }
            fileReader.Close();
            return true;
        }
    }
}
