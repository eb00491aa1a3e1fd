/*
 * Directory helpers used to locate the client's db folder and to copy a book's resource tree into
 * the package staging folder. FindDirectory walks a folder tree looking for a subfolder by name,
 * or cuts the name out of the starting path when the path already contains it. CopyFolder copies
 * files and subfolders recursively and reports failure as false rather than as an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
namespace ResourcePackage.common
{
    public class UC_Directory
    {
        /// <summary>
        /// 如果包含子目录，实现递归查找
        /// </summary>
        /// <param name="parentDirPath">父目录</param>
        /// <param name="findDir">要查找的目录名</param>
        /// <param name="findDirPath">找到的目录路径</param>
        /// <param name="isRecursion">是否允许递归</param>
        /// <returns>是否存在</returns>
        public bool FindDirectory(string parentDirPath, string findDir, ref string findDirPath, bool isRecursion=true)
        {
            // Checks all direct children first, ignoring case, then recurses into each child in
            // turn and stops at the first hit. A direct child therefore wins over any deeper
            // match, and among deeper matches the first branch searched wins. findDirPath is
            // written only when something is found. Errors are rethrown as a new Exception that
            // carries only the message.
            bool isFound = false;
            try
            {
                DirectoryInfo dir = new  DirectoryInfo(parentDirPath.Trim());
                // If the parent path already has a folder of the searched name, no search is done;
                // the path is cut just after the last such folder instead.
                string findDirName = Path.DirectorySeparatorChar + findDir + Path.DirectorySeparatorChar;
                if (dir.Exists &&  !(parentDirPath + Path.DirectorySeparatorChar).Contains(findDirName))
                {
                    DirectoryInfo[] childs = dir.GetDirectories();
                    if (childs != null)
                    {
                        foreach (var childDir in childs)
                        {
                            if (childDir.Name.ToLower() == findDir.Trim().ToLower())
                            {
                                findDirPath = childDir.FullName;//完整路径
                                isFound = true;
                                break;
                            }
                        }
                        if (!isFound)
                        {
                            if (isRecursion)
                            {

                                foreach (var childDir in childs )
                                {
                                    string childParentDirPath = Path.Combine(parentDirPath, childDir.Name);
                                    isFound = FindDirectory(childParentDirPath, findDir, ref findDirPath, isRecursion);
                                    if (isFound)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }  
                 }
                else if (dir.Exists)
                {
                    // Example: for parent "C:\UC\db\data" and find "db", index is 5 + 2 + 1 = 8 and
                    // the result is "C:\UC\db". A folder that does not exist is not found.
                    int index = (parentDirPath + Path.DirectorySeparatorChar).LastIndexOf(findDirName) + findDir.Length + 1;
                    findDirPath = parentDirPath.Substring(0, index);
                    isFound=true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return isFound;
        }

        /// <summary>
        /// 查找父目录下的子目录，返回目录名集
        /// </summary>
        /// <param name="parentDirPath">父目录</param>
        /// <returns>子目录名集</returns>
        public  List<string> FindChildDirectories(string parentDirPath)
        {
            // Returns only the names of the direct subfolders, not full paths; a missing folder
            // gives an empty list.
            List<string> childDirs = new List<string>();
            DirectoryInfo dir = new DirectoryInfo(parentDirPath.Trim());
            if (dir.Exists)
            {
                DirectoryInfo[] childs = dir.GetDirectories();
                if (childDirs != null)
                {
                    foreach (var childDir in childs)
                    {
                        childDirs.Add(childDir.Name);
                    }
                }
            }
            return childDirs;
        }
        /// <summary>
        /// 复制文件夹
        /// </summary>
        /// <param name="sourcePath">源文件路径</param>
        /// <param name="targetPath">目标存储路径</param>
        /// <returns></returns>
        public bool CopyFolder(string sourcePath, string targetPath)
        {
            bool isCopy = true;
            try
            {
                DirectoryInfo sourceDir = new DirectoryInfo(sourcePath);
                // A missing source is not an error: nothing is copied and true is returned.
                if (sourceDir.Exists)
                {
                    DirectoryInfo targetDir = new DirectoryInfo(targetPath);
                    // Missing target folders are created at each level, so the target path need
                    // not exist beforehand.
                    if (!targetDir.Exists)
                    {
                        targetDir.Create();
                    }

                    FileInfo[] fileInfos = sourceDir.GetFiles();
                    foreach (FileInfo fileInfo in fileInfos)
                    {
                        // Files with the same name already in the target are overwritten.
                        fileInfo.CopyTo(Path.Combine(targetPath, fileInfo.Name), true);
                    }


                    DirectoryInfo[] childDirs = sourceDir.GetDirectories();
                    foreach (var childDir in childDirs)
                    {
                        // A failure inside a subfolder is caught there and makes this copy fail too.
                        isCopy = CopyFolder(Path.Combine(sourcePath, childDir.Name),
                            Path.Combine(targetPath, childDir.Name)) && isCopy;
                    }
                }
            }
            catch (Exception)
            { 
                // Any error at this level, such as a locked file, returns false; files copied
                // before it stay in the target.
                isCopy = false;
            }
            return isCopy;
        }
    }
}
