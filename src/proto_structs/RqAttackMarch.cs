/*
 * Holds a march from one map tile to another: target and origin coordinates, the marching team's
 * id, a siege count and the start position type, alongside the common RqData block. Every field is
 * required, so coordinates of 0 still reach the wire. The target pair uses tags 2 and 3, and the
 * origin pair uses 4 and 5. Unknown fields are kept in extensionObject.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqAttackMarch")]
    public class RqAttackMarch : IExtensible {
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

        private uint _toX;
        /// <summary>
        /// Unsigned varint: toX 150 encodes as key 0x10 then 0x96 0x01.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"toX", DataFormat = DataFormat.TwosComplement)]
        public uint toX {
            get {
                return this._toX;
            }
            set {
                this._toX = value;
            }
        }

        private uint _toY;
        [ProtoMember(3, IsRequired = true, Name = @"toY", DataFormat = DataFormat.TwosComplement)]
        public uint toY {
            get {
                return this._toY;
            }
            set {
                this._toY = value;
            }
        }

        private uint _fromX;
        /// <summary>
        /// fromX and fromY follow toX and toY in tag numbering. The receiver tells origin from
        /// target only by these tags, so swapping the tags would swap the two points.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"fromX", DataFormat = DataFormat.TwosComplement)]
        public uint fromX {
            get {
                return this._fromX;
            }
            set {
                this._fromX = value;
            }
        }

        private uint _fromY;
        [ProtoMember(5, IsRequired = true, Name = @"fromY", DataFormat = DataFormat.TwosComplement)]
        public uint fromY {
            get {
                return this._fromY;
            }
            set {
                this._fromY = value;
            }
        }

        private string _marchTeamId;
        [ProtoMember(6, IsRequired = true, Name = @"marchTeamId", DataFormat = DataFormat.Default)]
        public string marchTeamId {
            get {
                return this._marchTeamId;
            }
            set {
                this._marchTeamId = value;
            }
        }

        private ulong _siegeCount;
        /// <summary>
        /// siegeCount is a 64-bit varint and takes one to ten bytes depending on its size.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"siegeCount", DataFormat = DataFormat.TwosComplement)]
        public ulong siegeCount {
            get {
                return this._siegeCount;
            }
            set {
                this._siegeCount = value;
            }
        }

        private MarchStartPositionType _positionType;
        /// <summary>
        /// The enum goes out as its integer value under field 8. An unset positionType sends the
        /// enum's zero value.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"positionType", DataFormat = DataFormat.TwosComplement)]
        public MarchStartPositionType positionType {
            get {
                return this._positionType;
            }
            set {
                this._positionType = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
