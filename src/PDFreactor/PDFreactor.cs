/*
 * Wraps a generated web-service client so a caller can build up one rendering configuration
 * through setter and adder calls, then send a document to the remote converter as a URL, a content
 * string or raw bytes. The constructors choose the endpoint address and seed the configuration
 * with defaults. Most Set and Add methods write straight into that one configuration object, and
 * each Add method also keeps a private list whose array snapshot replaces the matching
 * configuration field on every call. A render call sends the configuration as it stands and copies
 * the result's error, log, page counts and exceeding-content data into fields, which the Get
 * methods then read. It returns the output bytes, or null once an exception has been caught and
 * recorded in the error and log fields.
 */
using System;
using System.Collections.Generic;
using pdfreactor;

/// <summary>
/// One instance holds one configuration for its whole life: nothing here resets it after a render,
/// so every setting and every added item carries over to all later renders on the same instance,
/// and starting again from the defaults means creating a new instance.
/// </summary>
public class PDFreactor {
    /// <summary>
    /// Client for the remote service. Its address is fixed by the constructor, and its Timeout is
    /// the only client setting this class changes, through SetTimeout.
    /// </summary>
    private PDFreactorWebserviceService pdfReactorWebserviceService;
    /// <summary>
    /// The single configuration object passed with every render call. The setters and adders change
    /// it in place, so whatever it holds at call time is what the service receives.
    /// </summary>
    private PDFreactorWebserviceConfiguration pdfReactorWebserviceConfiguration;
    /// <summary>
    /// Starts empty. A render that returns a result replaces it with the result's error field; a
    /// render that throws replaces it with the outermost exception's message.
    /// </summary>
    private String Error = "";
    /// <summary>
    /// Replaced wholesale by the result's log when a render returns. A thrown exception instead
    /// appends text for each exception in its inner chain, so several failed calls in a row pile up
    /// text until the next render that returns a result.
    /// </summary>
    private String Log = "";
    /// <summary>
    /// Key/value pairs kept as two-element arrays. SetCookie only appends, so setting the same key
    /// twice sends two entries and nothing here removes one.
    /// </summary>
    private List<String[]> cookieList = new List<String[]>();
    /// <summary>
    /// Same two-element pair layout as the cookie list, and the same append-only behaviour through
    /// SetRequestHeader.
    /// </summary>
    private List<String[]> requestHeaderList = new List<String[]>();
    /// <summary>
    /// The configuration holds plain arrays, so these lists keep the running contents: each Add
    /// method appends here and then replaces the configuration field with a fresh ToArray snapshot,
    /// keeping the list and the array in step.
    /// </summary>
    private List<PDFreactorWebserviceStyleSheetData> styleSheetDataList = new List<PDFreactorWebserviceStyleSheetData>();
    private List<PDFreactorWebserviceXsltStyleSheetData> xsltStyleSheetList = new List<PDFreactorWebserviceXsltStyleSheetData>();
    private List<PDFreactorWebserviceScriptData> scriptDataList = new List<PDFreactorWebserviceScriptData>();
    private List<PDFreactorWebserviceFontData> fontDataList = new List<PDFreactorWebserviceFontData>();
    /// <summary>
    /// Kept apart from fontDataList even though both hold the same type, because the two feed
    /// different configuration fields, fonts and fontAliases.
    /// </summary>
    private List<PDFreactorWebserviceFontData> fontAliasDataList = new List<PDFreactorWebserviceFontData>();
    /// <summary>
    /// Feeds fontDirectories only; the single fontDirectory field set by SetFontDirectory is
    /// separate, and both can be set at once.
    /// </summary>
    private List<String> fontDirectoryList = new List<String>();
    private List<String[]> customDocumentPropertyList = new List<String[]>();
    private List<PDFreactorWebserviceAttachmentData> attachmentList = new List<PDFreactorWebserviceAttachmentData>();

    /// <summary>
    /// These three mirror the last result copied by CopyWebServiceResults. They stay null and 0
    /// until a render returns a result, and a failed render leaves the previous values in place.
    /// </summary>
    private ExceedingContent[] exceedingContents;
    private int numberOfPages;
    private int numberOfPdfPages;

    /// <summary>
    /// The integer and string constants below are passed through to the configuration unchanged; no
    /// setter here checks that a value is one of them.
    /// </summary>
    public const int CLEANUP_NONE = 0;
    public const int CLEANUP_JTIDY = 1;
    public const int CLEANUP_CYBERNEKO = 2;
    public const int CLEANUP_TAGSOUP = 3;
    /// <summary>
    /// Alias for the value 2; DefaultConfig uses it, so a fresh instance starts with this cleanup
    /// tool.
    /// </summary>
    public const int CLEANUP_DEFAULT = CLEANUP_CYBERNEKO;

    public const int CONFORMANCE_PDF = 0;
    public const int CONFORMANCE_PDFA1A = 1;
    public const int CONFORMANCE_PDFA3A = 2;
    /// <summary>
    /// Alias for CONFORMANCE_PDFA1A, value 1, so passing either constant gives the same setting.
    /// </summary>
    public const int CONFORMANCE_PDFA = CONFORMANCE_PDFA1A;
    public const int CONFORMANCE_DEFAULT = CONFORMANCE_PDF;

    public const int COLOR_SPACE_RGB = 0;
    public const int COLOR_SPACE_CMYK = 1;

    public const int EXCEEDING_CONTENT_ANALYZE_NONE = 0;
    public const int EXCEEDING_CONTENT_ANALYZE_CONTENT = 1;
    public const int EXCEEDING_CONTENT_ANALYZE_CONTENT_AND_STATIC_BOXES = 2;
    public const int EXCEEDING_CONTENT_ANALYZE_CONTENT_AND_BOXES = 3;

    public const int EXCEEDING_CONTENT_AGAINST_NONE = 0;
    public const int EXCEEDING_CONTENT_AGAINST_PAGE_BORDERS = 1;
    public const int EXCEEDING_CONTENT_AGAINST_PAGE_CONTENT = 2;
    public const int EXCEEDING_CONTENT_AGAINST_PARENT = 3;

    public const String DOCUMENT_DEFAULT_LANGUAGE_DEFAULT = "en";

    public const int DOCTYPE_AUTODETECT = 0;
    public const int DOCTYPE_XML = 1;
    public const int DOCTYPE_XHTML = 2;
    public const int DOCTYPE_HTML5 = 3;
    public const int DOCTYPE_DEFAULT = DOCTYPE_AUTODETECT;

    public const int ENCRYPTION_NONE = 0;
    public const int ENCRYPTION_40 = 1;
    public const int ENCRYPTION_128 = 2;
    public const int ENCRYPTION_DEFAULT = ENCRYPTION_NONE;

