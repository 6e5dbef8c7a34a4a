/*
 * Defines the data objects of a point-of-sale interface. SystemConfigurationData pairs a
 * SystemInfo with a SystemConfiguration. SystemInfo holds a client status, a journal key and a
 * device array. Thresholds holds three integer limits. ThresholdStatus and TrafficLight are fixed
 * sets of enum constants. Each ISerialize type writes its fields to an IChannel in put and reads
 * them back in get in the same order. toString prints the fields in braces with commas, and parse
 * reads that brace-and-comma layout through an IParser in the same field order, so the four
 * methods must stay in step.
 */
namespace com.wn.retail.cm.posif {
    /// <summary>
    /// Carries one SystemInfo and one SystemConfiguration as a single serializable unit, delegating
    /// the encoding of both parts to their own serialization through the channel or parser.
    /// </summary>
    [IKVM.Attributes.ImplementsAttribute(new string[] {
        "com.wn.retail.cm.posif.ISerialize"})]
    public sealed class SystemConfigurationData : java.lang.Object, ISerialize {
        // Written first by put and read first by get, so its position in the stream is fixed ahead
        // of data.
        internal SystemInfo systemInfo;
        // Written second by put and read second by get; changing this order on one side only would
        // make get read the wrong type.
        internal SystemConfiguration data;
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 151, 136})]
        public SystemConfigurationData() {
        }
        
        // Stores both references as given, without copying or null checks; either may be null
        // until set.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 155, 136, 103, 103})]
        public SystemConfigurationData(SystemInfo systemInfo, SystemConfiguration data) {
            this.systemInfo = systemInfo;
            this.data = data;
        }
        
        // Writes systemInfo, then data, as whole objects; the reading side must ask for them in
        // this exact order.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.wn.retail.cm.posif.ChannelException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 163, 108, 110})]
        public void put(IChannel ch) {
            ch.putObject(systemInfo);
            ch.putObject(data);
        }
        
        // Reads the two objects back in the order put wrote them. Each result is cast to the
        // requested class, so the channel must return that type or null.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.wn.retail.cm.posif.ChannelException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 169, 118, 118})]
        public void get(IChannel ch) {
            systemInfo = (SystemInfo) ch.getObject(ikvm.@internal.ClassLiteral<SystemInfo>.Value);
            data = (SystemConfiguration) ch.getObject(ikvm.@internal.ClassLiteral<SystemConfiguration>.Value);
        }
        
        // Returns the stored reference itself, so changes made through it affect this object.
        public SystemInfo getSystemInfo() {
            return systemInfo;
        }
        
        public void setSystemInfo(SystemInfo systemInfo) {
            this.systemInfo = systemInfo;
        }
        
        public SystemConfiguration getData() {
            return data;
        }
        
        public void setData(SystemConfiguration data) {
            this.data = data;
        }
        
        // Builds "{" + systemInfo + ", " + data + "}". Appending an object uses its own toString,
        // and a null field prints as "null", so the result nests the inner objects' braces, e.g.
        // "{{...}, {...}}".
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {3, 107, 109, 108, 109})]
        public override string toString() {
            java.lang.StringBuffer b = new java.lang.StringBuffer("{");
            b.append((object) systemInfo);
            b.append(", ");
            b.append((object) data);
            return b.append("}").toString();
        }
        
        // Reads the layout toString writes: an opening brace, the SystemInfo, a comma, the
        // SystemConfiguration and a closing brace. Each parseChar expects its delimiter at the
        // current position and is declared to throw ParseException. The fields are assigned as
        // parsing proceeds, so a failure after the first object leaves systemInfo replaced and
        // data unchanged.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.text.ParseException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {12, 104, 118, 104, 118, 106})]
        public void parse(IParser p) {
            p.parseChar('{');
            systemInfo = (SystemInfo) p.parseObject(ikvm.@internal.ClassLiteral<SystemInfo>.Value);
            p.parseChar(',');
            data = (SystemConfiguration) p.parseObject(ikvm.@internal.ClassLiteral<SystemConfiguration>.Value);
            p.parseChar('}');
        }
    }
}

