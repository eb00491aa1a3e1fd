/*
 * Zips a folder into one archive with DotNetZip and can remove the folder afterwards; frmService
 * uses it to turn the staging folder into the .res file.
 */
using System;
using System.Text;
using Ionic.Zip;
using System.IO;

namespace ResourcePackage.common
{
    public class UC_Package
    {
        /// <summary>
        /// 使用DotNetZip.dll类库
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="dstFullName"></param>
        /// <returns></returns>
        public  bool Package(string srcPath,string dstFullName,bool isDelSrcDir=false)
        { 
            bool isPackage=true;
            try
            {
                // Entry names are encoded as GBK, so non-ASCII file names are stored in that code
                // page.
                using (ZipFile zip = new ZipFile(Encoding.GetEncoding("GBK")))
                {
                    zip.AddDirectory(srcPath);
                    zip.Save(dstFullName);
                    if (isDelSrcDir)
                    {
                        // Deletion runs only after Save has succeeded; if the deletion then fails,
                        // false is returned even though the archive exists.
                        Directory.Delete(srcPath,true );
                    }
                } 
            }
            catch (Exception)
            {
                isPackage = false;
            }
            return isPackage;
        }
    }
}