    public const String KEYSTORE_TYPE_PKCS12 = "pkcs12";
    public const String KEYSTORE_TYPE_JKS = "jks";

    public const int SIGNING_MODE_SELF_SIGNED = 1;
    public const int SIGNING_MODE_VERISIGN_SIGNED = 2;
    public const int SIGNING_MODE_WINCER_SIGNED = 3;

    /// <summary>
    /// The levels run downward in number from NONE at 4 to PERFORMANCE at -1. The default is NONE,
    /// which DefaultConfig writes into a fresh configuration.
    /// </summary>
    public const int LOG_LEVEL_NONE = 4;
    public const int LOG_LEVEL_FATAL = 3;
    public const int LOG_LEVEL_WARN = 2;
    public const int LOG_LEVEL_INFO = 1;
    public const int LOG_LEVEL_DEBUG = 0;
    public const int LOG_LEVEL_PERFORMANCE = -1;
    public const int LOG_LEVEL_DEFAULT = LOG_LEVEL_NONE;

    /// <summary>
    /// String values for SetPageOrder, which stores the chosen one as given.
    /// </summary>
    public const String PAGE_ORDER_REVERSE = "REVERSE";
    public const String PAGE_ORDER_ODD = "ODD";
    public const String PAGE_ORDER_EVEN = "EVEN";
    public const String PAGE_ORDER_BOOKLET = "BOOKLET";
    public const String PAGE_ORDER_BOOKLET_RTL = "BOOKLET_RTL";

    public const int PAGES_PER_SHEET_DIRECTION_RIGHT_DOWN = 0;
    public const int PAGES_PER_SHEET_DIRECTION_LEFT_DOWN = 1;
    public const int PAGES_PER_SHEET_DIRECTION_RIGHT_UP = 2;
    public const int PAGES_PER_SHEET_DIRECTION_LEFT_UP = 3;
    public const int PAGES_PER_SHEET_DIRECTION_DOWN_RIGHT = 4;
    public const int PAGES_PER_SHEET_DIRECTION_DOWN_LEFT = 5;
    public const int PAGES_PER_SHEET_DIRECTION_UP_RIGHT = 6;
    public const int PAGES_PER_SHEET_DIRECTION_UP_LEFT = 7;

    public const int MERGE_MODE_APPEND = 1;
    public const int MERGE_MODE_PREPEND = 2;
    public const int MERGE_MODE_OVERLAY = 3;
    public const int MERGE_MODE_OVERLAY_BELOW = 4;

    public const int OUTPUT_FORMAT_PDF = 0;
    public const int OUTPUT_FORMAT_JPEG = 1;
    public const int OUTPUT_FORMAT_PNG = 2;
    public const int OUTPUT_FORMAT_PNG_TRANSPARENT = 3;
    public const int OUTPUT_FORMAT_BMP = 4;
    public const int OUTPUT_FORMAT_GIF = 5;
    public const int OUTPUT_FORMAT_PNG_AI = 6;
    public const int OUTPUT_FORMAT_PNG_TRANSPARENT_AI = 7;
    public const int OUTPUT_FORMAT_TIFF_LZW = 8;
    public const int OUTPUT_FORMAT_TIFF_PACKBITS = 9;
    public const int OUTPUT_FORMAT_TIFF_UNCOMPRESSED = 10;
    public const int OUTPUT_FORMAT_TIFF_CCITT_1D = 11;
    public const int OUTPUT_FORMAT_TIFF_CCITT_GROUP_3 = 12;
    public const int OUTPUT_FORMAT_TIFF_CCITT_GROUP_4 = 13;

    public const int OVERLAY_REPEAT_NONE = 0;
    public const int OVERLAY_REPEAT_LAST_PAGE = 1;
    public const int OVERLAY_REPEAT_ALL_PAGES = 2;

    /// <summary>
    /// C# only allows null as a constant of a reference type other than string, so these defaults
    /// can only be null; DefaultConfig writes the same null and false values directly rather than
    /// reading these.
    /// </summary>
    public const String MERGE_URL_DEFAULT = null;
    public const String[] MERGE_URLS_DEFAULT = null;
    public const byte[] MERGE_BYTE_ARRAY_DEFAULT = null;
    public const byte[][] MERGE_BYTE_ARRAYS_DEFAULT = null;
    public const bool MERGE_BEFORE_PDF_DEFAULT = false;

    /// <summary>
    /// A bit flag for SetProcessingPreferences; further flags would be combined with bitwise OR
    /// into one int.
    /// </summary>
    public const int PROCESSING_PREFERENCES_SAVE_MEMORY_IMAGES = 0x01;

    /// <summary>
    /// Each viewer preference is a distinct power of two, from 2^0 up to 2^30, so several can be
    /// OR-ed into one int for SetViewerPreferences. For example SINGLE_PAGE | FIT_WINDOW is 1 +
    /// 32768 = 32769. Stopping at 2^30 keeps every combination a positive signed int.
    /// </summary>
    public const int VIEWER_PREFERENCES_PAGE_LAYOUT_SINGLE_PAGE = 1;
    public const int VIEWER_PREFERENCES_PAGE_LAYOUT_ONE_COLUMN = 2;
    public const int VIEWER_PREFERENCES_PAGE_LAYOUT_TWO_COLUMN_LEFT = 4;
    public const int VIEWER_PREFERENCES_PAGE_LAYOUT_TWO_COLUMN_RIGHT = 8;
    public const int VIEWER_PREFERENCES_PAGE_LAYOUT_TWO_PAGE_LEFT = 16;
    public const int VIEWER_PREFERENCES_PAGE_LAYOUT_TWO_PAGE_RIGHT = 32;
    public const int VIEWER_PREFERENCES_PAGE_MODE_USE_NONE = 64;
    public const int VIEWER_PREFERENCES_PAGE_MODE_USE_OUTLINES = 128;
    public const int VIEWER_PREFERENCES_PAGE_MODE_USE_THUMBS = 256;
    public const int VIEWER_PREFERENCES_PAGE_MODE_FULLSCREEN = 512;
    public const int VIEWER_PREFERENCES_PAGE_MODE_USE_OC = 1024;
    public const int VIEWER_PREFERENCES_PAGE_MODE_USE_ATTACHMENTS = 2048;
    public const int VIEWER_PREFERENCES_HIDE_TOOLBAR = 4096;
    public const int VIEWER_PREFERENCES_HIDE_MENUBAR = 8192;
    public const int VIEWER_PREFERENCES_HIDE_WINDOW_UI = 16384;
    public const int VIEWER_PREFERENCES_FIT_WINDOW = 32768;
    public const int VIEWER_PREFERENCES_CENTER_WINDOW = 65536;
    public const int VIEWER_PREFERENCES_DISPLAY_DOC_TITLE = 131072;
    public const int VIEWER_PREFERENCES_NON_FULLSCREEN_PAGE_MODE_USE_NONE = 262144;
    public const int VIEWER_PREFERENCES_NON_FULLSCREEN_PAGE_MODE_USE_OUTLINES = 524288;
    public const int VIEWER_PREFERENCES_NON_FULLSCREEN_PAGE_MODE_USE_THUMBS = 1048576;
    public const int VIEWER_PREFERENCES_NON_FULLSCREEN_PAGE_MODE_USE_OC = 2097152;
    public const int VIEWER_PREFERENCES_DIRECTION_L2R = 4194304;
    public const int VIEWER_PREFERENCES_DIRECTION_R2L = 8388608;
    public const int VIEWER_PREFERENCES_PRINTSCALING_NONE = 16777216;
    public const int VIEWER_PREFERENCES_PRINTSCALING_APPDEFAULT = 33554432;
    public const int VIEWER_PREFERENCES_DUPLEX_SIMPLEX = 67108864;
    public const int VIEWER_PREFERENCES_DUPLEX_FLIP_SHORT_EDGE = 134217728;
    public const int VIEWER_PREFERENCES_DUPLEX_FLIP_LONG_EDGE = 268435456;
    public const int VIEWER_PREFERENCES_PICKTRAYBYPDFSIZE_FALSE = 536870912;
    public const int VIEWER_PREFERENCES_PICKTRAYBYPDFSIZE_TRUE = 1073741824;

