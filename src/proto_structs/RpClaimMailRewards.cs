/*
 * Describes the reply to a mail claim as a protobuf-net message: an optional RpData block, the
 * rewards handed out, the requested operation and its result. Nested Reward and RpData objects are
 * serialized in place as length-prefixed blocks, and fields the class does not declare are held in
 * the extension object.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpClaimMailRewards")]
    public class RpClaimMailRewards : IExtensible
    {
        private proto_structs.RpData _rpData;
        /// <summary>
        /// Readonly and created up front, so the list is never null; deserializing appends each
        /// repeated Reward to this list rather than assigning a new one.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.Reward> _rewards = new global::System.Collections.Generic.List<proto_structs.Reward>();
        private proto_structs.MailOperation _optionType;
        private proto_structs.ClaimMailAttachmentsResult _claimResult;
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }
        [global::ProtoBuf.ProtoMember(2, Name = @"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.Reward> rewards
        {
            get { return _rewards; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"optionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.MailOperation optionType
        {
            get { return _optionType; }
            set { _optionType = value; }
        }
        /// <summary>
        /// Required, so claimResult is written even when it holds the enum's zero value; enums go
        /// on the wire as varints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"claimResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.ClaimMailAttachmentsResult claimResult
        {
            get { return _claimResult; }
            set { _claimResult = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
