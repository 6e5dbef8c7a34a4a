/*
 * A named option of a PLU mask: either a bare flag or a name carrying a string value.
 */
using Core.Resources;
using System;

namespace Core.Plu
{
    public class PluFeature
    {
        private string name;
        private string value;

        public PluFeature(string name)
        {
            this.name = name;
        }

        public PluFeature(string name, string value)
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

        public bool HasValue
        {
            get
            {
                return value != null;
            }
        }

        public string Value
        {
            get
            {
                // A flag-style feature has no value, so reading Value throws
                // InvalidOperationException; check HasValue first.
                if( value == null )
                {
                    throw new InvalidOperationException(EnglishResources.GetString("Core.Plu.PluFeatureNotSet", new object[0]));
                }
                else
                {
                    return value;
                }
            }
        }
    }
}
