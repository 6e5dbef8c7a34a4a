/*
 * Holds one file's path, MD5 hash, timestamps and size in public fields that XmlSerializer writes.
 */
using System;

namespace Core.Ixbetor.SiteManagement.MessageUtils.Versions
{
  public class FileHashInfo
  {
    public string FileName;
    public string FileHash;
    public DateTime ModificationTime;
    public DateTime CreationDate;
    public long Size;
  }
}
