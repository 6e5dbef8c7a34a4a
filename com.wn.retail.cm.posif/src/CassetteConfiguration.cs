/*
 * Describes one cassette: its type, the denominations it holds, seven boolean flags and an integer
 * macc, each with a plain getter and setter. put and get stream the fields over an IChannel, and
 * toString and parse write and read a "{...}" text form. All four methods use one field order:
 * type, denominations, removable, optional, external, depositTarget, dispenseSource,
 * collectSource, collectTarget, macc. The stream carries no field labels, so this order is the
 * only contract; adding or reordering a field means changing all four methods together. No value
 * is checked on the way in.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.text;
using java.util;

namespace com.wn.retail.cm.posif
{
	[Implements(new string[]
	{
		"com.wn.retail.cm.posif.ISerialize"
	})]
	public sealed class CassetteConfiguration : java.lang.Object, ISerialize
	{
		// Null after the no-argument constructor; put hands it to putEnum as it is.
		internal CassetteType cassetteType;

		// Stored by reference from the constructor, the setter, get or parse.
		internal Denomination[] denominations;

		internal bool removable;

		internal bool optional;

		internal bool external;

		internal bool depositTarget;

		internal bool dispenseSource;

		internal bool collectSource;

		internal bool collectTarget;

		// Passed through unchanged by every method here; there is no range check.
		internal int macc;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 159, 136
		})]
		public CassetteConfiguration()
		{
		}

		// Parameters come in the same order the fields are streamed and parsed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 119, 137, 103, 103, 103, 103,
			103, 103, 104, 104, 104, 104
		})]
		public CassetteConfiguration(CassetteType cassetteType, Denomination[] denominations, bool removable, bool optional, bool external, bool depositTarget, bool dispenseSource, bool collectSource, bool collectTarget, int macc)
		{
			this.cassetteType = cassetteType;
			this.denominations = denominations;
			this.removable = removable;
			this.optional = optional;
			this.external = external;
			this.depositTarget = depositTarget;
			this.dispenseSource = dispenseSource;
			this.collectSource = collectSource;
			this.collectTarget = collectTarget;
			this.macc = macc;
		}

		// Performs ten writes: one enum, one array, seven booleans and one int. get must read them
		// back in exactly this sequence.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.wn.retail.cm.posif.ChannelException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 179, 108, 108, 108, 108, 108, 108,
			108, 108, 108, 110
		})]
		public void put(IChannel ch)
		{
			ch.putEnum(this.cassetteType);
			ch.putArray(this.denominations);
			ch.putBoolean(this.removable);
			ch.putBoolean(this.optional);
			ch.putBoolean(this.external);
			ch.putBoolean(this.depositTarget);
			ch.putBoolean(this.dispenseSource);
			ch.putBoolean(this.collectSource);
			ch.putBoolean(this.collectTarget);
			ch.putInt(this.macc);
		}

		// Overwrites every field in stream order. If the channel throws midway, fields before the
		// failure hold new values and later ones keep their old values.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.wn.retail.cm.posif.ChannelException"
		})]
		[LineNumberTable(new byte[]
		{
			1, 118, 118, 108, 108, 108, 108, 108,
			108, 108, 108
		})]
		public void get(IChannel ch)
		{
			// The cast relies on getEnum returning a CassetteType constant for the class literal
			// it is given.
			this.cassetteType = (CassetteType)ch.getEnum(ClassLiteral<CassetteType>.Value);
			this.denominations = (Denomination[])ch.getArray(ClassLiteral<Denomination>.Value);
			this.removable = ch.getBoolean();
			this.optional = ch.getBoolean();
			this.external = ch.getBoolean();
			this.depositTarget = ch.getBoolean();
			this.dispenseSource = ch.getBoolean();
			this.collectSource = ch.getBoolean();
			this.collectTarget = ch.getBoolean();
			this.macc = ch.getInt();
		}

		public CassetteType getCassetteType()
		{
			return this.cassetteType;
		}

		public void setCassetteType(CassetteType cassetteType)
		{
			this.cassetteType = cassetteType;
		}

		public Denomination[] getDenominations()
		{
			return this.denominations;
		}

		public void setDenominations(Denomination[] denominations)
		{
			this.denominations = denominations;
		}

		public bool isRemovable()
		{
			return this.removable;
		}

		public void setRemovable(bool removable)
		{
			this.removable = removable;
		}

		public bool isOptional()
		{
			return this.optional;
		}

		public void setOptional(bool optional)
		{
			this.optional = optional;
		}

		public bool isExternal()
		{
			return this.external;
		}

		public void setExternal(bool external)
		{
			this.external = external;
		}

		public bool isDepositTarget()
		{
			return this.depositTarget;
		}

		public void setDepositTarget(bool depositTarget)
		{
			this.depositTarget = depositTarget;
		}

		public bool isDispenseSource()
		{
			return this.dispenseSource;
		}

		public void setDispenseSource(bool dispenseSource)
		{
			this.dispenseSource = dispenseSource;
		}

		public bool isCollectSource()
		{
			return this.collectSource;
		}

		public void setCollectSource(bool collectSource)
		{
			this.collectSource = collectSource;
		}

		public bool isCollectTarget()
		{
			return this.collectTarget;
		}

		public void setCollectTarget(bool collectTarget)
		{
			this.collectTarget = collectTarget;
		}

		public int getMacc()
		{
			return this.macc;
		}

		public void setMacc(int macc)
		{
			this.macc = macc;
		}

        // Joins the ten values with ", " inside braces. For example, a configuration with two
        // denominations, removable true, macc 3 and other flags false prints as "{T, [a, b], true,
        // false, false, false, false, false, false, 3}". StringBuffer prints a null type as
        // "null", and Arrays.toString prints a null array as "null".
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			115, 107, 109, 108, 114, 108, 109, 108,
			109, 108, 109, 108, 109, 108, 109, 108,
			109, 108, 109, 108, 109
		})]
		public override string toString()
		{
			StringBuffer stringBuffer = new StringBuffer("{");
			stringBuffer.append(this.cassetteType);
			stringBuffer.append(", ");
			stringBuffer.append(Arrays.toString((object[])this.denominations));
			stringBuffer.append(", ");
			// Booleans are printed as true or false, the form parse reads back through
			// parseBoolean.
			stringBuffer.append(this.removable);
			stringBuffer.append(", ");
			stringBuffer.append(this.optional);
			stringBuffer.append(", ");
			stringBuffer.append(this.external);
			stringBuffer.append(", ");
			stringBuffer.append(this.depositTarget);
			stringBuffer.append(", ");
			stringBuffer.append(this.dispenseSource);
			stringBuffer.append(", ");
			stringBuffer.append(this.collectSource);
			stringBuffer.append(", ");
			stringBuffer.append(this.collectTarget);
			stringBuffer.append(", ");
			stringBuffer.append(this.macc);
			return stringBuffer.append("}").toString();
		}

        // Reads the toString layout: '{', ten values separated by nine commas, then '}'. Each
        // field is assigned as soon as it is parsed, so a ParseException leaves the object partly
        // updated.
        [MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.text.ParseException"
		})]
		[LineNumberTable(new byte[]
		{
			160, 76, 104, 118, 104, 118, 104, 108,
			104, 108, 104, 108, 104, 108, 104, 108,
			104, 108, 104, 108, 104, 108, 106
		})]
		public void parse(IParser p)
		{
			p.parseChar('{');
			this.cassetteType = (CassetteType)p.parseEnum(ClassLiteral<CassetteType>.Value);
			p.parseChar(',');
			this.denominations = (Denomination[])p.parseArray(ClassLiteral<Denomination>.Value);
			p.parseChar(',');
			this.removable = p.parseBoolean();
			p.parseChar(',');
			this.optional = p.parseBoolean();
			p.parseChar(',');
			this.external = p.parseBoolean();
			p.parseChar(',');
			this.depositTarget = p.parseBoolean();
			p.parseChar(',');
			this.dispenseSource = p.parseBoolean();
			p.parseChar(',');
			this.collectSource = p.parseBoolean();
			p.parseChar(',');
			this.collectTarget = p.parseBoolean();
			p.parseChar(',');
			// macc is the last value, so the closing brace must follow it directly.
			this.macc = p.parseInt();
			p.parseChar('}');
		}
	}
}
