/*
 * Pairs a target name, such as full or db, with the pattern a PLU is converted to.
 */
namespace Core.Plu
{
	public class PluExtentionMask
	{
		private string name;
		private string value;
		
		public PluExtentionMask(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public string Value
		{
			get
			{
				return value;
			}
		}
	}
}