    /// <summary>
    /// Values for SetJavaScriptMode; a fresh configuration starts with DISABLED through
    /// JAVASCRIPT_MODE_DEFAULT.
    /// </summary>
    public const int JAVASCRIPT_MODE_DISABLED = 0;
    public const int JAVASCRIPT_MODE_ENABLED = 1;
    public const int JAVASCRIPT_MODE_ENABLED_NO_LAYOUT = 2;
    public const int JAVASCRIPT_MODE_ENABLED_REAL_TIME = 3;
    public const int JAVASCRIPT_MODE_ENABLED_TIME_LAPSE = 4;
    public const int JAVASCRIPT_MODE_DEFAULT = JAVASCRIPT_MODE_DISABLED;

    /// <summary>
    /// Values for SetHTTPSMode; a fresh configuration starts with STRICT through
    /// HTTPS_MODE_DEFAULT.
    /// </summary>
    public const int HTTPS_MODE_STRICT = 0;
    public const int HTTPS_MODE_LENIENT = 1;
    public const int HTTPS_MODE_DEFAULT = HTTPS_MODE_STRICT;

    /// <summary>
    /// Targets the local machine on the fixed default port and service path; every constructor
    /// seeds the configuration from DefaultConfig the same way.
    /// </summary>
    public PDFreactor()
    {
        pdfReactorWebserviceService = new PDFreactorWebserviceService("http://localhost:9423/pdfreactor/services/PDFreactor");
        pdfReactorWebserviceConfiguration = DefaultConfig();
    }

    public PDFreactor(String host)
    {
        // The host string is placed verbatim between the scheme and the default port, so it must
        // be a bare host name or address with no scheme, port or path of its own.
        pdfReactorWebserviceService = new PDFreactorWebserviceService("http://" + host + ":9423/pdfreactor/services/PDFreactor");
        pdfReactorWebserviceConfiguration = DefaultConfig();
    }

    public PDFreactor(int port)
    {
        // The port number is turned into text by string concatenation, so for example 8080 becomes
        // ":8080" ahead of the service path on the local host.
        pdfReactorWebserviceService = new PDFreactorWebserviceService("http://localhost:" + port + "/pdfreactor/services/PDFreactor");
        pdfReactorWebserviceConfiguration = DefaultConfig();
    }

    public PDFreactor(String host, int port)
    {
        // Combines a caller-supplied host and port; the same verbatim-insertion rule for the host
        // applies as in the host-only constructor.
        pdfReactorWebserviceService = new PDFreactorWebserviceService("http://" + host + ":" + port + "/pdfreactor/services/PDFreactor");
        pdfReactorWebserviceConfiguration = DefaultConfig();
    }
    
    /// <summary>
    /// Sends the URL itself with the current configuration and returns the result's PDF bytes. On
    /// any exception it records the error and log details and returns null, so callers should check
    /// GetError after a null.
    /// </summary>
    public byte[] RenderDocumentFromURL(String URL)
    {
        try
        {
            PDFreactorWebserviceResult pdfReactorWebserviceResult = pdfReactorWebserviceService.renderDocumentFromURL(URL, pdfReactorWebserviceConfiguration);
            // Copying before the return makes GetError, GetLog, the page counts and the exceeding
            // contents describe this call rather than an earlier one.
            pdfReactorWebserviceResult = CopyWebServiceResults(pdfReactorWebserviceResult);
            return pdfReactorWebserviceResult.PDF;
        }
        catch (Exception e)
        {
            // Only the outermost message goes into Error; the loop below puts the whole inner
            // chain into Log.
            Error = e.Message;
            // For each exception in the chain this appends its message and TargetSite, then a
            // blank line. A wrapper with one inner exception gives two such blocks; a null
            // TargetSite adds empty text because string concatenation treats null as empty.
            while (e != null)
            {
                Log += e.Message + "\r\n" + e.TargetSite + "\r\n\r\n";
   			    e = e.InnerException;
   			}
   		}
        // Reached only through the catch block, since the try returns on every path that
        // completes.
        return null;
    }
    
    /// <summary>
    /// Same flow as RenderDocumentFromURL, but the document is passed as a content string rather
    /// than as a URL.
    /// </summary>
    public byte[] RenderDocumentFromContent(String content)
    {
        try
        {
            PDFreactorWebserviceResult pdfReactorWebserviceResult = pdfReactorWebserviceService.renderDocumentFromContent(content, pdfReactorWebserviceConfiguration);
            pdfReactorWebserviceResult = CopyWebServiceResults(pdfReactorWebserviceResult);
            return pdfReactorWebserviceResult.PDF;
        }
        catch (Exception e)
        {
            Error = e.Message;
            while (e != null)
            {
                Log += e.Message + "\r\n" + e.TargetSite + "\r\n\r\n";
   			    e = e.InnerException;
   			}
   		}
        return null;
    }

