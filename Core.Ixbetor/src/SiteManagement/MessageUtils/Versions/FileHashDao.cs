/*
 * Stores an array of FileHashInfo as one XML file. The constructor makes sure the directory and
 * file exist. GetAll returns an empty array while the file is missing or empty, and SaveAll
 * overwrites the whole file with the given array.
 */
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Core.Types;

namespace Core.Ixbetor.SiteManagement.MessageUtils.Versions
{
  public class FileHashDao : IFileHashDao
  {
    private readonly string filename;
    private readonly XmlSerializer serializer;

    public FileHashDao(string filename)
    {
      this.filename = filename;
      serializer = new XmlSerializer(typeof(FileHashInfo[]));
      ValidatePath();
    }

    public FileHashInfo[] GetAll()
    {
      FileHashInfo[] resultArray;
      if (File.Exists(filename) && new FileInfo(filename).Length > 0)
      {
        using (FileStream fileStream = File.OpenRead(filename))
        {
          resultArray = (FileHashInfo[]) serializer.Deserialize(fileStream);
        }
      }
      else
      {
        return new FileHashInfo[0];
      }

      return resultArray;
    }

    public void SaveAll([NotNull] FileHashInfo[] fileModificationInfos)
    {
      // FileMode.Truncate requires the file to exist, which the constructor arranges; if the file
      // was deleted since then, this throws FileNotFoundException.
      using (FileStream fileStream = File.Open(filename, FileMode.Truncate))
      {
          serializer.Serialize(fileStream, fileModificationInfos);
      }
    }

    private void ValidatePath()
    {
      var fileInfo = new FileInfo(filename);

      Debug.Assert(fileInfo.Directory != null, "FileHashDao - ValidatePath - fileInfo.Directory is null!");

      if (!fileInfo.Directory.Exists)
      {
        FileUtils.CreateDirectory(fileInfo.Directory);
      }
      if (!fileInfo.Exists)
      {
        // Creates a zero-length file and closes the handle at once, and GetAll treats such a file
        // as having no entries.
        using (fileInfo.Create())
        {
        }
      }
    }
  }
}
