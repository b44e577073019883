/*
 * Holds the settings and layer lists of one conversion job, reads and writes them as XML, and runs
 * the conversion. Create builds a root document and loads the height cache and the optional
 * watermark. It then queues each layer's Create call on a thread pool, in a fixed order from
 * points of interest to network links, and all calls share one CreationContext. After all work is
 * joined it saves the height cache, blanks and shuffles the children of folders whose list style
 * hides children, and writes either the document itself or a start file with a network link plus
 * access rules.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;
using Feature = DrariMex.GalmeLio.KML.Feature; using DateTime = System.DateTime;

namespace DrariMex.GalmeLio.KMLCreator
{
	/// <summary>
	/// This is the main class of the KML-Creator
	/// </summary>
	/// <remarks>
	/// This class gathers all the information defined through the KML-Creator UI
	/// </remarks>
	public class Project
	{
		#region private members

		/// <summary>
		/// The output file name
		/// </summary>
		string m_fileName;

		/// <summary>
		/// The output directory in which the progress is stored
		/// </summary>
		string m_outputDir = @".";

		/// <summary>
		/// The URL to the directory on the webserver used to host the KML-File
		/// </summary>
		string m_baseUrl;

		/// <summary>
		/// Decision flag wether KML/KMZ packages are created
		/// </summary>
		bool m_createZipArchives;

		/// <summary>
		/// The name of the document
		/// </summary>
		string m_name;

		/// <summary>
		/// The description of the document
		/// </summary>
		string m_description;

		/// <summary>
		/// The snippet to be shown for the document
		/// </summary>
		string m_snippet;

		/// <summary>
		/// Flag that controls if scrambled model formats are generated
		/// </summary>
		bool m_createScrambledModels;

		/// <summary>
		/// The copyright string displayed to the user
		/// </summary>
		string m_copyright;

		/// <summary>
		/// The file name of the watermark image
		/// </summary>
		string m_watermarkImage;

		/// <summary>
		/// The visibility of the watermark in the range [0 .. 1]
		/// </summary>
		float m_watermarkVisibility = 0.15f;

		/// <summary>
		/// The file name where the computed heights are cached for the next run
		/// </summary>
		string m_heightCacheFilename = "_HeightCache.bin";

		/// <summary>
		/// Flag wether processing should be done asyncronously
		/// </summary>
		bool m_useMultiThreading;

		//// The block buildings layers
		List<BlockBuildings> m_blocksBuildings = new List<BlockBuildings>();

		/// <summary>
		/// The cached models layers
		/// </summary>
		List<CadModels> m_cadModels = new List<CadModels>();

		/// <summary>
		/// The trees layers
		/// </summary>
		List<Trees> m_trees = new List<Trees>();

		/// <summary>
		/// The point-of-interest layers
		/// </summary>
		List<PointsOfInterest> m_pois = new List<PointsOfInterest>();

		/// <summary>
		/// The lines layers
		/// </summary>
		List<Lines> m_lines = new List<Lines>();

		/// <summary>
		/// The polygons layers
		/// </summary>
		List<Polygons> m_polygons = new List<Polygons>();

		/// <summary>
		/// The watermark layers
		/// </summary>
		List<Watermarks> m_watermarks = new List<Watermarks>();

		/// <summary>
		/// The aerial images layers
		/// </summary>
		List<AerialImages> m_aerialImages = new List<AerialImages>();

		/// <summary>
		/// The layers with links to other files
		/// </summary>
		List<NetworkLinks> m_networkLinks = new List<NetworkLinks>();

		/// <summary>
		/// The current creation context
		/// </summary>
		CreationContext m_context;

		#endregion

		#region public properties

		/// <summary>
		/// The output file name
		/// </summary>
		[Category("Misc")]
		public string FileName
		{
			get { return m_fileName; }
			set { m_fileName = value; }
		}

		/// <summary>
		/// The output directory in which the progress is stored
		/// </summary>
		[Category("Misc")]
		public string OutputDir
		{
			// This is used as a name prefix, not as the directory itself. Create appends an
			// underscore and a time stamp, so the default "." yields a sibling directory named
			// "._" followed by the stamp.
			get { return m_outputDir; }
			set { m_outputDir = value; }
		}

		/// <summary>
		/// The URL to the directory on the webserver used to host the KML-File
		/// </summary>
		/// <remarks>
		/// If the URL is specified the KML-File is going to be written in a version
		/// incorporating a NetworkLink for the refered data.  This makes loading of
		/// very large data sets possible!
		/// </remarks>
		[Category("Misc")]
		public string BaseUrl
		{
			get { return m_baseUrl; }
			set { m_baseUrl = value; }
		}

		/// <summary>
		/// Decision flag wether KML/KMZ packages are created
		/// </summary>
		/// <remarks>
		/// If this is set to true than a structure node Document/Create/ZipArchives_Flat is 
		/// added to the document tree.  This node contains the auto-generated KML- and KMZ-Files.
		/// </remarks>
		[DefaultValue(false)]
		[Category("Misc")]
		public bool CreateZipArchives
		{
			// Create copies this into the creation context, and the layers read it from there.
			get { return m_createZipArchives; }
			set { m_createZipArchives = value; }
		}

		/// <summary>
		/// The name of the document
		/// </summary>
		[Category("Description")]
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// The description of the document
		/// </summary>
		[Category("Description")]
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// The snippet to be shown for the document
		/// </summary>
		[Category("Description")]
		public string Snippet
		{
			get { return m_snippet; }
			set { m_snippet = value; }
		}

		/// <summary>
		/// The copyright string displayed to the user
		/// </summary>
		[Category("Description")]
		public string Copyright
		{
			get { return m_copyright; }
			set { m_copyright = value; }
		}

		/// <summary>
		/// Flag that controls if scrambled model formats are generated
		/// </summary>
		/// <remarks>
		/// If this flag is set to true than VRML 'scrambled.wrl' archives are generated.  Notice
		/// that this disables the delivery of non-scrambled models and the KMZ-Archives are disabled.
		/// </remarks>
		[DefaultValue(false)]
		[Category("Security")]
		public bool CreateScrambledModels
		{
			// CreateHTAccess also reads this. It adds a pass rule for .scrambled files and turns
			// the final catch-all rule into a rewrite to the scrambled variant instead of a
			// refusal.
			get { return m_createScrambledModels; }
			set { m_createScrambledModels = value; }
		}

		/// <summary>
		/// The file name of the watermark image
		/// </summary>
		/// <remarks>
		/// If this image is specified than a watermark layer is automatically generated,
		/// showing the specified watermark image.
		/// </remarks>
		[Category("Security")]
		public string WatermarkImage
		{
			// Create loads the image only when File.Exists reports the file present. A null or
			// missing name leaves the context's watermark image null.
			get { return m_watermarkImage; }
			set { m_watermarkImage = value; }
		}

		/// <summary>
		/// The visibility of the watermark in the range [0 .. 1]
		/// </summary>
		[DefaultValue(0.15f)]
		[Category("Security")]
		public float WatermarkVisibility
		{
			// Create passes this unchanged to ImageUtils.CreateWatermarkImage together with the
			// loaded image; this class does not enforce the [0 .. 1] range.
			get { return m_watermarkVisibility; }
			set { m_watermarkVisibility = value; }
		}

		/// <summary>
		/// The file name where the computed heights are cached for the next run
		/// </summary>
		[Category("Performance")]
		[DefaultValue("_HeightCache.bin")]
		public string HeightCacheFilename
		{
			// The cache is loaded before any layer runs and saved after all queued work has
			// joined, so the same file carries heights from one run to the next. A relative name
			// resolves against the process's working directory.
			get { return m_heightCacheFilename; }
			set { m_heightCacheFilename = value; }
		}

		/// <summary>
		/// Flag wether processing should be done asyncronously
		/// </summary>
		/// <remarks>
		/// This increases the performance for 'single source / multiple target' layers.
		/// The output is generated in a predictable way.
		/// </remarks>
		[Category("Performance")]
		[DefaultValue(false)]
		public bool UseMultiThreading
		{
			// This flag is only passed to the ThreadPool constructor and to the context. The log
			// handler in Create locks the writer, so logging still works when layers run in
			// parallel.
			get { return m_useMultiThreading; }
			set { m_useMultiThreading = value; }
		}

		/// <summary>
		/// The block buildings layers
		/// </summary>
		[Browsable(false)]
		public List<BlockBuildings> BlockBuildings
		{
			// Create iterates every layer list with foreach, so assigning null to any of these
			// list properties makes Create throw.
			get { return m_blocksBuildings; }
			set { m_blocksBuildings = value; }
		}

		/// <summary>
		/// The cached models layers
		/// </summary>
		[Browsable(false)]
		public List<CadModels> CadModels
		{
			get { return m_cadModels; }
			set { m_cadModels = value; }
		}

		/// <summary>
		/// The trees layers
		/// </summary>
		[Browsable(false)]
		public List<Trees> Trees
		{
			get { return m_trees; }
			set { m_trees = value; }
		}

		/// <summary>
		/// The point-of-interest layers
		/// </summary>
		[Browsable(false)]
		public List<PointsOfInterest> POIs
		{
			get { return m_pois; }
			set { m_pois = value; }
		}

		/// <summary>
		/// The lines layers
		/// </summary>
		[Browsable(false)]
		public List<Lines> Lines
		{
			get { return m_lines; }
			set { m_lines = value; }
		}

		/// <summary>
		/// The polygons layers
		/// </summary>
		[Browsable(false)]
		public List<Polygons> Polygons
		{
			get { return m_polygons; }
			set { m_polygons = value; }
		}

		/// <summary>
		/// The watermark layers
		/// </summary>
		[Browsable(false)]
		public List<Watermarks> Watermarks
		{
			get { return m_watermarks; }
			set { m_watermarks = value; }
		}

		/// <summary>
		/// The aerial images layers
		/// </summary>
		[Browsable(false)]
		public List<AerialImages> AerialImages
		{
			get { return m_aerialImages; }
			set { m_aerialImages = value; }
		}

		/// <summary>
		/// The layers with links to other files
		/// </summary>
		[Browsable(false)]
		public List<NetworkLinks> NetworkLinks
		{
			get { return m_networkLinks; }
			set { m_networkLinks = value; }
		}

		/// <summary>
		/// The current creation context
		/// </summary>
		[Browsable(false)]
		public CreationContext Context
		{
			// This is null until Create has run; afterwards it holds the context of the last run,
			// including its root folder and output directory.
			get { return m_context; }
		}

		#endregion
		
		#region public KML generation methods

		/// <summary>
		/// Creates all the KML-Features for this project
		/// </summary>
		/// <remarks>
		/// The result of this method is a complete KML-Document containing all the defined features and
		/// all the underlying KML-Nodes with the right content.  Using the Write* methods this
		/// result can be serialized into a XML-serialized KML-File or to a KML-Archive
		/// </remarks>
		public virtual void Create(LogMessageHandler messageHandler)
		{
			// This is local time. The stamp built from it is a four-digit year, two-digit month
			// and day, a dash, then hour and minute. Two runs started within the same minute
			// therefore share a directory, and the second overwrites the log file.
			DateTime startTime = DateTime.Now;

			// create a name of the log file subdirectory which depends of the start time.
			string timeStamp = string.Format("{0:0000}{1:00}{2:00}-{3:00}{4:00}", 
				startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute);

			// Create a new document object
			Document rootFolder = new Document();
			// The document's descriptive fields come straight from the project, and the document
			// is set open and visible on load.
			rootFolder.Name = this.Name;
			rootFolder.Description = this.Description;
			rootFolder.Snippet = this.Snippet;
			rootFolder.Copyright = Copyright;
			rootFolder.OpenOnLoad = true;
			rootFolder.Visibility = true;

			// Instantiate and load the height cache file
			HeightCache heightCache = new HeightCache();
			heightCache.Load(HeightCacheFilename);

			// Load the watermark image by file
			Image watermarkImage = null;
			if(File.Exists(WatermarkImage))
			{
				// The loaded image is replaced by the watermark version built from it with the
				// configured visibility; only that result reaches the context.
				watermarkImage=Image.FromFile(WatermarkImage);
				watermarkImage=ImageUtils.CreateWatermarkImage(watermarkImage,WatermarkVisibility);
			}

			// All generated files and the log of this run go below this stamped directory, never
			// directly into OutputDir.
			string outputDir = this.OutputDir+@"_"+timeStamp;

			// write Log o file
			string logFilenameWithPath=outputDir+@"/_log.txt";
			// CreateDirectory creates every directory named before the last slash, so the run
			// directory exists before the StreamWriter opens the log file inside it.
			CreateDirectory(logFilenameWithPath);

			// The writer stays open for the whole generation, including the final file writes and
			// Flush, and is closed only when the using block ends.
			using (TextWriter log = new StreamWriter(logFilenameWithPath))
			{
				// create creation context and start generation
				m_context = new CreationContext();
				m_context.RootFolder = rootFolder;
				m_context.OutputDir = outputDir;
				m_context.CreateScrambledModels = CreateScrambledModels;
				m_context.HeightCache = heightCache;
				m_context.WatermarkImage = watermarkImage;
				m_context.UseMultiThreading = UseMultiThreading;
				m_context.CreateZipArchives = CreateZipArchives;
				// Handlers are chained, so every message reaches the caller's handler (if one was
				// given) and also the log writer added next.
				if(messageHandler!=null)
					m_context.MessageHandlers+=messageHandler;
				// The lock serializes writes because layers queued on the thread pool may log at
				// the same time.
				m_context.MessageHandlers+=delegate(string message)	{ lock(log) { log.WriteLine(message); }	};
				m_context.Log(MSGTYPE.INFO, "Generation started");

				ThreadPool threadPool = new ThreadPool(m_context.UseMultiThreading);

				try
				{
					// Layers are queued type by type in this order, and within a type in list
					// order. All of them share the same context, root folder and height cache.
					foreach (PointsOfInterest layer in this.POIs)
						CreateData(layer, m_context, threadPool);
					foreach (Lines layer in this.Lines)
						CreateData(layer, m_context, threadPool);
					foreach (Polygons layer in this.Polygons)
						CreateData(layer, m_context, threadPool);
					foreach (Watermarks layer in this.Watermarks)
						CreateData(layer, m_context, threadPool);
					foreach (AerialImages layer in this.AerialImages)
						CreateData(layer, m_context, threadPool);

					foreach (Trees layer in this.Trees)
						CreateData(layer, m_context, threadPool);
					foreach (CadModels layer in this.CadModels)
						CreateData(layer, m_context, threadPool);
					foreach (BlockBuildings layer in this.BlockBuildings)
						CreateData(layer, m_context, threadPool);
					foreach (NetworkLinks layer in this.NetworkLinks)
						CreateData(layer, m_context, threadPool);
				}
				finally
				{
					// Joining in finally waits for all queued work even when queueing throws, so
					// no layer is still using the context or the log writer when control leaves
					// this block.
					threadPool.JoinAll();
				}

				// save heightCache to file
				heightCache.Save(HeightCacheFilename);

				// This runs only after every layer has finished, because it rearranges the folder
				// tree the layers fill. It starts with hidden set to false, so each top folder's
				// own list style decides.
				UnsortHiddenObjects(m_context, rootFolder, false);

				if (BaseUrl != null && BaseUrl.StartsWith("http://"))
				{
					// The root folder is wrapped in a network link pointing to FileName. The
					// link's relative URL is then made absolute by prefixing BaseUrl and a slash.
					NetworkLink link = NetworkLinkCreator.Create(m_context, rootFolder, this.FileName, 128);
					link.Link.Url = BaseUrl + @"/" + link.Link.Url;
					link.Copyright = Copyright;
					// In hosted mode two files are written: the start file carrying the link, and
					// the access rules that name that start file.
					m_context.CreateFile("start_" + FileName, link);
					m_context.CreateFile(".htaccess", CreateHTAccess(m_context, "start_" + this.FileName));
				}
				else m_context.CreateFile(this.FileName, rootFolder);

				m_context.Log(MSGTYPE.INFO, "Generation finished");
				m_context.Flush();
			}
		}

		/// <summary>
		/// Asnychroniously generates the KML-data from the given <paramref name="features"/>
		/// </summary>
		/// <param name="features">The KML-features to create</param>
		/// <param name="context">The creation context</param>
		/// <param name="threadPool">The thread pool</param>
		private void CreateData(Features features, CreationContext context, ThreadPool threadPool)
		{
			// This only queues the layer's Create call. The delegate captures this call's own
			// parameter, so each queued call works on its own layer even though Create calls this
			// method in loops.
			threadPool.AddWork(delegate() { features.Create(context); });
		}

		/// <summary>
		/// Writes the Project as a XML document to the disk
		/// </summary>
		/// <param name="fileName">Destination filename</param>
		public virtual void Write(string fileName)
		{
			// XmlSerializer writes the public read/write properties, including the layer lists.
			// Context has no setter and is left out.
			XmlSerializer xs = new XmlSerializer(typeof(Project));

			using (TextWriter textWriter = new StreamWriter(fileName))
			{
				xs.Serialize(textWriter, this);
			}
		}

		/// <summary>
		/// Reads a Project from a XML document
		/// </summary>
		/// <param name="fileName">Project file</param>
		/// <returns>The read project or null if the reading failed</returns>
		public static Project Read(string fileName)
		{
			XmlSerializer xs = new XmlSerializer(typeof(Project));

			using (TextReader textReader = new StreamReader(fileName))
			{
				// A missing file or malformed XML surfaces as an exception from the reader or the
				// serializer rather than as a null result.
				return xs.Deserialize(textReader) as Project;
			}
		}

		/// <summary>
		/// Unsorts the order of the hidden objects
		/// </summary>
		/// <param name="obj">The kml-object to check</param>
		/// <param name="context">The creation context</param>
		private static void UnsortHiddenObjects(CreationContext context, Feature obj, bool hidden)
		{
			// Only folders are processed; any other feature ends the recursion at that point.
			Folder folder = obj as Folder;
			if (folder == null) return;

			if (!hidden)
			{
				Style style = folder.StyleSelector as Style;
				// Once a folder counts as hidden, true is passed to every descendant. Nested
				// folders below a CheckHideChildren list style are then treated as hidden without
				// checking their own style.
				hidden = (style!=null && style.ListStyle!=null && style.ListStyle.ListItemType == ListItemType.CheckHideChildren);
			}

			// Children are handled first, so nested folders are blanked and shuffled before their
			// parent copies text from them.
			for (int i = 0; i < folder.Features.Count; i++)
				UnsortHiddenObjects(context, folder.Features[i], hidden);

			if (!hidden) return;

			// Each child's non-null snippet and description is copied up to the folder, so the
			// folder ends with those of the last child that had them. The children are then
			// blanked, made visible and set to closed.
			for (int i = 0; i < folder.Features.Count; i++)
			{
				if (folder.Features[i].Snippet != null)
					folder.Snippet = (string)folder.Features[i].Snippet.Clone();
				if (folder.Features[i].Description != null)
					folder.Description = (string)folder.Features[i].Description.Clone();
				folder.Features[i].Name = "";
				folder.Features[i].Snippet = "";
				folder.Features[i].Description = "";
				folder.Features[i].Visibility = true;
				folder.Features[i].OpenOnLoad = false;
			}

			// The random generator belongs to the shared context, so every use of it here is
			// locked.
			lock (context.RandomGenerator)
			{
				for (int i = 0; i < folder.Features.Count; i++)
				{
					// Each position swaps with a random index in [0, Count), which can be the
					// position itself. Example with three children: i = 0 might swap with 2, then
					// i = 1 with 1 (no change), then i = 2 with 0.
					int swapIdx = context.RandomGenerator.Next(folder.Features.Count);
					Feature f = folder.Features[i];
					folder.Features[i] = folder.Features[swapIdx];
					folder.Features[swapIdx] = f;
				}
			}
		}

		/// <summary>
		/// Creates the directories specified in a relative path
		/// </summary>
		/// <param name="pathWithFilename">The relative path</param>
		private static void CreateDirectory(string pathWithFilename)
		{
			// possibly convert to another directory separation character
			string path = pathWithFilename.Replace(@"\", @"/");

			// check if there are any directory separation characters in this file name
			int directorySeparationIndex = path.IndexOf(@"/");
			// Every prefix that ends just before a slash is a directory to create. Example:
			// "run/sub/_log.txt" creates "run", then "run/sub". The part after the last slash is
			// taken as the file name and never created, and a path without slashes creates
			// nothing.
			while (directorySeparationIndex >= 0)
			{
				string baseDir = path.Substring(0, directorySeparationIndex);

				// if basedir directory doesnt exit, create it; an absolute path gives an empty
				// first prefix, the root, which exists already
				if (baseDir.Length > 0 && !Directory.Exists(baseDir))
					Directory.CreateDirectory(baseDir);

				// go to next occurence of directory sepearation character
				directorySeparationIndex = path.IndexOf("/", directorySeparationIndex + 1);
			}
		}

		/// <summary>
		/// Creates the text content of the lighttpd '.htaccess' file
		/// </summary>
		/// <param name="context">The creation context</param>
		/// <param name="filename">The relative filename</param>
		/// <returns>The content of the .htaccess file as a string</returns>
		private static string CreateHTAccess(CreationContext context, string filename)
		{
			// Dots are escaped so the start file name matches literally in the rewrite pattern.
			// Example: "start_a.kml" becomes "start_a\.kml".
			filename = filename.Replace(".", "\\.");
			// A request passes unchanged when its user agent matches one of the listed viewer
			// clients, when its URI ends in .scrambled (scrambled mode only), or when it ends with
			// the start file name. Any other request is refused, or in scrambled mode is rewritten
			// to the same path plus .scrambled.
			return
				"# Add KMZ file type\n" +
				"AddType application/vnd.google-earth.kmz kmz\n\n" +
				"# Restrict access to KMZ -> only GE Clients\n" +
				"# Exception: startup file\n" +
				"RewriteEngine On\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarth/4.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^kh_pro/PR4.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^kh_lt/LT4.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarthMac/PR4.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarthMac/LT4.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarthLinux/PR4.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarthLinux/LT4.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarth/5.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^kh_pro/PR5.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^kh_lt/LT5.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarthMac/PR5.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarthMac/LT5.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarthLinux/PR5.*$ [OR]\n" +
				"RewriteCond %{HTTP_USER_AGENT} ^GoogleEarthLinux/LT5.*$ [OR]\n" +
				(context.CreateScrambledModels ? "RewriteCond %{REQUEST_URI} ^.*\\.scrambled$ [OR]\n" : "") +
				"RewriteCond %{REQUEST_URI} ^.*/" + filename + "$\n" +
				"RewriteRule ^(.*)$ $1 [L]\n\n" +
				(context.CreateScrambledModels ? "RewriteRule ^(.*)$ $1.scrambled [L]" : "RewriteRule ^(.*)$ - [F]") + "\n";
		}

		#endregion

		#region constructors

		/// <summary>
		/// Creates a new project
		/// </summary>
		public Project()
		{			
		}

		#endregion
	}
}
