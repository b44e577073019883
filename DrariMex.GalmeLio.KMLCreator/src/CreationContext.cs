/*
 * Holds the state that all geometry creators share during one output run: the root of the folder
 * tree, the output directory, logging with warning and error counters, file output and unique ID
 * generation. CreateFolder and AddToFolder build the folder tree under locks, so creators may run
 * on several threads. CreateFile writes each file to disk. When CreateZipArchives is set, it also
 * writes the file into a rolling zip archive that stays open between calls. Flush must be called
 * after the last file so that this archive is closed and complete.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.KML.Collada;
using Model = DrariMex.GalmeLio.KML.Collada.Model; using DateTime = System.DateTime;
using System.Threading;

namespace DrariMex.GalmeLio.KMLCreator
{
    /// <summary>
    /// This class is passed between the functions of geometry types creating the KML/COLLADA output.
    /// </summary>
    public class CreationContext
    {
        /// <summary>
        /// Must be set before CreateFolder is called with a non-empty path, since that call locks
        /// it and grows the tree from it; empty folder paths return it directly.
        /// </summary>
        public Folder RootFolder;
        /// <summary>
        /// Base path for every written file and also the prefix of archive names; an OutputDir of
        /// "out" gives archives "out_00.zip", "out_01.zip" and so on, next to that directory.
        /// </summary>
        public string OutputDir;
        public bool CreateScrambledModels;
        public HeightCache HeightCache;
        public Image WatermarkImage;
        /// <summary>
        /// Only adds the managed thread id to the log prefix; the locks in this class are taken
        /// either way.
        /// </summary>
        public bool UseMultiThreading;

        public bool CreateZipArchives;

        /// <summary>
        /// Counted up by Log for every WARNING or ERROR message, including those passed through the
        /// formatting overload.
        /// </summary>
        private int m_ErrCount = 0;
        private int m_WarningCount = 0;
        public Random RandomGenerator = new Random();

        public int ErrCount
        {
            get { return m_ErrCount; }
        }

        public int WarningCount
        {
            get { return m_WarningCount; }
        }

        /// <summary>
        /// The custom accessors below lock the context while handlers are added or removed; Log
        /// invokes the combined delegate.
        /// </summary>
        private event LogMessageHandler _messageHandler;
        public event LogMessageHandler MessageHandlers
        {
            add
            {
                lock (this)
                {
                    _messageHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    _messageHandler -= value;
                }
            }
        }

        /// <summary>
        /// Builds a prefix from the local time to the millisecond, optionally the thread id, and
        /// the enum name of the message type. A warning at 14:05:09.042 on thread 7, with
        /// multithreading on, starts with "[14:05:09,042]: Thread #007 WARNING: ". The counters are
        /// updated before the line goes to the console and to the handlers.
        /// </summary>
        public void Log(MSGTYPE msgType, string message)
        {
            DateTime now = DateTime.Now;
            string prefix = string.Format("[{0:00}:{1:00}:{2:00},{3:000}]", now.Hour, now.Minute, now.Second, now.Millisecond);
            if (UseMultiThreading)
                prefix = string.Format("{0}: Thread #{1:000}", prefix, Thread.CurrentThread.ManagedThreadId);
            prefix = prefix + " " + Enum.GetName(typeof(MSGTYPE), msgType) + ": ";
            message = prefix + message;
            switch (msgType)
            {
                case MSGTYPE.WARNING:
                    Interlocked.Increment(ref m_WarningCount);
                    break;
                case MSGTYPE.ERROR:
                    Interlocked.Increment(ref m_ErrCount);
                    break;
                case MSGTYPE.INFO:
                    break;
            }
            Console.WriteLine(message);
            if (_messageHandler != null)
                _messageHandler(message);
        }

        /// <summary>
        /// The message is a composite format string, so literal braces must be doubled and every
        /// placeholder needs a matching argument, or string.Format throws.
        /// </summary>
        public void Log(MSGTYPE msgType, string message, params object[] args)
        {
            Log(msgType, string.Format(message, args));
        }

        object m_archiveLock = new object();
        /// <summary>
        /// Limit of 512 MiB per archive, compared against the zip stream's length before each entry
        /// is added.
        /// </summary>
        private const int MAX_ARCHIVE_SIZE = 512 * 1024 * 1024;
        /// <summary>
        /// Post-incremented when an archive is opened, so the first archive is numbered 00.
        /// </summary>
        private uint m_currentArchiveCounter = 0;
        private FileStream m_currentArchiveFile = null;
        private ZipOutputStream m_currentArchiveStream = null;

        /// <summary>
        /// Creates a new file in the output directory and writes the specified bytes to it.
        /// </summary>
        /// <param name="filename">The relative filename.</param>
        /// <param name="bytes">File content.</param>
        public void CreateFile(string filename, byte[] bytes)
        {
            Log(MSGTYPE.INFO, "Creating file: {0} [{1} bytes]", filename, bytes.Length);
            // With archiving on, the file goes into the current archive under the archive lock. A
            // new archive is started when none is open or when the current length plus this file
            // would pass the limit; 500 MiB already written plus a 20 MiB file closes the archive
            // and opens the next one. A file larger than the limit still goes whole into a fresh
            // archive. Level 0 makes SharpZipLib store entries without compression.
            if (CreateZipArchives)
            {
                lock (m_archiveLock)
                {
                    if (m_currentArchiveStream == null
                        || m_currentArchiveStream.Length + bytes.Length > MAX_ARCHIVE_SIZE)
                    {
                        Flush();
                        string archiveName = string.Format("{0}_{1:00}.zip", OutputDir, m_currentArchiveCounter++);
                        Log(MSGTYPE.INFO, "Creating Archive: {0}", archiveName);
                        m_currentArchiveFile = File.Create(archiveName);
                        m_currentArchiveStream = new ZipOutputStream(m_currentArchiveFile);
                        m_currentArchiveStream.SetLevel(0);
                    }
                    ZipEntry entry = new ZipEntry(filename);
                    m_currentArchiveStream.PutNextEntry(entry);
                    m_currentArchiveStream.Write(bytes, 0, bytes.Length);
                }
            }
            // Whether or not it went into an archive, the file is then written to disk under
            // OutputDir, replacing any existing file, after its parent directories are created.
            filename = OutputDir + "/" + filename;
            Log(MSGTYPE.INFO, "Creating file: {0} [{1} bytes]", filename, bytes.Length);
            CreateDirectory(filename);
            using(FileStream file = new FileStream(filename, FileMode.Create))
            {
                file.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Closes the open archive, which writes out the zip's central directory, then closes its
        /// file. Both are cleared, so the next archived CreateFile opens a new numbered archive;
        /// with nothing open the call does nothing.
        /// </summary>
        public void Flush()
        {
            lock(m_archiveLock)
            {
                if (m_currentArchiveStream != null)
                {
                    m_currentArchiveStream.Close();
                    m_currentArchiveStream = null;
                }
                if (m_currentArchiveFile != null)
                {
                    m_currentArchiveFile.Close();
                    m_currentArchiveFile = null;
                }
            }
        }

        /// <summary>
        /// Creates a new file in the output directory and writes the specified bytes to it.
        /// </summary>
        /// <param name="filename">The relative filename.</param>
        /// <param name="content">File content.</param>
        public void CreateFile(string filename, string content)
        {
            // ASCII encoding turns each character outside ASCII into a question mark, so such
            // characters are not kept as written.
            CreateFile(filename, System.Text.Encoding.ASCII.GetBytes(content.ToCharArray()));
        }

        /// <summary>
        /// Creates a new file in the output directory and writes the specified bytes to it.
        /// </summary>
        /// <param name="filename">The relative filename.</param>
        /// <param name="obj">KML object to serialize.</param>
        public void CreateFile(string filename, KML.Object obj)
        {
            // A null or empty name or a null object writes nothing and logs nothing.
            if (filename == null || filename == string.Empty || obj == null)
                return;
            // The object is asked for KMZ output when the name ends in ".kmz" in any letter case.
            CreateFile(filename, obj.Create(filename.ToLower().EndsWith(".kmz")));
        }

        /// <summary>
        /// Creates a new file in the output directory and writes the specified bytes to it.
        /// </summary>
        /// <param name="filename">The relative filename.</param>
        /// <param name="model">Collada model to serialize.</param>
        public void CreateFile(string filename, Model model, Feature feature, bool scrambleMode, bool backFaceCulling)
        {
            CreateFile(filename, model.Create(feature, scrambleMode, backFaceCulling));
        }

        /// <summary>
        /// Given a relative filename, the method creates all (sub)directories specified in the path.
        /// </summary>
        /// <param name="pathWithFilename">The relative path and filename.</param>
        private static void CreateDirectory(string pathWithFilename)
        {
            // Backslashes become slashes, then every prefix ending before a slash is created,
            // outermost first. The part after the last slash is taken as the file name and not
            // created, so "out/a\b.kml" creates "out" and then "out/a".
            string filename = pathWithFilename.Replace("\\", "/");
            int index = filename.IndexOf("/");
            while (index >= 0)
            {
                string dirname = filename.Substring(0, index);
                // An absolute path gives an empty first prefix, the root, which exists already.
                if (dirname.Length > 0 && !Directory.Exists(dirname))
                {
                    Directory.CreateDirectory(dirname);
                }
                index = filename.IndexOf("/", index + 1);
            }
        }

        /// <summary>
        /// Adds a KML feature to the specified folder.
        /// </summary>
        /// <param name="folder">
        /// The KML folder the features is added to.
        /// </param>
        /// <param name="feature">
        /// A KML feature.
        /// </param>
        public void AddToFolder(Folder folder, Feature feature)
        {
            // Locking the folder itself serializes adds to the same folder while adds to different
            // folders can proceed at once.
            lock (folder)
            {
                folder.Features.Add(feature);
            }
        }

        /// <summary>
        /// Creates a new KML folder or returns a KML folder with the specified name.
        /// If multiple subfolders are specified, all nested folders are created as well.
        /// </summary>
        /// <param name="folderPath">
        /// The KML folder name or, in case of nested folders, multiple folders separated by tilde "~".
        /// </param>
        /// <returns></returns>
        public Folder CreateFolder(string folderPath)
        {
            if (folderPath == null || folderPath.Length == 0)
            {
                return RootFolder;
            }
            // Splits on '~', dropping empty pieces before each tilde but always keeping the last
            // piece. "~Cities~<Europe>" gives Cities and <Europe>, while "Cities~" gives Cities
            // and an empty name.
            List<string> folderNames = new List<string>();
            int index = folderPath.IndexOf('~');
            while (index >= 0)
            {
                string folderName = folderPath.Substring(0, index);
                if (folderName.Length > 0)
                    // leave out empty strings like root prefix "~Folder1~Folder2"
                    folderNames.Add(folderName);
                folderPath = folderPath.Substring(index + 1); // +1 to skip ~
                index = folderPath.IndexOf('~');
            }
            folderNames.Add(folderPath);
            // Lookup and creation of every level run under the root's lock, so two threads asking
            // for the same path get the same folders instead of duplicates.
            lock (RootFolder)
            {
                return CreateFolder(RootFolder, folderNames);
            }
        }

        /// <summary>
        /// Walks one level per name, reusing a direct child with the same stripped name or creating
        /// it. Markers are stripped in a fixed order: angle brackets around the whole name, then a
        /// leading "*", then a leading "!". So "&lt;!Hidden&gt;" is a plain-list folder that starts
        /// hidden, while "!*X" is a hidden folder named "*X". Markers only act when the folder is
        /// created; an existing folder keeps its earlier visibility and style.
        /// </summary>
        private static Folder CreateFolder(Folder root, IEnumerable<string> folderNames)
        {
            foreach (string folderName in folderNames)
            {
                string name = folderName;
                bool isPlainList = name != null && name.StartsWith("<") && name.EndsWith(">");
                if (isPlainList)
                    name = name.Substring(1, name.Length - 2);
                bool isExpanded = name != null && name.StartsWith("*");
                if (isExpanded)
                    name = name.Substring(1);
                bool isHidden = name != null && name.StartsWith("!");
                if (isHidden)
                    name = name.Substring(1);
                Folder child;
                // The folder's own lock, as AddToFolder takes it, guards its feature list.
                lock (root)
                {
                    child = FindFolder(root, name);
                    if (child == null)
                    {
                        child = new Folder();
                        child.Name = name;
                        child.Visibility = !isHidden;
                        child.OpenOnLoad = false;
                        if (isPlainList || isExpanded)
                        {
                            Style style = new Style();
                            // Angle brackets give a checkOffOnly list style and a leading star
                            // gives a check style; when both are present, checkOffOnly wins.
                            style.ListStyle = new ListStyle(isPlainList ? ListItemType.CheckOffOnly : ListItemType.Check);
                            child.StyleSelector = style;
                        }
                        root.Features.Add(child);
                    }
                }
                root = child;
            }
            return root;
        }

        /// <summary>
        /// Searches only direct children and returns the first folder whose name is exactly equal,
        /// case included; null means there is none.
        /// </summary>
        private static Folder FindFolder(Folder root, string name)
        {
            foreach (Feature feature in root.Features)
            {
                Folder folder = feature as Folder;
                if (folder != null && folder.Name == name)
                    return folder;
            }
            return null;
        }

        /// <summary>
        /// Draws 16 characters from the 36 lower-case letters and digits, retrying until the result
        /// is not among the IDs this context has already issued. The lock also keeps calls to
        /// m_random from overlapping.
        /// </summary>
        public string CreateUniqueID()
        {
            string letters = "abcdefghijklmnopqrstuvwxyz0123456789";
            uint idLength = 16;
            string id;
            lock (m_uniqueIDs)
            {
                do
                {
                    id = "";
                    for (uint ctr = 0; ctr < idLength; ctr++)
                        id += letters[m_random.Next(letters.Length)];
                } while (m_uniqueIDs.Contains(id));
                m_uniqueIDs.Add(id);
                return id;
            }
        }

        private Random m_random = new Random();
        private List<string> m_uniqueIDs = new List<string>();

    }
}
