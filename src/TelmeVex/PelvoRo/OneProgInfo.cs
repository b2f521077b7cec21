/*
 * Holds descriptive text about one program: a process name, a file name and version-resource style
 * details of that file, each kept as a string. The class does no work of its own. Each value is
 * set and read through a public property that wraps one private field, with no checks or
 * conversion. A new instance has every value null until a caller fills it, and the read-only
 * markers only affect design-time display, not what code may assign.
 */
using System;
using System.ComponentModel;

namespace TelmeVex.PelvoRo
{
    /// <summary>
    /// Marked serializable, so formatter-based serialization writes the private fields by name.
    /// Renaming or retyping a field stops data saved earlier from being read back.
    /// </summary>
    [Serializable]
    public class OneProgInfo
    {
        /// <summary>
        /// Process (procees name that appear in running process)
        /// </summary>
        private string processName;

        /// <summary>
        /// ReadOnlyAttribute only tells design-time tools such as a PropertyGrid to show the value
        /// as not editable; the public setter still lets any code change it. Every property below
        /// follows the same pattern.
        /// </summary>
        [ReadOnly(true)]
        public string ProcessName
        {
            get { return processName; }
            set { processName = value; }
        }


        /// <summary>
        /// File
        /// </summary>
        private string fileName;

        /// <summary>
        /// The setter stores the value exactly as given: null, empty text or a full path are all
        /// kept unchanged, since nothing here trims or validates.
        /// </summary>
        [ReadOnly(true)]
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }


        /// <summary>
        /// Company
        /// </summary>
        private string companyName;

