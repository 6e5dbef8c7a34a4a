/*
 * Lists files for version reporting. Each search path, a directory plus a file pattern, is
 * expanded through FileUtils.GetFiles, and then every file produced by an exclusion pattern is
 * removed. A file found by more than one search path stays in the list more than once.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Core.Ixbetor.SiteManagement.MessageUtils.Versions
{
	public class ApplicationVersionFileListProvider : IApplicationVersionFileListProvider
	{
		private readonly List<string> searchPaths;
		private readonly List<string> exclusions = new List<string>();

		public ApplicationVersionFileListProvider(IEnumerable<string> searchPaths)
		{
			this.searchPaths = new List<string>(searchPaths);
		}

		public ApplicationVersionFileListProvider(IEnumerable<string> searchPaths, IEnumerable<string> exclusions) :
			this(searchPaths)
		{
			this.exclusions = new List<string>(exclusions);
		}

		public IList<string> GetFiles()
		{
			var resultList = new List<string>();
			var fileUtils = new FileUtils();

			foreach (var searchPath in searchPaths)
			{
				resultList.AddRange(fileUtils.GetFiles(searchPath));
			}

			foreach (var exclusion in exclusions)
			{
				// Exclusions are expanded the same way. So bin\Foo.dll removes a file found
				// through bin\*.dll, but .\bin\Foo.dll does not.
				var exclusionFiles = fileUtils.GetFiles(exclusion);
				foreach (var exclusionFile in exclusionFiles)
				{
					// RemoveAll drops every occurrence; exclusions match by exact path string.
					resultList.RemoveAll(file => file == exclusionFile);
				}
			}

			return resultList;
		}
	}
}
