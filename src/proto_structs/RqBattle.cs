/*
 * Describes a battle request by battleId, map coordinates x and y, and teamId, all optional, plus
 * the required RqData block. protobuf-net omits each optional field while it holds its declared
 * default, so a message can carry any subset of them. Unknown fields go to extensionObject.
 */
namespace proto_structs {
    using System;
    using System.ComponentModel;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqBattle")]
    public class RqBattle : IExtensible {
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

        /// <summary>
        /// string.Empty keeps the property non-null when field 2 is absent, and it matches the ""
        /// default, which stops the field from being written.
        /// </summary>
        private string _battleId = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = @"battleId", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string battleId {
            get {
                return this._battleId;
            }
            set {
                this._battleId = value;
            }
        }

        private uint _x;
        /// <summary>
        /// The default is 0 and the field is optional, so a coordinate of 0 is never written. A
        /// receiver cannot tell x = 0 from x absent; both read back as 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"x", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint x {
            get {
                return this._x;
            }
            set {
                this._x = value;
            }
        }

        private uint _y;
        [ProtoMember(4, IsRequired = false, Name = @"y", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint y {
            get {
                return this._y;
            }
            set {
                this._y = value;
            }
        }

        private string _teamId = string.Empty;
        [ProtoMember(5, IsRequired = false, Name = @"teamId", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string teamId {
            get {
                return this._teamId;
            }
            set {
                this._teamId = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
