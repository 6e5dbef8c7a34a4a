using System;

using j = IKVM.Attributes.ThrowsAttribute;
using s = IKVM.Attributes.SignatureAttribute;

namespace com.wn.retail.cm.posif
{
    public interface IParser
    {
        [j(new string[] { "java.text.ParseException" })]
        void parseChar(System.Char ch);

        [j(new string[] { "java.text.ParseException" })]
        [s("(Ljava/lang/Class<+Lcom/wn/retail/cm/posif/ISerialize;>;)[Lcom/wn/retail/cm/posif/ISerialize;")]
        object parseArray(java.lang.Class c);

        [j(new string[] { "java.text.ParseException" })]
        [s("<T:Ljava/lang/Enum<TT;>;>(Ljava/lang/Class<TT;>;)TT;")]
        java.lang.Enum parseEnum(java.lang.Class c);

        [j(new string[] { "java.text.ParseException" })]
        System.Boolean parseBoolean();

        [j(new string[] { "java.text.ParseException" })]
        System.Int32 parseInt();

        [j(new string[] { "java.text.ParseException" })]
        [s("(Ljava/lang/Class<+Lcom/wn/retail/cm/posif/ISerialize;>;)Lcom/wn/retail/cm/posif/ISerialize;")]
        object parseObject(java.lang.Class c);

        [j(new string[] { "java.text.ParseException" })]
        System.String parseString();

        [j(new string[] { "java.text.ParseException" })]
        System.Int64 parseLong();

        [j(new string[] { "java.text.ParseException" })]
        System.Boolean[] parseBooleanArray();

        [j(new string[] { "java.text.ParseException" })]
        System.Int16 parseShort();

        [j(new string[] { "java.text.ParseException" })]
        java.util.Date parseDate();

        [j(new string[] { "java.text.ParseException" })]
        [s("<T:Ljava/lang/Enum<TT;>;>(Ljava/lang/Class<TT;>;)Ljava/util/EnumSet<TT;>;")]
        java.util.EnumSet parseEnumSet(java.lang.Class c);

        [j(new string[] { "java.text.ParseException" })]
        System.String parseName();

        [j(new string[] { "java.text.ParseException" })]
        void parseWhitespace();

        [j(new string[] { "java.text.ParseException" })]
        void parseEof();
    }
}