        [ReadOnly(true)]
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }


        /// <summary>
        /// File Description
        /// </summary>
        private string fileDescription;

        [ReadOnly(true)]
        public string FileDescription
        {
            get { return fileDescription; }
            set { fileDescription = value; }
        }


        /// <summary>
        /// File Build Part
        /// </summary>
        private string fileBuildPart;

        /// <summary>
        /// Version parts are kept as text, so they compare as strings rather than numbers. An
        /// ordinal comparison puts "10" before "9", so code that sorts or compares versions has to
        /// parse the parts first.
        /// </summary>
        [ReadOnly(true)]
        public string FileBuildPart
        {
            get { return fileBuildPart; }
            set { fileBuildPart = value; }
        }


        /// <summary>
        /// File Major Part
        /// </summary>
        private string fileMajorPart;

        [ReadOnly(true)]
        public string FileMajorPart
        {
            get { return fileMajorPart; }
            set { fileMajorPart = value; }
        }


        /// <summary>
        /// File Minor Part
        /// </summary>
        private string fileMinorPart;

        [ReadOnly(true)]
        public string FileMinorPart
        {
            get { return fileMinorPart; }
            set { fileMinorPart = value; }
        }


        /// <summary>
        /// File Private Part
        /// </summary>
        private string filePrivatePart;

        [ReadOnly(true)]
        public string FilePrivatePart
        {
            get { return filePrivatePart; }
            set { filePrivatePart = value; }
        }


        /// <summary>
        /// File Version
        /// </summary>
        private string fileVersion;

        /// <summary>
        /// Nothing ties this value to the four file part properties. Setting the parts does not
        /// rebuild it, and setting it does not split it, so the two can disagree unless callers
        /// fill them from the same source.
        /// </summary>
        [ReadOnly(true)]
        public string FileVersion
        {
            get { return fileVersion; }
            set { fileVersion = value; }
        }


        /// <summary>
        /// Internal Name
        /// </summary>
        private string internalName;

        [ReadOnly(true)]
        public string InternalName
        {
            get { return internalName; }
            set { internalName = value; }
        }


        /// <summary>
        /// Is Debug
        /// </summary>
        private string isDebug;

        /// <summary>
        /// The flag is stored as a string rather than a bool, so it may hold any text such as
        /// "True", "False" or null. Callers comparing it should agree on the spelling and case they
        /// write.
        /// </summary>
        [ReadOnly(true)]
        public string IsDebug
        {
            get { return isDebug; }
            set { isDebug = value; }
        }


        /// <summary>
        /// Is Patched
        /// </summary>
        private string isPatched;

        [ReadOnly(true)]
        public string IsPatched
        {
            get { return isPatched; }
            set { isPatched = value; }
        }


        /// <summary>
        /// Is Pre Release
        /// </summary>
        private string isPreRelease;

        [ReadOnly(true)]
        public string IsPreRelease
        {
            get { return isPreRelease; }
            set { isPreRelease = value; }
        }


        /// <summary>
        /// Is Private Build
        /// </summary>
        private string isPrivateBuild;

        [ReadOnly(true)]
        public string IsPrivateBuild
        {
            get { return isPrivateBuild; }
            set { isPrivateBuild = value; }
        }


        /// <summary>
        /// Is Special Build
        /// </summary>
        private string isSpecialBuild;

        [ReadOnly(true)]
        public string IsSpecialBuild
        {
            get { return isSpecialBuild; }
            set { isSpecialBuild = value; }
        }


        /// <summary>
        /// Language
        /// </summary>
        private string language;

        /// <summary>
        /// The language is free text with no fixed format; nothing here checks or normalizes it.
        /// </summary>
        [ReadOnly(true)]
        public string Language
        {
            get { return language; }
            set { language = value; }
        }


        /// <summary>
        /// Legal Copyright
        /// </summary>
        private string legalCopyright;

        [ReadOnly(true)]
        public string LegalCopyright
        {
            get { return legalCopyright; }
            set { legalCopyright = value; }
        }


        /// <summary>
        /// Legal Trademarks
        /// </summary>
        private string legalTrademarks;

        [ReadOnly(true)]
        public string LegalTrademarks
        {
            get { return legalTrademarks; }
            set { legalTrademarks = value; }
        }


        /// <summary>
        /// Original Filename
        /// </summary>
        private string originalFilename;

        /// <summary>
        /// Kept apart from FileName: the two are separate fields, and neither is derived from the
        /// other.
        /// </summary>
        [ReadOnly(true)]
        public string OriginalFilename
        {
            get { return originalFilename; }
            set { originalFilename = value; }
        }


        /// <summary>
        /// Private Build
        /// </summary>
        private string privateBuild;

        /// <summary>
        /// Like the other build strings, an unset value stays null rather than empty, so readers
        /// should check for both.
        /// </summary>
        [ReadOnly(true)]
        public string PrivateBuild
        {
            get { return privateBuild; }
            set { privateBuild = value; }
        }


        /// <summary>
        /// Product Build Part
        /// </summary>
        private string productBuildPart;

        [ReadOnly(true)]
        public string ProductBuildPart
        {
            get { return productBuildPart; }
            set { productBuildPart = value; }
        }


        /// <summary>
        /// Product Major Part
        /// </summary>
        private string productMajorPart;

        [ReadOnly(true)]
        public string ProductMajorPart
        {
            get { return productMajorPart; }
            set { productMajorPart = value; }
        }


        /// <summary>
        /// Product Minor Part
        /// </summary>
        private string productMinorPart;

        [ReadOnly(true)]
        public string ProductMinorPart
        {
            get { return productMinorPart; }
            set { productMinorPart = value; }
        }


        /// <summary>
        /// Product Name
        /// </summary>
        private string productName;

        [ReadOnly(true)]
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }


        /// <summary>
        /// Product Private Part
        /// </summary>
        private string productPrivatePart;

        [ReadOnly(true)]
        public string ProductPrivatePart
        {
            get { return productPrivatePart; }
            set { productPrivatePart = value; }
        }


        /// <summary>
        /// Product Version
        /// </summary>
        private string productVersion;

        /// <summary>
        /// As with the file version, this is not derived from the product part properties and may
        /// disagree with them.
        /// </summary>
        [ReadOnly(true)]
        public string ProductVersion
        {
            get { return productVersion; }
            set { productVersion = value; }
        }


        /// <summary>
        /// Special Build
        /// </summary>
        private string specialBuild;

        /// <summary>
        /// IsSpecialBuild and this string are set separately, so the flag may say one thing while
        /// this text is empty or null.
        /// </summary>
        [ReadOnly(true)]
        public string SpecialBuild
        {
            get { return specialBuild; }
            set { specialBuild = value; }
        }
    }
}
