/*
 * Request message that creates alliance territory at map cell (x, y), with a type, the owning
 * alliance id, an index, a gold flag and a count. All eight members are required, so each is
 * written even at its default, such as useGold false or count 0. The coordinates are unsigned,
 * while index and count are signed ints.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqCreateAllianceTerritory")]
    public class RqCreateAllianceTerritory : object, IExtensible
    {
        private RqData _rqData;
        private uint _x;
        private uint _y;
        private string _type;
        private string _allianceId;
        private int _index;
        private bool _useGold;
        private int _count;
        private IExtension extensionObject;

        public RqCreateAllianceTerritory() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// x and y are unsigned varints; a cell like (1023, 40) encodes as two bytes and one byte.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"x", DataFormat = DataFormat.TwosComplement)]
        public uint x
        {
            get { return _x; }
            set { _x = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"y", DataFormat = DataFormat.TwosComplement)]
        public uint y
        {
            get { return _y; }
            set { _y = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"allianceId", DataFormat = DataFormat.Default)]
        public string allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }


        /// <summary>
        /// index is a signed int on a plain varint, so -1 costs ten bytes instead of one.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// The bool goes out as a varint 0 or 1.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"useGold", DataFormat = DataFormat.Default)]
        public bool useGold
        {
            get { return _useGold; }
            set { _useGold = value; }
        }


        /// <summary>
        /// count uses the same signed varint encoding as index.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