    /// <summary>
    /// Same flow as RenderDocumentFromURL, with the document passed as raw bytes.
    /// </summary>
    public byte[] RenderDocumentFromByteArray(byte[] byteArray)
    {
        try
        {
            PDFreactorWebserviceResult pdfReactorWebserviceResult = pdfReactorWebserviceService.renderDocumentFromByteArray(byteArray, pdfReactorWebserviceConfiguration);
            pdfReactorWebserviceResult = CopyWebServiceResults(pdfReactorWebserviceResult);
            return pdfReactorWebserviceResult.PDF;
        }
        catch (Exception e)
        {
            Error = e.Message;
            while (e != null)
            {
                Log += e.Message + "\r\n" + e.TargetSite + "\r\n\r\n";
   			    e = e.InnerException;
   			}
   		}
        return null;
    }

    /// <summary>
    /// Returns one byte array per element of the result's outputArray, in the same order. It
    /// returns null either when the service gives no outputArray or when an exception is caught;
    /// only the first case also copies the result fields.
    /// </summary>
    public byte[][] RenderDocumentFromURLAsArray(String URL)
    {
        try
        {
            PDFreactorWebserviceResult pdfReactorWebserviceResult = pdfReactorWebserviceService.renderDocumentFromURLAsArray(URL, pdfReactorWebserviceConfiguration);
            pdfReactorWebserviceResult = CopyWebServiceResults(pdfReactorWebserviceResult);  
            Log += pdfReactorWebserviceResult.outputArray == null;
            if (pdfReactorWebserviceResult.outputArray == null)
            {
                return null;
            }
            // Sized from outputArray, so a result holding three entries gives an outer array of
            // length three. Each slot takes a reference to the entry's byteArray; the bytes
            // themselves are not copied.
            byte[][] output = new byte[pdfReactorWebserviceResult.outputArray.Length][];
            for (int i = 0; i < pdfReactorWebserviceResult.outputArray.Length; i++)
            {
                 output[i] = pdfReactorWebserviceResult.outputArray[i].byteArray;
            }
            return output;
        }
        catch (Exception e)
        {
            Error = e.Message;
            while (e != null)
            {
                Log += e.Message + "\r\n" + e.TargetSite + "\r\n\r\n";
   			    e = e.InnerException;
   			}
   		}
        return null;
    }

    /// <summary>
    /// Content-string version of RenderDocumentFromURLAsArray, with the same null returns and the
    /// same per-entry copying.
    /// </summary>
    public byte[][] RenderDocumentFromContentAsArray(String content)
    {
        try
        {
            PDFreactorWebserviceResult pdfReactorWebserviceResult = pdfReactorWebserviceService.renderDocumentFromContentAsArray(content, pdfReactorWebserviceConfiguration);
            pdfReactorWebserviceResult = CopyWebServiceResults(pdfReactorWebserviceResult);  
            Log += pdfReactorWebserviceResult.outputArray == null;
            if (pdfReactorWebserviceResult.outputArray == null)
            {
                return null;
            }
            byte[][] output = new byte[pdfReactorWebserviceResult.outputArray.Length][];
            for (int i = 0; i < pdfReactorWebserviceResult.outputArray.Length; i++)
            {
                 output[i] = pdfReactorWebserviceResult.outputArray[i].byteArray;
            }
            return output;
        }
        catch (Exception e)
        {
            Error = e.Message;
            while (e != null)
            {
                Log += e.Message + "\r\n" + e.TargetSite + "\r\n\r\n";
   			    e = e.InnerException;
   			}
   		}
        return null;
    }

    /// <summary>
    /// Byte-array version of RenderDocumentFromURLAsArray, with the same null returns and the same
    /// per-entry copying.
    /// </summary>
    public byte[][] RenderDocumentFromByteArrayAsArray(byte[] byteArray)
    {
        try
        {
            PDFreactorWebserviceResult pdfReactorWebserviceResult = pdfReactorWebserviceService.renderDocumentFromByteArrayAsArray(byteArray, pdfReactorWebserviceConfiguration);
            pdfReactorWebserviceResult = CopyWebServiceResults(pdfReactorWebserviceResult);  
            Log += pdfReactorWebserviceResult.outputArray == null;
            if (pdfReactorWebserviceResult.outputArray == null)
            {
                return null;
            }
            byte[][] output = new byte[pdfReactorWebserviceResult.outputArray.Length][];
            for (int i = 0; i < pdfReactorWebserviceResult.outputArray.Length; i++)
            {
                 output[i] = pdfReactorWebserviceResult.outputArray[i].byteArray;
            }
            return output;
        }
        catch (Exception e)
        {
            Error = e.Message;
            while (e != null)
            {
                Log += e.Message + "\r\n" + e.TargetSite + "\r\n\r\n";
   			    e = e.InnerException;
   			}
   		}
        return null;
    }
    
    /// <summary>
    /// Overwrites all five result fields from the service result, including Log, so text appended
    /// by earlier failures is dropped here. It returns the same object, which lets each render
    /// method reassign and go on reading it.
    /// </summary>
    private PDFreactorWebserviceResult CopyWebServiceResults(PDFreactorWebserviceResult pdfReactorWebserviceResult)
    {
        Error = pdfReactorWebserviceResult.error;
        Log = pdfReactorWebserviceResult.log;
        exceedingContents = pdfReactorWebserviceResult.exceedingContents;
        numberOfPages = pdfReactorWebserviceResult.numberOfPages;
        numberOfPdfPages = pdfReactorWebserviceResult.numberOfPagesPDF;
        return pdfReactorWebserviceResult;
    }

    /// <summary>
    /// Empty before any render; afterwards it holds whatever the last render left, the result's
    /// error or an exception message.
    /// </summary>
    public String GetError()
    {
   		return Error;
   	}

    /// <summary>
    /// Holds the last result's log, or the accumulated exception text when renders have thrown
    /// since that result.
    /// </summary>
    public String GetLog()
    {
   		return Log;
   	}
   	
   	/// <summary>
   	/// Null until a render returns a result; it is the array the service returned, not a copy of
   	/// it.
   	/// </summary>
   	public ExceedingContent[] GetExceedingContents()
   	{
   	    return exceedingContents;
   	}
   	
   	/// <summary>
   	/// Picks between the two page counts from the last result: true gives numberOfPagesPDF and
   	/// false gives numberOfPages. If the result held 4 and 2, GetNumberOfPages(true) returns 2.
   	/// </summary>
   	public int GetNumberOfPages(bool pdf)
   	{
   	    if (pdf)
   	    {
   	        return numberOfPdfPages;
   	    }
   	    return numberOfPages;
   	}
    	
    /// <summary>
    /// Each setter from here on writes one configuration field. The value applies from the next
    /// render onward and stays until it is set again.
    /// </summary>
    public void SetAddBookmarks(bool val)
    {
        pdfReactorWebserviceConfiguration.addBookmarks = val;
    }

    public void SetAddLinks(bool val)
    {
        pdfReactorWebserviceConfiguration.addLinks = val;
    }

