/*
 * Holds shared server-side constants: icon and image list indexes, registration dialog button and
 * form identifiers, module identifiers, header masking modes, activation status codes, and the
 * registry paths and value names under which ServerMask settings and profiles are stored.
 * Everything except os and the singleton field is a compile-time constant, so its value is copied
 * into callers when they build and changing one needs those callers rebuilt. GetInstance hands out
 * one lazily created Global, although the class has no instance members of its own.
 */
namespace ServerMaskData
{
    using System;
    using System.IO;
    using ZenviLio;

    public class Global
    {
        /* Icon indexes */
        public const int DEF_ICON_ZIPENABLE = 0;
        public const int DEF_ICON_CUSTOM_ER = 1;
        public const int DEF_ICON_CACHE_RT = 2;
        public const int DEF_ICON_LINK_DN = 3;
        public const int DEF_ICON_SERVER_M = 4;
        public const int DEF_ICON_HTTPZIP = 5;
        /* Image indexes */
        public const int DEF_IMG_ZIPENABLE = 0;
        public const int DEF_IMG_CUSTOM_ER = 1;
        public const int DEF_IMG_CACHE_RT = 2;
        public const int DEF_IMG_HTTPZIP = 3;
        public const int DEF_IMG_LINK_DN = 4;
        public const int DEF_IMG_SERVER_M = 5;

        public const string DEF_PROGFILES = "ProgFiles";

        /* Buttons on registration dialog */
        public const int DEF_EXP_CANCEL = 1;
        public const int DEF_TRL_CANCEL = 2;
        public const int DEF_ACTIVATION = 3;
        public const string DEF_ACTFILE = "Activation.txt";

        /* Form IDs */
        public const int DEF_iNoFrm = 0;
        public const int DEF_iDecisionFrm = 1;
        public const int DEF_iLicEntryFrm = 2;
        public const int DEF_iFinalFrm = 3;
        public const int DEF_iHelpFrm = 4;
        public const int DEF_iMailFrm = 5;

        /* Module IDs */
        public const int DEF_iSERVERMASK = 1;
        public const int DEF_iCUSTOMERROR = 2;
        public const int DEF_iCACHERIGHT = 3;
        public const int DEF_iURLSPELLCHECK = 4;
        public const int DEF_iHTTPZIP = 5;
        public const int DEF_iPAGEXCHANGER = 6;
        public const int DEF_iW3COMPILER = 7;
        public const int DEF_iZIPENABLE = 8;
        public const int DEF_iLINKDENY = 9;
        public const int DEF_iSERVERDEFAI = 20;
        public const int DEF_iSERVERDEFVP = 21;
        /// <summary>
        /// Explicit values start at 1, so default(HeaderMaskType), which is 0, matches no named
        /// member; casting a stored integer outside 1 to 4 still yields a HeaderMaskType, which
        /// Enum.IsDefined can detect.
        /// </summary>
        public enum HeaderMaskType
        {
            RemoveHeader = 1,
            MasqHeader = 2,
            CustomHeader = 3,
            RandomHeader = 4
        }

        /* Activation Status Values */
        public const int DEF_ACT_SUCCESS = 0;
        public const int DEF_ACT_GETHTTP_FAIL = 0xF001;
        public const int DEF_ACT_OPENREQ_FAIL = 0xF002;
        public const int DEF_ACT_ADDHEADERS_FAIL = 0xF003;
        public const int DEF_ACT_SENDREQ_FAIL = 0xF004;
        public const int DEF_ACT_GENERALREQ_FAIL = 0xF005;
        public const int DEF_ACT_READDATA_FAIL = 0xF006;
        public const int DEF_ACT_ENDREQ_FAIL = 0xF007;

        public const string profilenameKey = "name";

