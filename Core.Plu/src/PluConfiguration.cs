/*
 * Holds the priority-sorted mask list and the optional default weight mask.
 */
using System.Collections;

namespace Core.Plu
{
    public class PluConfiguration
    {
        private ArrayList masks;
        private PluMask defaultWeightMask;

        internal PluConfiguration(ArrayList masks, PluMask defaultWeightMask)
        {
            this.defaultWeightMask = defaultWeightMask;
            this.masks = masks;
        }

        /// <summary>
        /// With this empty form, FindMaskForPlu always returns null and DefaultWeightMask is null.
        /// </summary>
        internal PluConfiguration()
        {
            masks = new ArrayList();
        }

        /// <summary>
        /// The first match in list order wins, which after the reader's sort is the lowest priority
        /// number; returns null when nothing matches.
        /// </summary>
        public PluMask FindMaskForPlu(string plu)
        {
            PluMask retVal = null;

            foreach (PluMask mask in masks)
            {
                if (mask.IsMatchWithPlu(plu))
                {
                    retVal = mask;
                    break;
                }
            }

            return retVal;
        }

        internal PluMask DefaultWeightMask
        {
            get
            {
                return defaultWeightMask;
            }
        }
    }
}