    public void SetAddComments(bool val)
    {
        pdfReactorWebserviceConfiguration.addComments = val;
    }

    public void SetAddPreviewImages(bool val)
    {
        pdfReactorWebserviceConfiguration.addPreviewImages = val;
    }

    public void SetAddTags(bool val)
    {
        pdfReactorWebserviceConfiguration.addTags = val;
    }

    public void SetAddAttachments(bool val)
    {
        pdfReactorWebserviceConfiguration.addAttachments = val;
    }

    public void SetAddOverprint(bool val)
    {
        pdfReactorWebserviceConfiguration.addOverprint = val;
    }

    /// <summary>
    /// All allow flags start false in DefaultConfig, so each permission is off until its setter is
    /// called with true.
    /// </summary>
    public void SetAllowAnnotations(bool val)
    {
        pdfReactorWebserviceConfiguration.allowAnnotations = val;
    }

    public void SetAllowAssembly(bool val)
    {
        pdfReactorWebserviceConfiguration.allowAssembly = val;
    }

    public void SetAllowCopy(bool val)
    {
        pdfReactorWebserviceConfiguration.allowCopy = val;
    }

    public void SetAllowDegradedPrinting(bool val)
    {
        pdfReactorWebserviceConfiguration.allowDegradedPrinting = val;
    }

    public void SetAllowFillIn(bool val)
    {
        pdfReactorWebserviceConfiguration.allowFillIn = val;
    }

    public void SetAllowModifyContents(bool val)
    {
        pdfReactorWebserviceConfiguration.allowModifyContents = val;
    }

    public void SetAllowPrinting(bool val)
    {
        pdfReactorWebserviceConfiguration.allowPrinting = val;
    }

    public void SetAllowScreenReaders(bool val)
    {
        pdfReactorWebserviceConfiguration.allowScreenReaders = val;
    }

    public void SetAppendLog(bool val)
    {
        pdfReactorWebserviceConfiguration.appendLog = val;
    }

    public void SetAuthor(String val)
    {
        pdfReactorWebserviceConfiguration.author = val;
    }
    
    public void SetBaseURL(String val)
    {
   		pdfReactorWebserviceConfiguration.baseURL = val;
   	}
   	
    public void SetCacheFonts(bool val)
    {
        pdfReactorWebserviceConfiguration.cacheFonts = val;
    }

    /// <summary>
    /// Takes one of the CLEANUP_ constants and stores it without any range check.
    /// </summary>
    public void SetCleanupTool(int val)
    {
    	pdfReactorWebserviceConfiguration.cleanupTool = val;
    }

    public void SetConformance(int val)
    {
        pdfReactorWebserviceConfiguration.conformance = val;
    }

    /// <summary>
    /// Width and height are always stored together, so changing one means passing the other again.
    /// </summary>
    public void SetContinuousOutput(int width, int height)
    {
        pdfReactorWebserviceConfiguration.continuousWidth = width;
    	pdfReactorWebserviceConfiguration.continuousHeight = height;
    }

    public void SetCreator(String val)
    {
        pdfReactorWebserviceConfiguration.creator = val;
    }
    
    public void SetDisableFontRegistration(bool val)
    {
   		pdfReactorWebserviceConfiguration.disableFontRegistration = val;
   	}
   	
    public void SetDisableSystemFonts(bool val)
    {
   		pdfReactorWebserviceConfiguration.disableSystemFonts = val;
   	}
   	
   	public void SetDocumentType(int val)
   	{
   	    pdfReactorWebserviceConfiguration.documentType = val;
   	}

    public void SetDocumentDefaultLanguage(String val)
    {
        pdfReactorWebserviceConfiguration.documentDefaultLanguage = val;
    }

    public void SetEncoding(String val)
    {
        pdfReactorWebserviceConfiguration.encoding = val;
    }

    /// <summary>
    /// Takes one of the ENCRYPTION_ constants; the owner and user passwords are separate setters.
    /// </summary>
    public void SetEncryption(int val)
    {
   		pdfReactorWebserviceConfiguration.encryption = val;
   	}

    public void SetFontCachePath(String val)
    {
   		pdfReactorWebserviceConfiguration.fontCachePath = val;
   	}
   	
   	/// <summary>
   	/// Appends a font entry and re-snapshots the whole list into fonts. Entries are neither merged
   	/// nor checked for duplicates, so the same arguments passed twice yield two entries, kept in
   	/// call order.
   	/// </summary>
   	public void AddFont(String source, String family, bool bold, bool italic)
   	{
   	    PDFreactorWebserviceFontData fontData = new PDFreactorWebserviceFontData();
   	    fontData.family = family;
   	    fontData.source = source;
   	    fontData.bold = bold;
   	    fontData.italic = italic;
   	    fontDataList.Add(fontData);
   	    pdfReactorWebserviceConfiguration.fonts = fontDataList.ToArray();
   	}
   	
   	/// <summary>
   	/// Builds the same entry shape as AddFont but stores it in the separate alias list and the
   	/// fontAliases field.
   	/// </summary>
   	public void AddFontAlias(String source, String family, bool bold, bool italic)
   	{
   	    PDFreactorWebserviceFontData fontData = new PDFreactorWebserviceFontData();
   	    fontData.family = family;
   	    fontData.source = source;
   	    fontData.bold = bold;
   	    fontData.italic = italic;
   	    fontAliasDataList.Add(fontData);
   	    pdfReactorWebserviceConfiguration.fontAliases = fontAliasDataList.ToArray();
   	}

    /// <summary>
    /// Replaces the single fontDirectory value; it does not touch the list built by
    /// AddFontDirectory.
    /// </summary>
    public void SetFontDirectory(String val)
    {
   		pdfReactorWebserviceConfiguration.fontDirectory = val;
   	}

    /// <summary>
    /// fontDirectories starts null in DefaultConfig and becomes an array only after the first call
    /// to this method.
    /// </summary>
    public void AddFontDirectory(String val)
    {
        fontDirectoryList.Add(val);
   		pdfReactorWebserviceConfiguration.fontDirectories = fontDirectoryList.ToArray();
   	}

    public void SetFullCompression(bool val)
    {
        pdfReactorWebserviceConfiguration.fullCompression = val;
    }

    public void SetKeywords(String val)
    {
        pdfReactorWebserviceConfiguration.keywords = val;
    }
    
    public void SetLicenseKey(String val)
    {
   		pdfReactorWebserviceConfiguration.licenseKey = val;
   	}

    public void SetLogLevel(int val)
    {
   		pdfReactorWebserviceConfiguration.logLevel = val;
   	}
   	
