/*
 * Declares protobuf-net contracts for mail-related messages. MailSummary holds sender details, a
 * type, timestamps and flags, and MailContent holds text, a link and an attachment list.
 * I18nContent holds a lookup key plus ReplacePair key/value substitutions. Three report bodies
 * pair player info with map coordinates, units or resource amounts. Each property wraps one
 * private field and is read and written by its ProtoMember tag, so tag numbers, not member order,
 * define the wire format. Required members are always written; optional ones with a DefaultValue
 * are dropped when they equal it. Members typed RpPlayerInfo, MarchTeam, RpUnitList or
 * TextWithTrans are carried as nested values, and each class implements IExtensible to keep
 * undeclared fields across a read and rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using proto_structs;

namespace proto_structs
{
    /// <summary>
    /// Tags run 1, 2, then 4 to 19, so the number 3 is not used by this class. Tags 1 to 15 are
    /// required and 16 to 19 optional.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MailSummary")]
    public class MailSummary : IExtensible
    {
        public MailSummary() : base()
        {

        }
        private string _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _recipientId;
        /// <summary>
        /// Like the other identity strings here, recipientId has no initializer and stays null
        /// until set or read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"recipientId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string recipientId
        {
            get { return _recipientId; }
            set { _recipientId = value; }
        }

        /// <summary>
        /// Tag numbers identify fields on the wire, so an added member needs a number not already
        /// in use here. Existing numbers must stay as they are for earlier data to read correctly.
        /// </summary>
        private string _senderId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"senderId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string senderId
        {
            get { return _senderId; }
            set { _senderId = value; }
        }

        private string _senderIcon;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"senderIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string senderIcon
        {
            get { return _senderIcon; }
            set { _senderIcon = value; }
        }

        private string _senderName;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"senderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string senderName
        {
            get { return _senderName; }
            set { _senderName = value; }
        }

        /// <summary>
        /// The enum is written as a varint of its numeric value, and since the member is required,
        /// whatever value it holds is written, including the enum's default.
        /// </summary>
        private MailType _mailType;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"mailType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MailType mailType
        {
            get { return _mailType; }
            set { _mailType = value; }
        }

        /// <summary>
        /// subject and summary are required plain strings, separate from the optional
        /// SubjectI18nContent and subjectTrans members at tags 16 and 18.
        /// </summary>
        private string _subject;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"subject", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        private string _summary;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"summary", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string summary
        {
            get { return _summary; }
            set { _summary = value; }
        }

        /// <summary>
        /// createdAt and readAt are required ulong varints, so a readAt of 0 is still written and
        /// read back as 0 rather than being left out.
        /// </summary>
        private ulong _createdAt = default(ulong);
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"createdAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong createdAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }

        private ulong _readAt = default(ulong);
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"readAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong readAt
        {
            get { return _readAt; }
            set { _readAt = value; }
        }

        /// <summary>
        /// Required bools are written as the varint 0 or 1 even when false, so all three flags
        /// appear in the output.
        /// </summary>
        private bool _markAsFavor = default(bool);
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"markAsFavor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool markAsFavor
        {
            get { return _markAsFavor; }
            set { _markAsFavor = value; }
        }

        private bool _hasAttachment = default(bool);
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"hasAttachment", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool hasAttachment
        {
            get { return _hasAttachment; }
            set { _hasAttachment = value; }
        }

        private bool _attachmentClaimed = default(bool);
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"attachmentClaimed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool attachmentClaimed
        {
            get { return _attachmentClaimed; }
            set { _attachmentClaimed = value; }
        }

        /// <summary>
        /// Starts null on a new MailSummary; a reader sets senderInfo only when tag 15 is present
        /// in the data.
        /// </summary>
        private RpPlayerInfo _senderInfo = null;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"senderInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RpPlayerInfo senderInfo
        {
            get { return _senderInfo; }
            set { _senderInfo = value; }
        }

        /// <summary>
        /// Optional with a null default: a null value is left out on write, and an absent tag 16
        /// leaves the property null on read.
        /// </summary>
        private I18nContent _SubjectI18nContent = null;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"SubjectI18nContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public I18nContent SubjectI18nContent
        {
            get { return _SubjectI18nContent; }
            set { _SubjectI18nContent = value; }
        }

        /// <summary>
        /// A version of 0 matches the default and is not written, so on read 0 and an absent field
        /// look the same.
        /// </summary>
        private uint _version = default(uint);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Follows the same null-default rule as tag 16, so it is set only when a value is present.
        /// </summary>
        private TextWithTrans _subjectTrans = null;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"subjectTrans", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TextWithTrans subjectTrans
        {
            get { return _subjectTrans; }
            set { _subjectTrans = value; }
        }

        /// <summary>
        /// Initializer and DefaultValue both use the empty string, so an empty reportContentId is
        /// omitted on write and still reads back as "" rather than null.
        /// </summary>
        private string _reportContentId = string.Empty;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"reportContentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string reportContentId
        {
            get { return _reportContentId; }
            set { _reportContentId = value; }
        }
        /// <summary>
        /// Collects fields with tags this class does not declare. It is created lazily through
        /// Extensible.GetExtensionObject, so such a field is kept when the object is written again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A lookup key plus a list of ReplacePair entries. MailSummary and MailContent each hold one
    /// of these as an optional member.
    /// </summary>
    [Serializable, ProtoContract(Name=@"I18nContent")]
    public class I18nContent : IExtensible
    {
        public I18nContent() : base()
        {

        }
        private string _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// A get-only list filled by protobuf-net through the getter, one ReplacePair per tag-2
        /// entry in wire order. An empty list produces no output and reads back empty, never null,
        /// because the field is initialized and readonly.
        /// </summary>
        private readonly List<ReplacePair> _replaces = new List<ReplacePair>();
        [global::ProtoBuf.ProtoMember(2, Name = @"replaces", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ReplacePair> replaces
        {
            get { return _replaces; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A single key and value, both required strings with no initializer, so each is null until set
    /// or read.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ReplacePair")]
    public class ReplacePair : IExtensible
    {
        public ReplacePair() : base()
        {

        }
        private string _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        private string _value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags 1 to 3 are required strings and tag 4 is a repeated list. Tags 5 and 6 are optional
    /// nested values that stay null when absent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MailContent")]
    public class MailContent : IExtensible
    {
        public MailContent() : base()
        {

        }
        private string _text;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// linkText and linkUrl are required like text, so each is written whenever it holds a
        /// value, even an empty one.
        /// </summary>
        private string _linkText;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"linkText", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string linkText
        {
            get { return _linkText; }
            set { _linkText = value; }
        }

        private string _linkUrl;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"linkUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string linkUrl
        {
            get { return _linkUrl; }
            set { _linkUrl = value; }
        }

        /// <summary>
        /// Entries are appended in wire order through the getter, so deserializing into an instance
        /// that already has attachments adds to them.
        /// </summary>
        private readonly List<MailAttachment> _attachments = new List<MailAttachment>();
        [global::ProtoBuf.ProtoMember(4, Name = @"attachments", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<MailAttachment> attachments
        {
            get { return _attachments; }
        }

        private I18nContent _MailI18nContent = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"MailI18nContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public I18nContent MailI18nContent
        {
            get { return _MailI18nContent; }
            set { _MailI18nContent = value; }
        }

        private TextWithTrans _contTrans = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"contTrans", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TextWithTrans contTrans
        {
            get { return _contTrans; }
            set { _contTrans = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tag 1 holds a MarchTeam, tags 2 and 3 the two player infos, and tags 4 to 7 two coordinate
    /// pairs; all seven are required.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ReinforceReportContent")]
    public class ReinforceReportContent : IExtensible
    {
        public ReinforceReportContent() : base()
        {

        }
        /// <summary>
        /// Required but initialized to null; a reader sets marchTeam only if tag 1 appears in the
        /// data.
        /// </summary>
        private MarchTeam _marchTeam = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"marchTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public MarchTeam marchTeam
        {
            get { return _marchTeam; }
            set { _marchTeam = value; }
        }

        private RpPlayerInfo _fromPlayer = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"fromPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RpPlayerInfo fromPlayer
        {
            get { return _fromPlayer; }
            set { _fromPlayer = value; }
        }

        private RpPlayerInfo _toPlayer = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"toPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RpPlayerInfo toPlayer
        {
            get { return _toPlayer; }
            set { _toPlayer = value; }
        }

        /// <summary>
        /// Coordinates are unsigned varints: a fromX of 1000 is written as the two bytes 0xE8 0x07,
        /// while values under 128 take one byte.
        /// </summary>
        private uint _fromX = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"fromX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fromX
        {
            get { return _fromX; }
            set { _fromX = value; }
        }

        private uint _fromY = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"fromY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fromY
        {
            get { return _fromY; }
            set { _fromY = value; }
        }

        private uint _toX = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"toX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint toX
        {
            get { return _toX; }
            set { _toX = value; }
        }

        private uint _toY = default(uint);
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"toY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint toY
        {
            get { return _toY; }
            set { _toY = value; }
        }
        /// <summary>
        /// Holds fields with undeclared tags so they survive a read and rewrite of this report.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags run 1, 2, then 4 to 8, with 3 unused. fromPlayer is tag 1 here but tag 2 in
    /// ReinforceReportContent and tag 8 in TransportReportContent, so the same member name does not
    /// mean the same tag across these messages.
    /// </summary>
    [Serializable, ProtoContract(Name=@"TransTroopReportContent")]
    public class TransTroopReportContent : IExtensible
    {
        public TransTroopReportContent() : base()
        {

        }
        private RpPlayerInfo _fromPlayer = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"fromPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RpPlayerInfo fromPlayer
        {
            get { return _fromPlayer; }
            set { _fromPlayer = value; }
        }

        /// <summary>
        /// Required, so a false result is still written as the varint 0.
        /// </summary>
        private bool _transSucceed = default(bool);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"transSucceed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool transSucceed
        {
            get { return _transSucceed; }
            set { _transSucceed = value; }
        }

        /// <summary>
        /// Both territory strings are required and have no initializer, so they are null on a new
        /// instance.
        /// </summary>
        private string _territoryType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"territoryType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string territoryType
        {
            get { return _territoryType; }
            set { _territoryType = value; }
        }

        private string _territoryAllianceTag;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"territoryAllianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string territoryAllianceTag
        {
            get { return _territoryAllianceTag; }
            set { _territoryAllianceTag = value; }
        }

        /// <summary>
        /// Only the destination pair appears here, at tags 6 and 7, the same numbers
        /// ReinforceReportContent and TransportReportContent use for toX and toY.
        /// </summary>
        private uint _toX = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"toX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint toX
        {
            get { return _toX; }
            set { _toX = value; }
        }

        private uint _toY = default(uint);
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"toY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint toY
        {
            get { return _toY; }
            set { _toY = value; }
        }

        /// <summary>
        /// A required nested RpUnitList that starts null; the reader creates one only when tag 8 is
        /// present.
        /// </summary>
        private RpUnitList _unit = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RpUnitList unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Three resource amounts sit at tags 1 to 3, the same coordinate tags 4 to 7 as
    /// ReinforceReportContent follow, and the two player infos come at 8 and 9. Every member is
    /// required.
    /// </summary>
    [Serializable, ProtoContract(Name=@"TransportReportContent")]
    public class TransportReportContent : IExtensible
    {
        public TransportReportContent() : base()
        {

        }
        /// <summary>
        /// Each amount is an unsigned varint, so a zero amount still costs two bytes, the key 0x08
        /// for tag 1 and the value 0x00.
        /// </summary>
        private ulong _food = default(ulong);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"food", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong food
        {
            get { return _food; }
            set { _food = value; }
        }

        private ulong _silver = default(ulong);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong silver
        {
            get { return _silver; }
            set { _silver = value; }
        }

        private ulong _wood = default(ulong);
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong wood
        {
            get { return _wood; }
            set { _wood = value; }
        }

        private uint _fromX = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"fromX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fromX
        {
            get { return _fromX; }
            set { _fromX = value; }
        }

        private uint _fromY = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"fromY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fromY
        {
            get { return _fromY; }
            set { _fromY = value; }
        }

        private uint _toX = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"toX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint toX
        {
            get { return _toX; }
            set { _toX = value; }
        }

        private uint _toY = default(uint);
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"toY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint toY
        {
            get { return _toY; }
            set { _toY = value; }
        }

        /// <summary>
        /// The player infos come after the coordinates here, at tags 8 and 9, whereas
        /// ReinforceReportContent places them at 2 and 3.
        /// </summary>
        private RpPlayerInfo _fromPlayer = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"fromPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RpPlayerInfo fromPlayer
        {
            get { return _fromPlayer; }
            set { _fromPlayer = value; }
        }

        private RpPlayerInfo _toPlayer = null;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"toPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RpPlayerInfo toPlayer
        {
            get { return _toPlayer; }
            set { _toPlayer = value; }
        }
        /// <summary>
        /// Holds fields with undeclared tags so they are preserved across a read and rewrite.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