        /* Registry keys */
        public const string prodName = "ServerMask";
        public const string regCode = "1";
        /// <summary>
        /// The leading backslash lets this be appended to a path that has no trailing one: rootKey
        /// + ekey gives SOFTWARE\Melvevio\ServerMask\Ekey.
        /// </summary>
        public const string ekey = "\\Ekey";
        public const string rootKey = "SOFTWARE\\Melvevio\\ServerMask";
        public const string valueKey = "SOFTWARE\\Melvevio\\ServerMask\\Value";
        public const string serverListKey = "SOFTWARE\\Melvevio\\ServerMask\\Value\\ServerList";
        public const string profilesKey = "SOFTWARE\\Melvevio\\ServerMask\\Value\\Profiles";
        /// <summary>
        /// On 64-bit Windows, registry redirection puts a 32-bit process's HKLM\SOFTWARE writes
        /// under Wow6432Node, so these paths reach the same settings from a 64-bit process.
        /// </summary>
        public const string WOW_profilesKey = "SOFTWARE\\Wow6432Node\\Melvevio\\ServerMask\\Value\\Profiles";
        public const string WOW_valueKey = "SOFTWARE\\Wow6432Node\\Melvevio\\ServerMask\\Value";
        public const string emaildata = "email";
        public const string lickey = "lic";
        public const string versionKey = "Version";
        /// <summary>
        /// Same text as DEF_PROGFILES.
        /// </summary>
        public const string progFilesKey = "ProgFiles";
        public const string defProfileWarn = "DefProfileWarn";
        public const string eStateKey = "estate";
        public const string enableKey = "GlblState";
        public const string sitesKey = "Sites";
        public const string Is32bitApp = "Is32bitApp";

        /* Profile Keys */
        /* Custom Header */
        public const string enHeaderKey = "EnabledState";
        public const string headerTypeKey = "ServerType";
        public const string headerIntKey = "ChngInt";
        public const string serverNameKey = "ServerName";

        /* Additional Header */
        public const string enAddHeaderKey = "AddIHeader";
        public const string addHeaderListKey = "AddHeadList";

        /* Removing Header */
        public const string enRemHeaderKey = "RemIHeader";
        public const string remHeaderListKey = "RemHeadList";

        /* Emulate Cookie */
        public const string enCookieKey = "EnableCookie";
        public const string cookieIntKey = "CookieInt";
        public const string cookieListKey = "CookieList";

        /* Decoy Directive */
        public const string enDecoyKey = "EnableDecoy";
        public const string decoyIntKey = "DecoyInt";
        public const string decoyListKey = "DecoyList";

        /* Masking Custom Errors */
        public const string enCustomErrors = "EnableDisable";
        public const string maskErrorsKey = "MaskErrors";

        /// <summary>
        /// Several stored names differ from their constant names, for example searchModeKey is
        /// "ServerState", enDynamicKey is "Dyn404" and normRespKey is "GRuleState", so registry
        /// entries have to be matched by the string.
        /// </summary>
        public const string directoryKey = "Directory";
        public const string searchModeKey = "ServerState";
        public const string extListKey = "ExtList";
        public const string enDynamicKey = "Dyn404";
        public const string dynExtListKey = "DynExtList";
        public const string enImageKey = "SendErrorImage";
        public const string imgFiltersKey = "ImgFilters";
        public const string imgExtsKey = "ImgExts";
        public const string emulateETagKey = "ETagEm";
        public const string eTagValueKey = "ETagValue";
        public const string randomizeETagKey = "RandomizeETag";
        public const string eTagIntKey = "ETagInt";

        /* Emulate Header Order */
        public const string headerOrderKey = "HeaderOrder";

        /* Emulate Allow Header */
        public const string emulateAllowKey = "AllowEM";

        /* Masking Internal IP Address */
        public const string maskInternalIPKey = "MaskInternalIP";
        public const string internalIPMaskKey = "InternalIPMask";

        /* No Filter Extensions */
        public const string noFileExtKey = "NoFileExt";

        /* Client Normalization Rule */
        public const string normRespKey = "GRuleState";
        public const string enIPMaskKey = "EnableIPMask";
        public const string honorXFFKey = "HonorXFF";
        public const string ipMaskKey = "IPMaskList";

        /* Security Headers */
        public const string xContTypeOpt = "xContTypeOpt";
        public const string xSsProtection = "xSsProtection";
        public const string xStrictTransSec = "xStrictTransSec";
        public const string xStrictTransVal = "xStrictTransVal";
        public const string xFrameOpt = "xFrameOpt";
        public const string xFrameType = "xFrameType";
        public const string xContSecPol = "xContSecPol";
        public const string xSecPolicies = "xSecPolicies";
        public const string xAcsCtlAlwOrg = "xAcsCtlAlwOrg";
        public const string xAcsCtlAlwDomains = "xAcsCtlAlwDomains";
        /// <summary>
        /// Mutable static with no initializer, so it stays null until something assigns it.
        /// </summary>
        public static OperatingSystem os;
        public const string customHeadersID = "HttpCustomHeaders";
        /// <summary>
        /// Starts null and is filled on the first GetInstance call.
        /// </summary>
        static Global instance = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static Global GetInstance()
        {
            if (instance == null)
            {
                instance = new Global();
            }
            return instance;
        }
    }
}
