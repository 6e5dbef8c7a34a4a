/*
 * Declares a reader that pulls typed values from character input one call at a time. It reads
 * primitives, strings, names, dates, enums, enum sets and boolean arrays, plus ISerialize objects
 * or arrays of them. It also consumes single characters, whitespace and end of input. Each method
 * may throw java.text.ParseException.
 */
using System;

using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
    public interface IParser
    {
        [Throws(new string[] { "java.text.ParseException" })]
        void parseChar(System.Char ch);

        /// <summary>
        /// Returns object in .NET although the Signature string says an array of the given
        /// ISerialize subclass, so callers must cast the result. c must be a java.lang.Class of an
        /// ISerialize type.
        /// </summary>
        [Throws(new string[] { "java.text.ParseException" })]
        [Signature("(Ljava/lang/Class<+Lcom/wn/retail/cm/posif/ISerialize;>;)[Lcom/wn/retail/cm/posif/ISerialize;")]
        object parseArray(java.lang.Class c);

        /// <summary>
        /// The generic T of the Signature is erased to java.lang.Enum here, so the result needs a
        /// cast to the enum class passed in c.
        /// </summary>
        [Throws(new string[] { "java.text.ParseException" })]
        [Signature("<T:Ljava/lang/Enum<TT;>;>(Ljava/lang/Class<TT;>;)TT;")]
        java.lang.Enum parseEnum(java.lang.Class c);

        [Throws(new string[] { "java.text.ParseException" })]
        System.Boolean parseBoolean();

        [Throws(new string[] { "java.text.ParseException" })]
        System.Int32 parseInt();

        /// <summary>
        /// Like parseArray, the object result is an instance of the ISerialize class c per the
        /// Signature and needs a cast.
        /// </summary>
        [Throws(new string[] { "java.text.ParseException" })]
        [Signature("(Ljava/lang/Class<+Lcom/wn/retail/cm/posif/ISerialize;>;)Lcom/wn/retail/cm/posif/ISerialize;")]
        object parseObject(java.lang.Class c);

        [Throws(new string[] { "java.text.ParseException" })]
        System.String parseString();

        [Throws(new string[] { "java.text.ParseException" })]
        System.Int64 parseLong();

        [Throws(new string[] { "java.text.ParseException" })]
        System.Boolean[] parseBooleanArray();

        [Throws(new string[] { "java.text.ParseException" })]
        System.Int16 parseShort();

        [Throws(new string[] { "java.text.ParseException" })]
        java.util.Date parseDate();

        /// <summary>
        /// The element type T is erased, leaving a raw EnumSet whose elements are of the enum class
        /// c.
        /// </summary>
        [Throws(new string[] { "java.text.ParseException" })]
        [Signature("<T:Ljava/lang/Enum<TT;>;>(Ljava/lang/Class<TT;>;)Ljava/util/EnumSet<TT;>;")]
        java.util.EnumSet parseEnumSet(java.lang.Class c);

        [Throws(new string[] { "java.text.ParseException" })]
        System.String parseName();

        [Throws(new string[] { "java.text.ParseException" })]
        void parseWhitespace();

        [Throws(new string[] { "java.text.ParseException" })]
        void parseEof();
    }
}
