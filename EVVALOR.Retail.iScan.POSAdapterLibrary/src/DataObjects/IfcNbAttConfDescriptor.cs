/*
 * Describes a configuration entry tied to a group id. It holds an expiry setting given as a
 * string, a flag for blocking on expiry, a statistics reference, and two IfcMessage objects for a
 * message and a label. Like the other data objects, it writes its fields to a stream, reads them
 * back in the same order and produces a copy through Clone.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
public class IfcNbAttConfDescriptor : IfcAbstractObject {

    /// <summary>
    /// These are candidate values for ExpiresWhen. That property is a plain string and is never
    /// checked against them, so any string, including null, can be stored and sent.
    /// </summary>
    public const string EXPIRES_AT_PAYMENT = "atPayment";
    public const string EXPIRES_AT_TRANSACTION_END = "atTransactionEnd";
    public const string EXPIRES_NEVER = "never";

    private string groupId;
    private string expiresWhen;
    /// <summary>
    /// Stored and written as a single bool, next to ExpiresWhen in the stream.
    /// </summary>
    private bool blockOnExpiry;
    private string statisticsRef;
    private IfcMessage message;
    private IfcMessage label;

    public IfcNbAttConfDescriptor() {
    }

    public string GroupId {
        get { return groupId; }
        set { groupId = value; }
    }

    public string ExpiresWhen {
        get { return expiresWhen; }
        set { expiresWhen = value; }
    }

    public bool BlockOnExpiry {
        get { return blockOnExpiry; }
        set { blockOnExpiry = value; }
    }

    public string StatisticsRef {
        get { return statisticsRef; }
        set { statisticsRef = value; }
    }

    public IfcMessage Message {
        get { return message; }
        set { message = value; }
    }

    public IfcMessage Label {
        get { return label; }
        set { label = value; }
    }

    /// <summary>
    /// Field order on the stream is base, GroupId, ExpiresWhen, BlockOnExpiry, StatisticsRef,
    /// Message, Label. InitPropertiesFrom depends on this exact order, so the two methods must
    /// change together.
    /// </summary>
    protected override void AppendPropertiesTo(DataOutput output) {
        base.AppendPropertiesTo(output);
        AppendStringTo(GroupId, output);
        AppendStringTo(ExpiresWhen, output);
        AppendBoolTo(BlockOnExpiry, output);
        AppendStringTo(StatisticsRef, output);
        AppendIfcObjectTo(Message, output);
        AppendIfcObjectTo(Label, output);
   }

    /// <summary>
    /// Reads the six fields in the order AppendPropertiesTo wrote them. A nested object that is not
    /// an IfcMessage makes the cast on Message or Label throw.
    /// </summary>
    protected override void InitPropertiesFrom(DataInput input) {
        base.InitPropertiesFrom(input);
        GroupId = ReadStringFrom(input);
        ExpiresWhen = ReadStringFrom(input);
        BlockOnExpiry = ReadBoolFrom(input);
        StatisticsRef = ReadStringFrom(input);
        Message = (IfcMessage)ReadIfcObjectFrom(input);
        Label = (IfcMessage)ReadIfcObjectFrom(input);
    }

    /// <summary>
    /// The three strings and the bool are assigned as they are. Both IfcMessage fields pass through
    /// CloneIfcObject and are cast back.
    /// </summary>
    public override IfcObject Clone() {
        IfcNbAttConfDescriptor clone = new IfcNbAttConfDescriptor();
        clone.GroupId = GroupId;
        clone.ExpiresWhen = ExpiresWhen;
        clone.BlockOnExpiry = BlockOnExpiry;
        clone.StatisticsRef = StatisticsRef;
        clone.Message = (IfcMessage)CloneIfcObject(Message);
        clone.Label = (IfcMessage)CloneIfcObject(Label);
        return clone;
    }
}

}
