using System;
using System.IO;

namespace Melvevio.IIS7GeneralUtil
{
    public class GenFileUtility
    {
        /// <summary>
        /// Copies the file, replacing a copy already at sTo.
        /// </summary>
        public void CopyFile(String sFrom, String sTo)
        {
            File.Copy(sFrom, sTo, true);
        }
    }
}
