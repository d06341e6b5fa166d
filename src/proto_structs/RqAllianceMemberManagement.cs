/*
 * Describes one action on one alliance member: the kind of management (type), the target player's
 * id and a title, wrapped with the common RqData block. All four fields are required, so even enum
 * members holding their zero value reach the wire. Unrecognised tags are held in extensionObject
 * for round trips.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqAllianceMemberManagement")]
    public class RqAllianceMemberManagement : IExtensible {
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

        private MemberManagementType _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public MemberManagementType type {
            get {
                return this._type;
            }
            set {
                this._type = value;
            }
        }

        private string _playerId;
        [ProtoMember(3, IsRequired = true, Name = @"playerId", DataFormat = DataFormat.Default)]
        public string playerId {
            get {
                return this._playerId;
            }
            set {
                this._playerId = value;
            }
        }

        private AllianceTitle _title;
        /// <summary>
        /// Field 4 is written on every serialization whatever the type, so callers must set a title
        /// each time; if it is left unset, the enum's zero value goes out.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"title", DataFormat = DataFormat.TwosComplement)]
        public AllianceTitle title {
            get {
                return this._title;
            }
            set {
                this._title = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
