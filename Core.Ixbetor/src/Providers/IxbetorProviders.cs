/*
 * Provider contracts for device ids and for manifest file content, and a content provider that
 * builds a whole file from repeated GetFileChunk calls on ISiteManagementService.
 */
using System;
using System.IO;
using Core.Ixbetor.Contract;

namespace Core.Ixbetor.Providers
{
	public interface IIxbetorDeviceIdProvider
	{
		string GetId(string deviceType, string deviceParams);
	}

	public interface IIxbetorManifestFileContentProvider
	{
		byte[] GetFileContent(string fileId);
	}

	/// <summary>
	/// Reads a manifest file from the server chunk by chunk; a chunk shorter than asked is the last.
	/// </summary>
	public class ChunkOfGivenLengthIxbetorManifestFileContentProvider : IIxbetorManifestFileContentProvider
	{
		private readonly ISiteManagementService siteManagementService;
		private readonly int chunkLength;

		public ChunkOfGivenLengthIxbetorManifestFileContentProvider(ISiteManagementService siteManagementService, int chunkLength)
		{
			this.siteManagementService = siteManagementService;
			this.chunkLength = chunkLength;
		}

		public byte[] GetFileContent(string fileId)
		{
			using (var content = new MemoryStream())
			{
				byte[] chunk;
				do
				{
					// The offset is the stream's length, the bytes gathered so far, and a null
					// reply counts as an empty chunk and ends the loop. With chunkLength 4 and a
					// 10-byte file, offsets 0, 4 and 8 give 4, 4 and 2 bytes, and the 2-byte chunk
					// stops the loop. An 8-byte file needs a third call at offset 8, which returns
					// empty.
					chunk = siteManagementService.GetFileChunk(fileId, content.Length, chunkLength) ?? new byte[0];
					content.Write(chunk, 0, chunk.Length);
				}
				while (chunk.Length == chunkLength);
				return content.ToArray();
			}
		}
	}
}