namespace com.wn.retail.cm.posif {
    /// <summary>
    /// Holds a client's status, the key of its last journal entry and the information on its
    /// devices, and serializes them in that order.
    /// </summary>
    [IKVM.Attributes.ImplementsAttribute(new string[] {
        "com.wn.retail.cm.posif.ISerialize"})]
    public sealed class SystemInfo : java.lang.Object, ISerialize {
        // Sent as an enum value by put and read back with getEnum, not as a general object.
        internal ClientStatus clientStatus;
        // Sent as a plain long, so it cannot be null and defaults to 0 when the empty constructor
        // is used.
        internal long lastJournalKey;
        // The array is kept by reference. put sends it as an array, and get replaces it with a new
        // array from the channel.
        internal DeviceInfo[] deviceInfo;
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 152, 136})]
        public SystemInfo() {
        }
        
        // Stores all three values as given; the device array is not copied, so later changes to
        // the caller's array show here.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 156, 136, 103, 103, 103})]
        public SystemInfo(ClientStatus clientStatus, long lastJournalKey, DeviceInfo[] deviceInfo) {
            this.clientStatus = clientStatus;
            this.lastJournalKey = lastJournalKey;
            this.deviceInfo = deviceInfo;
        }
        
        // Writes the status, the long key and the device array in this order; get and parse depend
        // on the same order.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.wn.retail.cm.posif.ChannelException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 165, 108, 108, 110})]
        public void put(IChannel ch) {
            ch.putEnum(clientStatus);
            ch.putLong(lastJournalKey);
            ch.putArray(deviceInfo);
        }
        
        // Mirrors put: enum, then long, then array. The array comes back from getArray typed by
        // its element class and is cast to DeviceInfo[].
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.wn.retail.cm.posif.ChannelException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 172, 118, 108, 118})]
        public void get(IChannel ch) {
            clientStatus = (ClientStatus) ch.getEnum(ikvm.@internal.ClassLiteral<ClientStatus>.Value);
            lastJournalKey = ch.getLong();
            deviceInfo = (DeviceInfo[]) ch.getArray(ikvm.@internal.ClassLiteral<DeviceInfo>.Value);
        }
        
        public ClientStatus getClientStatus() {
            return clientStatus;
        }
        
        public void setClientStatus(ClientStatus clientStatus) {
            this.clientStatus = clientStatus;
        }
        
        public long getLastJournalKey() {
            return lastJournalKey;
        }
        
        public void setLastJournalKey(long lastJournalKey) {
            this.lastJournalKey = lastJournalKey;
        }
        
        // Returns the internal array, not a copy, so callers can change this object's devices
        // through it.
        public DeviceInfo[] getDeviceInfo() {
            return deviceInfo;
        }
        
        public void setDeviceInfo(DeviceInfo[] deviceInfo) {
            this.deviceInfo = deviceInfo;
        }
        
        // For example, a status whose toString is "S", key 42 and an empty device array give "{S,
        // 42, []}".
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {17, 107, 109, 108, 109, 108, 114})]
        public override string toString() {
            java.lang.StringBuffer b = new java.lang.StringBuffer("{");
            b.append((object) clientStatus);
            b.append(", ");
            // Appends the key in decimal, so -1 prints as "-1".
            b.append(lastJournalKey);
            b.append(", ");
            // Arrays.toString prints the elements in square brackets separated by ", " and prints
            // "null" for a null array, so the array keeps its own brackets inside the outer
            // braces.
            b.append(java.util.Arrays.toString((object[]) deviceInfo));
            return b.append("}").toString();
        }
        
        // Reads the three fields in toString's order, with a comma between each, and the whole
        // group in braces. Fields are set one by one, so a ParseException partway through leaves
        // the earlier fields already replaced.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.text.ParseException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {28, 104, 118, 104, 108, 104, 118, 106})]
        public void parse(IParser p) {
            p.parseChar('{');
            clientStatus = (ClientStatus) p.parseEnum(ikvm.@internal.ClassLiteral<ClientStatus>.Value);
            p.parseChar(',');
            lastJournalKey = p.parseLong();
            p.parseChar(',');
            // The element class tells the parser which type to build for each entry; the result is
            // cast to DeviceInfo[].
            deviceInfo = (DeviceInfo[]) p.parseArray(ikvm.@internal.ClassLiteral<DeviceInfo>.Value);
            p.parseChar('}');
        }
    }
}