   	/// <summary>
   	/// Both settings are stored together: one value from the EXCEEDING_CONTENT_ANALYZE_ constants
   	/// and one from the EXCEEDING_CONTENT_AGAINST_ constants.
   	/// </summary>
   	public void SetLogExceedingContent(int logExceedingContentAnalyze, int logExceedingContentAgainst)
   	{
   	    pdfReactorWebserviceConfiguration.logExceedingContentAnalyze = logExceedingContentAnalyze;
   	    pdfReactorWebserviceConfiguration.logExceedingContentAgainst = logExceedingContentAgainst;
   	}

    public void SetThrowLicenseExceptions(bool throwLicenseExceptions)
    {
   		pdfReactorWebserviceConfiguration.throwLicenseExceptions = throwLicenseExceptions;
   	}

    public void SetDisableFontEmbedding(bool disableFontEmbedding)
    {
        pdfReactorWebserviceConfiguration.disableFontEmbedding = disableFontEmbedding;
    }

    /// <summary>
    /// Stores the caller's array reference, so changes the caller makes to that array before a
    /// render are what the service receives.
    /// </summary>
    public void SetFontFallback(String[] fontFallback)
    {
        pdfReactorWebserviceConfiguration.fontFallback = fontFallback;
    }

    public void SetPixelsPerInch(int ppi)
    {
        pdfReactorWebserviceConfiguration.pixelsPerInch = ppi;
    }
    
    public void SetPixelsPerInchShrinkToFit(bool pixelsPerInchShrinkToFit)
    {
        pdfReactorWebserviceConfiguration.pixelsPerInchShrinkToFit = pixelsPerInchShrinkToFit;
    }
   	
   	public void SetMergeMode(int mode)
   	{
   	    pdfReactorWebserviceConfiguration.mergeMode = mode;
   	}

    /// <summary>
    /// Unlike SetMergeByteArrays, this accepts null, which clears any single merge document set
    /// earlier.
    /// </summary>
    public void SetMergeByteArray(byte[] val)
    {
        pdfReactorWebserviceConfiguration.mergeByteArray = val;
    }
    
    /// <summary>
    /// A null argument is ignored and leaves any earlier arrays in place, so this method cannot
    /// clear mergeByteArrays.
    /// </summary>
    public void SetMergeByteArrays(byte[][] arrays)
    {
        if (arrays != null)
        {
            pdfReactorWebserviceConfiguration.mergeByteArrays = arrays;
        }
    }

    public void SetMergeURL(String val)
    {
        pdfReactorWebserviceConfiguration.mergeURL = val;
    }
    
    /// <summary>
    /// As with SetMergeByteArrays, null is ignored, so earlier URLs stay set.
    /// </summary>
    public void SetMergeURLs(String[] urls)
    {
        if (urls != null)
        {
            pdfReactorWebserviceConfiguration.mergeURLs = urls;
        }
    }
   	

    public void SetMergeBeforePDF(bool val)
    {
   		pdfReactorWebserviceConfiguration.mergeBeforePDF = val;
   	}

   	public void SetPostTransformationDocumentType(int documentType)
   	{
   	    pdfReactorWebserviceConfiguration.postTransformationDocumentType = documentType;
   	}

   	/// <summary>
   	/// Format, width and height are stored together; the format is one of the OUTPUT_FORMAT_
   	/// constants.
   	/// </summary>
   	public void SetOutputFormat(int outputFormat, int outputWidth, int outputHeight)
   	{
   	    pdfReactorWebserviceConfiguration.outputFormat = outputFormat;
   	    pdfReactorWebserviceConfiguration.outputWidth = outputWidth;
   	    pdfReactorWebserviceConfiguration.outputHeight = outputHeight;
   	}

   	public void SetOverlayRepeat(int overlayRepeat)
   	{
   	    pdfReactorWebserviceConfiguration.overlayRepeat = overlayRepeat;
   	}
   	
   	public void SetPageOrder(String order)
   	{
   	    pdfReactorWebserviceConfiguration.pageOrder = order;
   	}

   	/// <summary>
   	/// Stores all six sheet layout values at once; direction is one of the
   	/// PAGES_PER_SHEET_DIRECTION_ constants, and the size, margin and spacing strings are stored as
   	/// given.
   	/// </summary>
   	public void SetPagesPerSheetProperties(int cols, int rows, String sheetSize, String sheetMargin, String spacing, int direction)
   	{
   	   pdfReactorWebserviceConfiguration.pagesPerSheetCols = cols;
   	   pdfReactorWebserviceConfiguration.pagesPerSheetRows = rows;
   	   pdfReactorWebserviceConfiguration.pagesPerSheetSheetSize = sheetSize;
   	   pdfReactorWebserviceConfiguration.pagesPerSheetSheetMargin = sheetMargin;
   	   pdfReactorWebserviceConfiguration.pagesPerSheetSpacing = spacing;
   	   pdfReactorWebserviceConfiguration.pagesPerSheetDirection = direction;
   	}

   	/// <summary>
   	/// Switches bookletModeEnabled on together with the sheet size, margin and direction. No method
   	/// here switches it off again, so it stays on for every later render on this instance.
   	/// </summary>
   	public void SetBookletMode(String sheetSize, String sheetMargin, bool rtl)
   	{
   	   pdfReactorWebserviceConfiguration.bookletModeEnabled = true;
   	   pdfReactorWebserviceConfiguration.bookletSheetSize = sheetSize;
   	   pdfReactorWebserviceConfiguration.bookletSheetMargin = sheetMargin;
   	   pdfReactorWebserviceConfiguration.bookletRTL = rtl;
   	}

   	public void SetOwnerPassword(String val)
   	{
   		pdfReactorWebserviceConfiguration.ownerPassword = val;
   	}

    public void SetSubject(String val)
    {
   		pdfReactorWebserviceConfiguration.subject = val;
   	}
   	
   	public void SetTitle(String val)
    {
   		pdfReactorWebserviceConfiguration.title = val;
   	}
   	
   	/// <summary>
   	/// Appends the pair as a two-element array and re-snapshots it. A key added twice is sent
   	/// twice, and customDocumentProperties starts null until the first call.
   	/// </summary>
   	public void AddCustomDocumentProperty(String key, String value)
   	{
   	    customDocumentPropertyList.Add(new String[]{key, value});
   	    pdfReactorWebserviceConfiguration.customDocumentProperties = customDocumentPropertyList.ToArray();
   	}

   	/// <summary>
   	/// Appends one attachment built from the data, url, name and description arguments, then
   	/// replaces attachments with the full list.
   	/// </summary>
   	public void AddAttachment(byte[] data, String url, String name, String description)
   	{
   	    PDFreactorWebserviceAttachmentData attachmentData = new PDFreactorWebserviceAttachmentData();
   	    attachmentData.data = data;
   	    attachmentData.url = url;
   	    attachmentData.name = name;
   	    attachmentData.description = description;
   	    attachmentList.Add(attachmentData);
   	    pdfReactorWebserviceConfiguration.attachments = attachmentList.ToArray();
   	}

