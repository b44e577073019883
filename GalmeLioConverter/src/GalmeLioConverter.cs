/*
 * Starts the converter's window in a fixed en-US UI culture, hands each command-line argument to
 * the main window as a project, then runs the message loop. Separately, it decrypts two licensing
 * modules into reader.dll and writer.dll, and lmWrapper calls into those decrypted libraries
 * through P/Invoke. lmWrapper is a single shared instance whose flags enforce a call order:
 * configure, then the three configuration steps, then initialisation, then authorisation. Each
 * step records success only when its native call returns statusOK. A step whose prerequisite flag
 * is false throws lmException without calling native code.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

// the gdal library needs this to run:

using DrariMex.GalmeLio.GDAL;

namespace GalmeLioConverter
{
    static class GalmeLioConverter
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Set before any form or resource lookup, so UI strings load from the en-US resources
            // whatever the machine's settings are; the second argument lets the user's overrides
            // of that culture apply.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US",true);

            // register GDAL loaders
            DrariMex.GalmeLio.GDAL.OGRVectorDataSetLoader vectorLoader = new OGRVectorDataSetLoader();
            DrariMex.GalmeLio.GDAL.GDALGeoImageLoader rasterLoader = new GDALGeoImageLoader();
			DrariMex.GalmeLio.GDAL.OGRSpatialReferenceFactory spatialReferenceFactory = new OGRSpatialReferenceFactory();

            // register phocus loader
            DrariMex.GalmeLio.PHOCUS.PhocusVectorDataSetLoader phocusLoader = new DrariMex.GalmeLio.PHOCUS.PhocusVectorDataSetLoader();

            // Both calls must come before the first window is created, because
            // SetCompatibleTextRenderingDefault throws once any window exists; that is why
            // MainWindow is built after them.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainWindow mw = new MainWindow();
            // Arguments are added in command-line order; with no arguments the loop is skipped and
            // no project is added before InitializeProject runs.
            foreach (string arg in args)
            {
                mw.AddProject(arg);
            }
            mw.InitializeProject(mw.Project);
            // Blocks until the main window closes.
            Application.Run(mw);
        }
		
		/// <summary>
		/// Writes writer.dll and reader.dll fresh from their encrypted sources, deleting earlier
		/// copies first so an old file is not left in place when decryption fails. The result is
		/// the sum of both Prepare codes: 0 when both succeed, 1 when one fails at closing, 2 when
		/// both do. An exception from opening a file propagates instead.
		/// </summary>
		static UInt32 LetMeRun(){
			if(File.Exists("reader.dll")){
				File.Delete("reader.dll");
			}
			if(File.Exists("writer.dll")){
				File.Delete("writer.dll");
			}
			string inFilename = "AnchorService.dll";
			string outFilename = "writer.dll";
			string val3 = "KEY_PLACEHOLDER";
			string val4 = "IV_PLACEHOLDER";
			UInt32 retCode1 = Prepare(inFilename,outFilename,val3,val4);
			inFilename = "LicenseHandler.dll";
			outFilename = "reader.dll";
			UInt32 retCode2 = Prepare(inFilename,outFilename,val3,val4);
			
			return retCode1 + retCode2;
		}
		
		/// <summary>
		/// Decrypts file val1 into file val2 with Rijndael, taking the key and IV as the ASCII
		/// bytes of val3 and val4. Returns 0 on success and 1 when finishing the decryption fails,
		/// in which case the partial output is deleted.
		/// </summary>
		static UInt32 Prepare(string val1, string val2, string val3, string val4){
			UInt32 retCode = 0;
			// Create an RijndaelManaged object.
			System.Security.Cryptography.RijndaelManaged rijAlg = new System.Security.Cryptography.RijndaelManaged();
			System.Text.ASCIIEncoding code = new System.Text.ASCIIEncoding();
			byte[] Key=code.GetBytes(val3);
			byte[] IV=code.GetBytes(val4);

			string inFilename = val1;

			string outFilename = val2;	

			// A 256-bit block means the IV must also be 32 bytes, which is why both arrays below
			// are sized 32.
			rijAlg.KeySize = 256;
			rijAlg.BlockSize = 256;
			
			byte[] realKey =  new byte[32];
			byte[] realIV = new byte[32];
			uint sS;
			// Fits the key to exactly 32 bytes: longer input is cut at 32 and shorter input is
			// padded with byte 48. For example, a 20-character key keeps bytes 0 to 19 and sets
			// bytes 20 to 31 to 48.
			for(sS=0;sS<realKey.Length;sS++){
				if(sS < Key.Length){
					realKey[sS] = Key[sS];
				} else {
					realKey[sS] = 48;
				}
				
			}
			
			// The IV is fitted the same way, so the same string always yields the same 32-byte IV.
			for(sS=0;sS<realIV.Length;sS++){
				if(sS < IV.Length){
					realIV[sS] = IV[sS];
				} else {
					realIV[sS] = 48;
				}
			}
			
			// Create the streams used for decryption.		
			FileStream instream = new FileStream(inFilename, FileMode.Open, FileAccess.Read);
			FileStream outstream = new FileStream(outFilename, FileMode.Create, FileAccess.Write);
			// Input is read in 100-byte chunks. The size need not match the 32-byte block, because
			// CryptoStream buffers partial blocks until it has a full one.
			byte[] fromFile = new byte[100];
			long lCount = 0;
			long lFileSize = instream.Length;
			int iReadCount;
			// Create the streams used for decryption.				
			CryptoStream decStream = new CryptoStream(
				outstream,
				rijAlg.CreateDecryptor(realKey, realIV),
				System.Security.Cryptography.CryptoStreamMode.Write);				
				// Read from the input file, then decrypt and write to the output file.
				while(lCount < lFileSize)
				{
					// Read may return fewer than 100 bytes, so only iReadCount bytes are passed on
					// and counted toward lFileSize.
					iReadCount = instream.Read(fromFile, 0, 100);
					decStream.Write(fromFile, 0, iReadCount);
					lCount += iReadCount;
				}
			try{
				// Closing the CryptoStream decrypts the final block and removes its padding. A
				// wrong key, IV or input length makes this throw, and that is the only failure
				// turned into a return code.
				decStream.Close();
				outstream.Close();
			} catch (Exception e){
				retCode = 1;
				// The output must be closed before File.Delete can remove the partial file.
				outstream.Close();
				File.Delete(outFilename);
				
			}
			// The input is closed on both paths and is never modified.
			instream.Close();
			return retCode;
		}
    }
	/// <summary>
	/// Managed wrapper over the native license handler in reader.dll and the anchor service in
	/// writer.dll. Each file is loaded on the first call into one of its imports, so Prepare must
	/// have produced it before then.
	/// </summary>
	class lmWrapper
	{
		[DllImport("reader.dll", EntryPoint = "CreateLicenseHandler", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr _CreateLicenseHandler();
		
		[DllImport("reader.dll", EntryPoint = "DisposeLicenseHandler", CallingConvention = CallingConvention.Cdecl)]
		private static extern void _DisposeLicenseHandler(IntPtr pObject);
		
		/// <summary>
		/// Strings are marshalled as LPTStr, which on Windows NT-based systems means
		/// null-terminated UTF-16; lang arrives as an int LCID.
		/// </summary>
		[DllImport("reader.dll", EntryPoint = "ConfigureLicenseHandler", CallingConvention = CallingConvention.Cdecl)]
		private static extern void _ConfigureLicenseHandler(IntPtr pObject,
			IntPtr hParent, 
			[MarshalAs (UnmanagedType.LPTStr)] string appname,
			[MarshalAs (UnmanagedType.LPTStr)] string serial,
			[MarshalAs (UnmanagedType.LPTStr)] string logfile,
			int lang,
			[MarshalAs (UnmanagedType.LPTStr)] string appDataPath,
			[MarshalAs (UnmanagedType.LPTStr)] string helpPath,
			UInt32 sc_licenseno,
			UInt32 sc_confirmkey,
			[MarshalAs (UnmanagedType.LPTStr)] string rt_prdcode,
			[MarshalAs (UnmanagedType.LPTStr)] string rt_release,
			[MarshalAs (UnmanagedType.LPTStr)] string rt_subrelease,
			[MarshalAs (UnmanagedType.LPTStr)] string rt_minrelease,
			[MarshalAs (UnmanagedType.LPTStr)] string rt_releasetype
			);
		
		[DllImport("reader.dll", EntryPoint = "GeneralADLMConfiguration", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int16 _GeneralADLMConfiguration(IntPtr pObject);
		
		[DllImport("reader.dll", EntryPoint = "SaveCastConfiguration", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int16 _SaveCastConfiguration(IntPtr pObject);
		
		[DllImport("reader.dll", EntryPoint = "RTConfiguration", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int16 _RTConfiguration(IntPtr pObject);
		
		[DllImport("reader.dll", EntryPoint = "initAdlm", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int16 _initAdlm(IntPtr pObject);
		
		[DllImport("reader.dll", EntryPoint = "authLicense", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int16 _authLicense(IntPtr pObject);
		
		[DllImport("reader.dll", EntryPoint = "closeLicense", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int16 _closeLicense(IntPtr pObject);
		
		[DllImport("reader.dll", EntryPoint = "setSerial", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int16 _setSerial(IntPtr pObject, [MarshalAs (UnmanagedType.LPTStr)] string serial);
		
		[DllImport("reader.dll", EntryPoint = "getSerial", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs (UnmanagedType.LPTStr)]
		private static extern string _getSerial(IntPtr pObject);

		[DllImport("reader.dll", EntryPoint = "getAppname", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs (UnmanagedType.LPTStr)]
		private static extern string _getAppname(IntPtr pObject);
		
		private const string licensing = "reader.dll";
		private const string anchoring = "writer.dll";
		/// <summary>
		/// Native handle from _CreateLicenseHandler. It is passed as the first argument of every
		/// reader.dll call and released only by the finalizer.
		/// </summary>
		private IntPtr _LicHandler;
		
		private static lmWrapper m_instance = null;
		
		/// <summary>
		/// Progress flags, each set only when its step succeeds. Nothing in this class clears them,
		/// so later steps see every earlier success for the life of the instance.
		/// </summary>
		private bool isConfigured = false;
		private bool isAdlmConfigured = false;
		private bool isSCConfigured = false;
		private bool isRTConfigured = false;
		private bool isInitialized = false;
		private bool isAuthorized = false;
		
		public bool IsAuthorized{
			get { return isAuthorized; }
		}
		
		[DllImport("KERNEL32.DLL", EntryPoint = "IsValidLocale", CharSet = CharSet.Auto, SetLastError=true)]
		private static extern bool _IsValidLocale(uint LCID, uint dwFlags);
		private const int 	LCID_INSTALLED =	0x00000001;	// installed locale ids
		private const int 	LCID_SUPPORTED =	0x00000002;	// supported locale ids

		/// <summary>
		/// Private, so GetInstance is the only way to get an instance and its native handler.
		/// </summary>
		private lmWrapper()
		{
			
			_LicHandler = _CreateLicenseHandler();
		}

		/// <summary>
		/// Runs when the garbage collector finalizes the instance; while m_instance refers to it,
		/// that is no earlier than process shutdown.
		/// </summary>
		~lmWrapper()
		{
			_DisposeLicenseHandler(_LicHandler);
		}
 
		/// <summary>
		/// Creates the instance and its native handler on the first call and returns that same
		/// object afterwards.
		/// </summary>
		public static lmWrapper GetInstance()
		{
			if (m_instance == null)
				m_instance = new lmWrapper();
			return m_instance;
		}
		
		/// <summary>
		/// Reads and writes the serial held by the native handler directly; no managed copy is
		/// kept.
		/// </summary>
		public string license{
			get{
				return _getSerial(_LicHandler);
			}
			set{
				_setSerial(_LicHandler, value);
			}
		}
		
		public string appname{
			get{
				return _getAppname(_LicHandler);
			}
		}
		
		/// <summary>
		/// Validates the arguments, hands them to the native handler and marks it configured. A
		/// null or empty serial becomes 000-00000000, and an LCID the system does not report as
		/// supported is replaced by 0x0809. logfile, appDataPath and helpPath are passed through
		/// unchecked.
		/// </summary>
		public void ConfigureLicenseHandler(IntPtr hWnd, string appname, string serial, string logfile, uint lang, string appDataPath, string helpPath, uint sc_licenseno, uint sc_confirmkey, string rt_prdcode, string rt_release, string rt_subrelease, string rt_minrelease, string rt_releasetype)
		{
			string ser = (serial == null || serial == string.Empty) ? "000-00000000" : serial;
			uint language = 0;

			language = (uint)( _IsValidLocale(lang, LCID_SUPPORTED) ? lang : 0x0809);
			
			// Any missing required value throws before the native call, so isConfigured keeps its
			// previous value and the call can be retried.
			if (appname == string.Empty  || appname == null || 
			    sc_licenseno == 0 || sc_confirmkey == 0 ||
			    rt_prdcode == null || rt_prdcode == string.Empty ||
			    rt_release == null || rt_release == string.Empty ||
			    rt_subrelease == null || rt_subrelease == string.Empty ||
			    rt_minrelease == null || rt_minrelease == string.Empty ||
			    rt_releasetype == null || rt_releasetype == string.Empty)
			{
				throw new lmException("E: ConfigureAdLM, There are some not set parameters in ConfigureAdlm.");
			}
			_ConfigureLicenseHandler(_LicHandler, hWnd, appname, ser, logfile, (int)language, appDataPath, helpPath, sc_licenseno, sc_confirmkey, rt_prdcode, rt_release, rt_subrelease, rt_minrelease, rt_releasetype);
			isConfigured = true;
		}
		
		// executes the General Adlm-Configuration
		public AdlmState GeneralADLMConfiguration()
		{
			// The three configuration steps each need only ConfigureLicenseHandler, so they may
			// run in any order; a non-OK result leaves the flag false and the step can be retried.
			if (!isConfigured)
			    throw new lmException("E: GeneralADLMConfiguration, Please call ConfigureLicenseHandler first");
                
                // Native codes outside 0 to 2 still cast, and they count as failure because only
                // statusOK sets a flag.
                AdlmState retState = (AdlmState)_GeneralADLMConfiguration(_LicHandler);
			if(retState == AdlmState.statusOK)
			    isAdlmConfigured = true;
			return retState;
		}
		
		// execute the RT-Configuration
		public AdlmState RTConfiguration()
		{
			if (!isConfigured)
			    throw new lmException("E: RTConfiguration, Please call ConfigureLicenseHandler first");
			
			AdlmState retState = (AdlmState)_RTConfiguration(_LicHandler);
			if(retState == AdlmState.statusOK)
				isRTConfigured = true;
			return retState;
		}
		
		//execute the SaveCast-Configuration
		public AdlmState SaveCastConfiguration()
		{
			if (!isConfigured)
			    throw new lmException("E: SaveCastConfiguration, Please call ConfigureLicenseHandler first");
			
			AdlmState retState = (AdlmState)_SaveCastConfiguration(_LicHandler);
			if(retState == AdlmState.statusOK)
				isSCConfigured = true;
			return retState;
		}
		
		// initializes The Adlm
		public AdlmState initAdlm()
		{
			// Needs all three configuration steps to have returned statusOK.
			if(!isRTConfigured || !isSCConfigured || !isAdlmConfigured)
				throw new lmException("E: initAdlm, RT, Adlm and SC not configured");
			
			AdlmState retState = (AdlmState)_initAdlm(_LicHandler);
			if (retState == AdlmState.statusOK)
				isInitialized = true;
			return retState;
		}
		
		// execute the authorization
		public AdlmState authLicense()
		{
			// Success here is what IsAuthorized reports.
			if(!isInitialized)
				throw new lmException("E: authLicense, Adlm is not initialized");
			
			AdlmState retState = (AdlmState)_authLicense(_LicHandler);
			if (retState == AdlmState.statusOK)
				isAuthorized = true;
			return retState;
		}
		
		// closes the license
		public AdlmState closeLicense()
		{
			// Without a successful initAdlm, statusOK is returned without calling native code. The
			// flags are not reset afterwards.
			AdlmState retState = AdlmState.statusOK;
			if(isInitialized)
				retState = (AdlmState)_closeLicense(_LicHandler);
			return retState;
		}
		
		[DllImport("writer.dll", EntryPoint = "Instance")]
		private static extern IntPtr _ASInstance();
		
		[DllImport("writer.dll", EntryPoint = "InstallAnchorService")]
		private static extern Int16 _InstallAnchorService(IntPtr pObject);
		
		public static Int16 InstallAnchorService()
		{
			// Static and independent of the license handler: it gets the object from writer.dll's
			// Instance export, passes it to InstallAnchorService and returns the native code
			// unchanged.
			IntPtr pAS = _ASInstance();
			return _InstallAnchorService(pAS);
		}
	}
}