namespace com.wn.retail.cm.posif {
    /// <summary>
    /// An enum of six threshold levels. Their ordinals run from 0 for EMPTY to 5 for MACC, in the
    /// order the static constructor creates them.
    /// </summary>
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/ThresholdStatus;>;")]
    [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Super | IKVM.Attributes.Modifiers.Enum)]
    public sealed class ThresholdStatus : java.lang.Enum {
        /// <summary>
        /// Set once by the static constructor and shared by every user; the EMPTY property returns
        /// this instance.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static ThresholdStatus emptyValue;
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static ThresholdStatus lowValue;
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static ThresholdStatus normalValue;
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static ThresholdStatus highValue;
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static ThresholdStatus fullValue;
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static ThresholdStatus maccValue;
        /// <summary>
        /// Holds every constant in ordinal order. values hands out copies of this array, so the
        /// array itself is never exposed.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
        private static ThresholdStatus[] allValues;
        
        /// <summary>
        /// Has an empty body. Calling any static member runs the static constructor first, so this
        /// call only makes sure all constants exist.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName()]
        public static void triggerStaticInit() {
        }
        
        /// <summary>
        /// Private, so the constants made in the static constructor are the only instances; the
        /// name and ordinal go to java.lang.Enum.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(4)]
        private ThresholdStatus(string name, int ordinal) : 
                base(name, ordinal) {
            System.GC.KeepAlive(this);
        }
        
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 148, 112, 112, 112, 112, 112, 240, 57})]
        static ThresholdStatus() {
            // Each ordinal must equal its position in allValues and the matching member of __Enum.
            // Reordering these lines changes ordinals, and so changes the results of compareTo and
            // ordinal for every user.
            emptyValue = new ThresholdStatus("EMPTY", 0);
            lowValue = new ThresholdStatus("LOW", 1);
            normalValue = new ThresholdStatus("NORMAL", 2);
            highValue = new ThresholdStatus("HIGH", 3);
            fullValue = new ThresholdStatus("FULL", 4);
            maccValue = new ThresholdStatus("MACC", 5);
            allValues = new ThresholdStatus[] {emptyValue, lowValue, normalValue, highValue, fullValue, maccValue};
        }
        
        /// <summary>
        /// Returns a new array on each call, so a caller that changes the result does not affect
        /// allValues or later calls.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(1)]
        public static ThresholdStatus[] values() {
            int count = allValues.Length;
            ThresholdStatus[] copy = new ThresholdStatus[count];
            // Copies all count elements starting at index 0 of both arrays, which gives a full
            // copy in ordinal order.
            IKVM.Runtime.ByteCodeHelper.arraycopy_fast(allValues, 0, copy, 0, count);
            return copy;
        }
        
        /// <summary>
        /// Looks up a constant by its exact name through java.lang.Enum.valueOf. "HIGH" returns
        /// HIGH, while an unknown name such as "high" throws IllegalArgumentException instead of
        /// returning null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(1)]
        public static ThresholdStatus valueOf(string str) {
            return (ThresholdStatus) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ThresholdStatus>.Value, str);
        }
        
        /// <summary>
        /// Returns the single shared EMPTY instance; the other properties below each return their
        /// own constant in the same way.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static ThresholdStatus EMPTY {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return emptyValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static ThresholdStatus LOW {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return lowValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static ThresholdStatus NORMAL {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return normalValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static ThresholdStatus HIGH {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return highValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static ThresholdStatus FULL {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return fullValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static ThresholdStatus MACC {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return maccValue;
            }
        }
        
        /// <summary>
        /// Gives integer values equal to the ordinals, e.g. FULL is 4 here and FULL has ordinal 4
        /// above. The two lists must be kept in step.
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum : int {
            EMPTY = 0,
            LOW = 1,
            NORMAL = 2,
            HIGH = 3,
            FULL = 4,
            MACC = 5,
        }
    }
}