    public void SetUserPassword(String val)
    {
   		pdfReactorWebserviceConfiguration.userPassword = val;
   	}

    /// <summary>
    /// Username and password are always stored together in two fields.
    /// </summary>
    public void SetAuthenticationCredentials(String username, String password)
    {
        pdfReactorWebserviceConfiguration.authenticationUsername = username;
        pdfReactorWebserviceConfiguration.authenticationPassword = password;
   	}

    public void SetXSLTMode(bool val)
    {
   		pdfReactorWebserviceConfiguration.XSLTMode = val;
   	}

    public void SetJavaScriptMode(int val)
    {
   		pdfReactorWebserviceConfiguration.javaScriptMode = val;
   	}
   	
   	public void SetHTTPSMode(int val)
   	{
   		pdfReactorWebserviceConfiguration.httpsMode = val;
   	}
   	
   	/// <summary>
   	/// The profile URL and the profile bytes exclude each other: this clears the byte data, and
   	/// SetOutputIntentFromByteArray clears the URL, so whichever was called last wins.
   	/// </summary>
   	public void SetOutputIntentFromURL(String identifier, String profileUrl)
   	{
   		pdfReactorWebserviceConfiguration.outputIntentIdentifier = identifier;
   		pdfReactorWebserviceConfiguration.outputIntentICCProfileURL = profileUrl;
   		pdfReactorWebserviceConfiguration.outputIntentICCProfileData = null;
   	}

   	/// <summary>
   	/// Counterpart of SetOutputIntentFromURL; it clears the URL so only the byte data is sent.
   	/// </summary>
   	public void SetOutputIntentFromByteArray(String identifier, byte[] profileData)
   	{
   		pdfReactorWebserviceConfiguration.outputIntentIdentifier = identifier;
   		pdfReactorWebserviceConfiguration.outputIntentICCProfileData = profileData;
   		pdfReactorWebserviceConfiguration.outputIntentICCProfileURL = null;
   	}

    public void SetDefaultColorSpace(int colorspace)
    {
   		pdfReactorWebserviceConfiguration.defaultColorSpace = colorspace;
   	}

    public void SetPrintDialogPrompt(bool val)
    {
   		pdfReactorWebserviceConfiguration.printDialogPrompt = val;
   	}

    /// <summary>
    /// Appends rather than replaces despite its name, and offers no removal. requestHeaderMap stays
    /// null until the first call.
    /// </summary>
    public void SetRequestHeader(String key, String value)
    {
        requestHeaderList.Add(new String[]{key, value});
   		pdfReactorWebserviceConfiguration.requestHeaderMap = requestHeaderList.ToArray();
   	}
   	
    /// <summary>
    /// Appends each pair in the same way as SetRequestHeader; cookies stays null until the first
    /// call.
    /// </summary>
    public void SetCookie(String key, String value)
    {
        cookieList.Add(new String[]{key, value});
   		pdfReactorWebserviceConfiguration.cookies = cookieList.ToArray();
   	}
   	
    /// <summary>
    /// Stores all five signing fields together; keystoreType is one of the KEYSTORE_TYPE_ strings
    /// and signingMode one of the SIGNING_MODE_ constants.
    /// </summary>
    public void SetSignPDF(String keystoreURL, String keyAlias, String keystorePassword, String keystoreType, int signingMode)
    {
   		pdfReactorWebserviceConfiguration.signPdfKeystoreURL = keystoreURL;
   		pdfReactorWebserviceConfiguration.signPdfKeyAlias = keyAlias;
   		pdfReactorWebserviceConfiguration.signPdfKeystorePassword = keystorePassword;
   		pdfReactorWebserviceConfiguration.signPdfKeystoreType = keystoreType;
   		pdfReactorWebserviceConfiguration.signPdfSigningMode = signingMode;
   	}

    /// <summary>
    /// Takes an OR-ed combination of the PROCESSING_PREFERENCES_ flags.
    /// </summary>
    public void SetProcessingPreferences(int processingPreferences)
    {
   		pdfReactorWebserviceConfiguration.processingPreferences = processingPreferences;
   	}

    /// <summary>
    /// Takes an OR-ed combination of the VIEWER_PREFERENCES_ flags and replaces the previous value
    /// entirely; 0, the default, sets no flags.
    /// </summary>
    public void SetViewerPreferences(int val)
    {
   		pdfReactorWebserviceConfiguration.viewerPreferences = val;
   	}

    /// <summary>
    /// Appends one style sheet built from the four arguments and re-snapshots the list;
    /// RemoveAllUserStyleSheets is the only way back to none.
    /// </summary>
    public void AddUserStyleSheet(String content, String media, String title, String URI)
    {
   		PDFreactorWebserviceStyleSheetData styleSheetData = new PDFreactorWebserviceStyleSheetData();
   		styleSheetData.content = content;
   		styleSheetData.media = media;
   		styleSheetData.title = title;
   		styleSheetData.URI = URI;
   		styleSheetDataList.Add(styleSheetData);
   		pdfReactorWebserviceConfiguration.userStyleSheets = styleSheetDataList.ToArray();
   	}

    /// <summary>
    /// Appends one XSLT entry holding content and URI, then re-snapshots the list into
    /// XSLTStyleSheets.
    /// </summary>
    public void AddXSLTStyleSheet(String content, String URI)
    {
   		PDFreactorWebserviceXsltStyleSheetData styleSheetData = new PDFreactorWebserviceXsltStyleSheetData();
   		styleSheetData.content = content;
   		styleSheetData.URI = URI;
   		xsltStyleSheetList.Add(styleSheetData);
   		pdfReactorWebserviceConfiguration.XSLTStyleSheets = xsltStyleSheetList.ToArray();
   	}

    /// <summary>
    /// The beforeDocumentScripts flag is stored per script, so scripts added by separate calls can
    /// each carry their own setting.
    /// </summary>
    public void AddUserScript(String content, String URI, bool beforeDocumentScripts)
    {
   		PDFreactorWebserviceScriptData scriptData = new PDFreactorWebserviceScriptData();
   		scriptData.content = content;
   		scriptData.URI = URI;
   		scriptData.beforeDocumentScripts = beforeDocumentScripts;
   		scriptDataList.Add(scriptData);
   		pdfReactorWebserviceConfiguration.userScripts = scriptDataList.ToArray();
   	}

