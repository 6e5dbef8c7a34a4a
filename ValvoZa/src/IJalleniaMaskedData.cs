using System.IO;

namespace ValvoZa
{
	/// <summary>
	/// Utility interface that provides operations on encrypted data.
	/// </summary>
	public interface IJalleniaMaskedData
	{
		/// <summary>
		/// Gets/Sets masked data length.
		/// </summary>
		int Length { get; set;}

		/// <summary>
		/// Gets/Sets masked data byte element.
		/// </summary>
		byte this[int index] {get; set;}

		/// <summary>
		/// Writes data to a stream.
		/// </summary>
		/// <param name="stream">Stream to be written to.</param>
		/// <param name="inputBlockSize">Block size of the cipher transform.</param>
		void WriteTo(Stream stream, int inputBlockSize);

		/// <summary>
		/// Gets some bytes for encryption processing.
		/// </summary>
		/// <param name="count">Number of bytes.</param>
		/// <returns>Some bytes.</returns>
		byte[] GetEmptyBytes(int count);
	}

	/// <summary>
	/// Provides an abstraction for encrypted data factory.
	/// </summary>
	public abstract class JalleniaMaskedDataFactory
	{
		private static JalleniaMaskedDataFactory instance;

		/// <summary>
		/// Abstract method for an encrypted data object creation.
		/// </summary>
		/// <param name="length">Length of data to be secured.</param>
		/// <returns>Masked data object.</returns>
		public abstract IJalleniaMaskedData GetJalleniaMaskedData(int length);


		/// <summary>
		/// A <see cref="JalleniaMaskedDataFactory"/> instance.
		/// </summary>
		public static JalleniaMaskedDataFactory Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Registers a factory instance.
		/// </summary>
		/// <param name="instance">Instance to be registered.</param>
		protected static void RegisterInstance(JalleniaMaskedDataFactory instance)
		{
			JalleniaMaskedDataFactory.instance = instance;
		}
	}
}
