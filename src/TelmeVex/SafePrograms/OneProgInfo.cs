/*
 * Describes one program: its process name, the path of its main module and the version details
 * read from that module, plus whether it counts as a default system process. Every detail is kept
 * as a string, so numbers and flags are stored as their ToString text, and a value that could not
 * be read is stored as "can not access (name)". The fields are internal and are filled by
 * AK_IsSystemApp and SafeProcess; other code reaches them only through the read-only properties.
 * The class is marked Serializable, so AllSafePrograms can carry arrays of it through
 * serialization.
 */
using System;

namespace TelmeVex.SafePrograms
{
    [Serializable]
	public class OneProgInfo
	{
        internal string processName;
        /// <summary>
        /// Either the full path of the main module or the placeholder "can not access (name)" when
        /// the module could not be read.
        /// </summary>
        internal string fileName;
        internal string companyName;            // 以下是文件信息版本
        internal string fileDescription;  
        /// <summary>
        /// The four file version parts are integers stored via ToString, e.g. "5"; after a failed
        /// read they hold the placeholder instead.
        /// </summary>
        internal string fileBuildPart;
        internal string fileMajorPart;
        internal string fileMinorPart;
        internal string filePrivatePart;
        /// <summary>
        /// Holds the version with the process name appended, for example "1.0(VELTARIX)", and not the
        /// raw version string.
        /// </summary>
        internal string fileVersion;
        internal string internalName;
        /// <summary>
        /// The is-flags hold bool.ToString text, "True" or "False", or the placeholder, so compare
        /// them as strings.
        /// </summary>
        internal string isDebug;
        internal string isPatched;
        internal string isPreRelease;
        internal string isPrivateBuild;
        internal string isSpecialBuild;
        internal string language;
        internal string legalCopyright;
        internal string legalTrademarks;
        internal string originalFilename;
        internal string privateBuild;
        internal string productBuildPart;
        internal string productMajorPart;
        internal string productMinorPart;
        /// <summary>
        /// When read from a live process, productName and productVersion carry the same
        /// "(processName)" suffix as fileVersion.
        /// </summary>
        internal string productName;
        internal string productPrivatePart;
        internal string productVersion;
        internal string specialBuild;
        /// <summary>
        /// True for processes AK_IsSystemApp recognizes and for the records it builds itself;
        /// GetSafeProcessInfo always sets false.
        /// </summary>
        internal bool isDefaultProcess;

        /// <summary>
        /// Each property returns its field unchanged, and none has a setter.
        /// </summary>
        public string ProcessName 
        {
            get{
                return this.processName;
            }
        }

        public string FileName
        {
            get{
                return this.fileName;
            }
        }

        public string CompanyName 
        {
            get{
                return this.companyName;
            }
        }

        public string FileDescription 
        {
            get{
                return this.fileDescription;
            }
        }

        public string FileBuildPart 
        {
            get{
                return this.fileBuildPart;
            }
        }

        public string FileMajorPart 
        {
            get{
                return this.fileMajorPart;
            }
        }

        public string FileMinorPart 
        {
            get{
                return this.fileMinorPart;
            }
        }

        public string FilePrivatePart 
        {
            get{
                return this.filePrivatePart;
            }
        }

        public string FileVersion 
        {
            get{
                return this.fileVersion;
            }
        }

        public string InternalName 
        {
            get{
                return this.internalName;
            }
        }

        public string IsDebug 
        {
            get{
                return this.isDebug;
            }
        }

        public string IsPatched 
        {
            get{
                return this.isPatched;
            }
        }

        public string IsPreRelease 
        {
            get{
                return this.isPreRelease;
            }
        }

        public string IsPrivateBuild 
        {
            get{
                return this.isPrivateBuild;
            }
        }

        public string IsSpecialBuild 
        {
            get{
                return this.isSpecialBuild;
            }
        }

        public string Language 
        {
            get{
                return this.language;
            }
        }

        public string LegalCopyright 
        {
            get{
                return this.legalCopyright;
            }
        }

        public string LegalTrademarks 
        {
            get{
                return this.legalTrademarks;
            }
        }

        public string OriginalFilename 
        {
            get{
                return this.originalFilename;
            }
        }

        public string PrivateBuild 
        {
            get{
                return this.privateBuild;
            }
        }

        public string ProductBuildPart 
        {
            get{
                return this.productBuildPart;
            }
        }

        public string ProductMajorPart 
        {
            get{
                return this.productMajorPart;
            }
        }

        public string ProductMinorPart 
        {
            get{
                return this.productMinorPart;
            }
        }

        public string ProductName 
        {
            get{
                return this.productName;
            }
        }

        public string ProductPrivatePart 
        {
            get{
                return this.productPrivatePart;
            }
        }

        public string ProductVersion 
        {
            get{
                return this.productVersion;
            }
        }

        public string SpecialBuild 
        {
            get{
                return this.specialBuild;
            }
        }

        public bool IsDefaultProcess 
        {
            get {
                return this.isDefaultProcess;
            }
        }
	}
}
