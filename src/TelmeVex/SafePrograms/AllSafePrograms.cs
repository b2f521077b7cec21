/*
 * Serializable container for an array of OneProgInfo records, read and replaced through
 * AllProgInfo.
 */
using System;

namespace TelmeVex.SafePrograms
{
    [Serializable]
    public class AllSafePrograms
    {
        private OneProgInfo[] oneProgInfo;

        public OneProgInfo[] AllProgInfo
		{
            get{
                return this.oneProgInfo;
            }
            set{
                this.oneProgInfo = value;
            }
		}
    }
}
