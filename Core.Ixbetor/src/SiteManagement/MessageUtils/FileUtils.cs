/*
 * Provides thin wrappers over file system calls that describe files: timestamps, size, an MD5
 * digest and pattern-based file listing. The instance methods are virtual, so a caller holding a
 * FileUtils can be given a subclass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Core.Types;

namespace Core.Ixbetor.SiteManagement.MessageUtils
{
  public class FileUtils
  {
    public virtual DateTime GetFileModificationTime([NotNull] string file)
    {
      // Returns local time, as File.GetLastWriteTime does.
      return File.GetLastWriteTime(file);
    }

    public virtual DateTime GetCreationTime([NotNull] string file)
    {
      return File.GetCreationTime(file);
    }

    public virtual long GetFileSize([NotNull] string file)
    {
      var fileInfo = new FileInfo(file);
      return fileInfo.Length;
    }

    public virtual string GetMD5HashFromFile([NotNull] string fileName)
    {
      // FileShare.Read lets other readers in, but opening fails if another handle already has the
      // file open for writing.
      var stream = new FileStream(
        fileName, 
        FileMode.Open, 
        FileAccess.Read, 
        FileShare.Read);
      byte[] hash;
      try
      {
        var hasher = new MD5CryptoServiceProvider();
        hash = hasher.ComputeHash(stream);
      }
      finally
      {
        stream.Close();
      }

      var result = new StringBuilder();
      for (int l =0; l< hash.Length; l++)
      {
          // Writing two lowercase hex digits per byte gives the usual 32-character digest string.
          result.Append(hash[l].ToString("x2"));
      }
      return result.ToString();
    }

    public virtual List<string> GetFiles([NotNull] string searchPath)
    {
      var resultList = new List<string>();
      var pathParts = searchPath.Split(Path.DirectorySeparatorChar);
      if (pathParts.Length > 1)  // dir and filter
      {
        resultList.AddRange(Directory.GetFiles(string.Join(Path.DirectorySeparatorChar.ToString(), pathParts, 0, pathParts.Length - 1), pathParts[pathParts.Length - 1]));
      }
      else
      {
        resultList.AddRange(Directory.GetFiles(".", pathParts[pathParts.Length-1])); // current directory only
      }

      return resultList;
    }

    public static void CreateDirectory([NotNull] DirectoryInfo directory)
    {
      Directory.CreateDirectory(directory.FullName);
    }
  }
}
