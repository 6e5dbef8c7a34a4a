/*
 * Reads an enum from its name or from its number: a cash register posting JSON may send either
 * (RestSharp and Newtonsoft write enums as numbers), and Nancy's binding reaches a nullable enum only
 * through this converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace SelfCheckout.CashRegister.Entities
{
    public class NameOrNumberEnumConverter : EnumConverter
    {
        public NameOrNumberEnumConverter(Type type) : base(type)
        {
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType.IsPrimitive || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            value is string ? base.ConvertFrom(context, culture, value) : Enum.ToObject(EnumType, value);
    }
}