    /// <summary>
    /// Clears both the list and the configuration field; without the list clear, the next
    /// AddUserStyleSheet snapshot would bring the removed entries back.
    /// </summary>
    public void RemoveAllUserStyleSheets()
    {
   		styleSheetDataList.Clear();
   		pdfReactorWebserviceConfiguration.userStyleSheets = new PDFreactorWebserviceStyleSheetData[0];
   	}

    /// <summary>
    /// Empties the list so that the next AddXSLTStyleSheet snapshot holds only entries added after
    /// this call.
    /// </summary>
    public void RemoveAllXSLTStyleSheets()
    {
   		xsltStyleSheetList.Clear();
   		pdfReactorWebserviceConfiguration.XSLTStyleSheets = new PDFreactorWebserviceStyleSheetData[0];
   	}

    /// <summary>
    /// Clears both sides for scripts. Fonts, attachments, cookies and headers have no matching
    /// remove method.
    /// </summary>
    public void RemoveAllUserScripts()
    {
   		scriptDataList.Clear();
   		pdfReactorWebserviceConfiguration.userScripts = new PDFreactorWebserviceScriptData[0];
   	}

    /// <summary>
    /// One-way switch: nothing here sets enableDebugMode back to false.
    /// </summary>
    public void EnableDebugMode()
    {
   		pdfReactorWebserviceConfiguration.enableDebugMode = true;
   	}

    /// <summary>
    /// Changes the client rather than the configuration, so it applies to every later render call
    /// on this instance.
    /// </summary>
    public void SetTimeout(int timeout)
    {
   	    pdfReactorWebserviceService.Timeout = timeout;
   	}

    /// <summary>
    /// Builds a fresh configuration. Fonts, font aliases, style sheets, scripts and attachments
    /// start as empty arrays, while font directories, request headers, cookies and custom
    /// properties start null until their first add. Any field not named keeps the generated class's
    /// own default.
    /// </summary>
    private PDFreactorWebserviceConfiguration DefaultConfig()
    {
      PDFreactorWebserviceConfiguration pdfReactorWebserviceConfiguration = new PDFreactorWebserviceConfiguration();
      // A fixed version string sent with every request.
      pdfReactorWebserviceConfiguration.version = "7.0";
      pdfReactorWebserviceConfiguration.licenseKey = null;
      pdfReactorWebserviceConfiguration.disableFontRegistration = false;
      pdfReactorWebserviceConfiguration.disableSystemFonts = false;
      pdfReactorWebserviceConfiguration.fonts = new PDFreactorWebserviceFontData[0];
      pdfReactorWebserviceConfiguration.fontAliases = new PDFreactorWebserviceFontData[0];
      pdfReactorWebserviceConfiguration.fontCachePath = null;
      pdfReactorWebserviceConfiguration.fontDirectory = null;
      pdfReactorWebserviceConfiguration.fontDirectories = null;
      pdfReactorWebserviceConfiguration.logLevel = LOG_LEVEL_DEFAULT;
      pdfReactorWebserviceConfiguration.baseURL = null;
      pdfReactorWebserviceConfiguration.documentDefaultLanguage = null;
      pdfReactorWebserviceConfiguration.XSLTMode = false;
      pdfReactorWebserviceConfiguration.encoding = null;
      pdfReactorWebserviceConfiguration.cleanupTool = CLEANUP_DEFAULT;
      pdfReactorWebserviceConfiguration.documentType = DOCTYPE_DEFAULT;
      pdfReactorWebserviceConfiguration.userStyleSheets = new PDFreactorWebserviceStyleSheetData[0];
      pdfReactorWebserviceConfiguration.XSLTStyleSheets = new PDFreactorWebserviceStyleSheetData[0];
      pdfReactorWebserviceConfiguration.userScripts = new PDFreactorWebserviceScriptData[0];
      pdfReactorWebserviceConfiguration.requestHeaderMap = null;
      pdfReactorWebserviceConfiguration.cookies = null;
      pdfReactorWebserviceConfiguration.author = null;
      pdfReactorWebserviceConfiguration.creator = null;
      pdfReactorWebserviceConfiguration.keywords = null;
      pdfReactorWebserviceConfiguration.title = null;
      pdfReactorWebserviceConfiguration.subject = null;
      pdfReactorWebserviceConfiguration.attachments = new PDFreactorWebserviceAttachmentData[0];
      pdfReactorWebserviceConfiguration.customDocumentProperties = null;
      pdfReactorWebserviceConfiguration.encryption = ENCRYPTION_DEFAULT;
      pdfReactorWebserviceConfiguration.ownerPassword = null;
      pdfReactorWebserviceConfiguration.userPassword = null;
      pdfReactorWebserviceConfiguration.addTags = false;
      pdfReactorWebserviceConfiguration.addPreviewImages = false;
      pdfReactorWebserviceConfiguration.addAttachments = false;
      pdfReactorWebserviceConfiguration.addOverprint = false;
      pdfReactorWebserviceConfiguration.appendLog = false;
      pdfReactorWebserviceConfiguration.allowAnnotations = false;
      pdfReactorWebserviceConfiguration.allowAssembly = false;
      pdfReactorWebserviceConfiguration.allowCopy = false;
      pdfReactorWebserviceConfiguration.allowDegradedPrinting = false;
      pdfReactorWebserviceConfiguration.allowFillIn = false;
      pdfReactorWebserviceConfiguration.allowModifyContents = false;
      pdfReactorWebserviceConfiguration.allowPrinting = false;
      pdfReactorWebserviceConfiguration.allowScreenReaders = false;
      pdfReactorWebserviceConfiguration.mergeURL = null;
      pdfReactorWebserviceConfiguration.mergeURLs = null;
      pdfReactorWebserviceConfiguration.mergeByteArray = null;
      pdfReactorWebserviceConfiguration.mergeByteArrays = null;
      pdfReactorWebserviceConfiguration.mergeMode = 0;
      pdfReactorWebserviceConfiguration.mergeBeforePDF = false;
      pdfReactorWebserviceConfiguration.addLinks = false;
      pdfReactorWebserviceConfiguration.addBookmarks = false;
      pdfReactorWebserviceConfiguration.addComments = false;
      // The only boolean this method sets to true; every other flag here starts false.
      pdfReactorWebserviceConfiguration.cacheFonts = true;
      pdfReactorWebserviceConfiguration.printDialogPrompt = false;
      // Zero means no viewer-preference flags are set.
      pdfReactorWebserviceConfiguration.viewerPreferences = 0;
      pdfReactorWebserviceConfiguration.javaScriptMode = JAVASCRIPT_MODE_DEFAULT;
      pdfReactorWebserviceConfiguration.httpsMode = HTTPS_MODE_DEFAULT;
      pdfReactorWebserviceConfiguration.enableDebugMode = false;
      return pdfReactorWebserviceConfiguration;
   }
}
