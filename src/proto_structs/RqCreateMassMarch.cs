/*
 * Request message that starts a mass march for a given march team. It carries a duration, a target
 * cell (toX, toY), a start cell (fromX, fromY) and a MarchStartPositionType. All eight members are
 * required and are serialized in tag order 1 to 8. The two coordinate pairs are separate unsigned
 * fields, so swapping a pair's tags would silently swap the points on the receiving side.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqCreateMassMarch")]
    public class RqCreateMassMarch : object, IExtensible
    {
        private RqData _rqData;
        private uint _duration;
        private string _marchTeamId;
        private uint _toX;
        private uint _toY;
        private uint _fromX;
        private uint _fromY;
        private MarchStartPositionType _positionType;
        private IExtension extensionObject;

        public RqCreateMassMarch() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// The message fixes no unit for duration; it is just an unsigned varint.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"duration", DataFormat = DataFormat.TwosComplement)]
        public uint duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"marchTeamId", DataFormat = DataFormat.Default)]
        public string marchTeamId
        {
            get { return _marchTeamId; }
            set { _marchTeamId = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"toX", DataFormat = DataFormat.TwosComplement)]
        public uint toX
        {
            get { return _toX; }
            set { _toX = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"toY", DataFormat = DataFormat.TwosComplement)]
        public uint toY
        {
            get { return _toY; }
            set { _toY = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"fromX", DataFormat = DataFormat.TwosComplement)]
        public uint fromX
        {
            get { return _fromX; }
            set { _fromX = value; }
        }

        [ProtoMember(7, IsRequired = true, Name = @"fromY", DataFormat = DataFormat.TwosComplement)]
        public uint fromY
        {
            get { return _fromY; }
            set { _fromY = value; }
        }

        /// <summary>
        /// The enum goes on the wire as the varint of its underlying integer value, so renumbering
        /// MarchStartPositionType members changes what peers read.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"positionType", DataFormat = DataFormat.TwosComplement)]
        public MarchStartPositionType positionType
        {
            get { return _positionType; }
            set { _positionType = value; }
        }
        /// <summary>
        /// Unknown fields land in extensionObject and are written back on re-serialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