namespace com.wn.retail.cm.posif {
    /// <summary>
    /// Holds three integer limits and serializes them in the order low, high, full.
    /// </summary>
    [IKVM.Attributes.ImplementsAttribute(new string[] {
        "com.wn.retail.cm.posif.ISerialize"})]
    public sealed class Thresholds : java.lang.Object, ISerialize {
        // The first integer on the channel and in the text form; no check ties it to high or full.
        internal int low;
        internal int high;
        internal int full;
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 152, 136})]
        public Thresholds() {
        }
        
        // Takes the values as given, with no range or order check, so low need not be below high
        // or full.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 156, 136, 103, 103, 103})]
        public Thresholds(int low, int high, int full) {
            this.low = low;
            this.high = high;
            this.full = full;
        }
        
        // Writes three ints: low, high, full. get reads them in the same order, so swapping any
        // two lines on one side would mix up the limits.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.wn.retail.cm.posif.ChannelException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 165, 108, 108, 110})]
        public void put(IChannel ch) {
            ch.putInt(low);
            ch.putInt(high);
            ch.putInt(full);
        }
        
        // Reads the ints back in put's order and overwrites all three fields.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.wn.retail.cm.posif.ChannelException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 172, 108, 108, 108})]
        public void get(IChannel ch) {
            low = ch.getInt();
            high = ch.getInt();
            full = ch.getInt();
        }
        
        public int getLow() {
            return low;
        }
        
        public void setLow(int low) {
            this.low = low;
        }
        
        public int getHigh() {
            return high;
        }
        
        public void setHigh(int high) {
            this.high = high;
        }
        
        public int getFull() {
            return full;
        }
        
        public void setFull(int full) {
            this.full = full;
        }
        
        // For example, Thresholds(10, 50, 90) prints as "{10, 50, 90}".
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {17, 107, 109, 108, 109, 108, 109})]
        public override string toString() {
            java.lang.StringBuffer b = new java.lang.StringBuffer("{");
            b.append(low);
            b.append(", ");
            b.append(high);
            b.append(", ");
            b.append(full);
            return b.append("}").toString();
        }
        
        // Expects an opening brace, three integers separated by commas, and a closing brace, in
        // toString's order. A missing delimiter or a bad number ends parsing with ParseException
        // after the earlier fields have been set.
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.text.ParseException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {28, 104, 108, 104, 108, 104, 108, 106})]
        public void parse(IParser p) {
            p.parseChar('{');
            low = p.parseInt();
            p.parseChar(',');
            high = p.parseInt();
            p.parseChar(',');
            full = p.parseInt();
            p.parseChar('}');
        }
    }
}

namespace com.wn.retail.cm.posif {
    /// <summary>
    /// An enum of three signal states with ordinals GREEN 0, YELLOW 1 and RED 2, in the order the
    /// static constructor creates them.
    /// </summary>
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/TrafficLight;>;")]
    [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Super | IKVM.Attributes.Modifiers.Enum)]
    public sealed class TrafficLight : java.lang.Enum {
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static TrafficLight greenValue;
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static TrafficLight yellowValue;
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        internal static TrafficLight redValue;
        /// <summary>
        /// Lists the constants in ordinal order so that values can return a copy without exposing
        /// the shared array.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
        private static TrafficLight[] allValues;
        
        /// <summary>
        /// Has an empty body; a call to it runs the static constructor, which creates the three
        /// constants.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName()]
        public static void triggerStaticInit() {
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(4)]
        private TrafficLight(string name, int ordinal) : 
                base(name, ordinal) {
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Creates each constant once. The ordinal passed in must match its position in allValues
        /// and in __Enum.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 148, 112, 112, 240, 60})]
        static TrafficLight() {
            greenValue = new TrafficLight("GREEN", 0);
            yellowValue = new TrafficLight("YELLOW", 1);
            redValue = new TrafficLight("RED", 2);
            allValues = new TrafficLight[] {greenValue, yellowValue, redValue};
        }
        
        /// <summary>
        /// Builds a new three-element array on each call, so callers cannot change the shared list.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(1)]
        public static TrafficLight[] values() {
            int count = allValues.Length;
            TrafficLight[] copy = new TrafficLight[count];
            IKVM.Runtime.ByteCodeHelper.arraycopy_fast(allValues, 0, copy, 0, count);
            return copy;
        }
        
        /// <summary>
        /// Finds a constant by its exact upper-case name; any other string, such as "Green", throws
        /// IllegalArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(1)]
        public static TrafficLight valueOf(string str) {
            return (TrafficLight) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<TrafficLight>.Value, str);
        }
        
        /// <summary>
        /// Returns the shared GREEN instance. YELLOW and RED below work the same way, so identity
        /// comparison between constants is reliable.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static TrafficLight GREEN {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return greenValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static TrafficLight YELLOW {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return yellowValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        public static TrafficLight RED {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return redValue;
            }
        }
        
        /// <summary>
        /// Gives GREEN, YELLOW and RED the integer values 0, 1 and 2, matching their ordinals;
        /// adding a constant means adding it in both places at the same position.
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum : int {
            GREEN = 0,
            YELLOW = 1,
            RED = 2,
        }
    }
}
