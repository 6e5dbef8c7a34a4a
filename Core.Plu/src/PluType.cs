/*
 * A fixed set of PLU kinds held as shared instances behind a private constructor. Each kind has
 * one object, so reference comparisons, as in PluMask's type checks, behave like value
 * comparisons; ToString returns the enum name.
 */
using Core.Resources;

namespace Core.Plu
{
    public class PluType
    {
        public static readonly PluType WeightPluType = new PluType(PluTypeEnum.Weight);
        public static readonly PluType ValuePluType = new PluType(PluTypeEnum.Value);
        public static readonly PluType NormalPluType = new PluType(PluTypeEnum.Normal);
		public static readonly PluType GeneratedPluType = new PluType(PluTypeEnum.Generated);
		public static readonly PluType Gs1PluType = new PluType(PluTypeEnum.Gs1);
		public static readonly PluType UnknownPluType = new PluType(PluTypeEnum.Unknown);

        private readonly PluTypeEnum code;

        public PluTypeEnum Value 
		{ 
			get 
			{
				return code;
			}
		}

        public override string ToString()
        {
            return code.ToString();
        }

		private PluType(PluTypeEnum type)
		{
			code = type;
		}
    }
}
