/*
 * Fans one manifest out to a list of child processors, so a group of them can stand in for a
 * single processor.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Ixbetor.Contract;
using Core.Ixbetor.Entities;

namespace Core.Ixbetor
{
  public class CompositeIxbetorManifestProcessor : IIxbetorManifestProcessor
  {
    private readonly List<IIxbetorManifestProcessor> _ixbetorManifestProcessors = new List<IIxbetorManifestProcessor>();

    public void AddManifestProcessor(IIxbetorManifestProcessor manifestProcessor)
    {
      _ixbetorManifestProcessors.Add(manifestProcessor);
    }

    public void RemoveManifestProcessor(IIxbetorManifestProcessor manifestProcessor)
    {
      _ixbetorManifestProcessors.Remove(manifestProcessor);
    }

    public bool CanProcessManifest(IxbetorManifest manifest)
    {
      // With no children registered, this returns false.
      return _ixbetorManifestProcessors.Any(processor => processor.CanProcessManifest(manifest));
    }

    public void Process(IxbetorManifest manifest)
    {
      // ToList fixes the set of accepting children before any Process runs, so one child's work
      // cannot change which others run. Children then run in the order they were added, and an
      // exception stops the rest.
      _ixbetorManifestProcessors.Where(processor => processor.CanProcessManifest(manifest)).ToList().ForEach(processor => processor.Process(manifest));
    }
  }
}
