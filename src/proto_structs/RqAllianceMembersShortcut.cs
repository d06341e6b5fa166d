/*
 * Wraps only the common RqData block as required field 1, written length-delimited under key 0x0A.
 * Any extra fields a peer sends are kept in extensionObject rather than dropped, so they survive
 * reserialization.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqAllianceMembersShortcut")]
    public class RqAllianceMembersShortcut : IExtensible {
        private RqData _rqData;
        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData {
            get {
                return this._rqData;
            }
            set {
                this._rqData = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
