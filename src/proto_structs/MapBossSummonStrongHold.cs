/*
 * Places an alliance's summoned boss on the map as a protobuf-net message: alliance id, boss id, x
 * and y, a creation time value, the alliance flag and tag, and a numeric monster id. All eight
 * fields are required and written on every serialization. The class only holds the values and does
 * no checks of its own.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "MapBossSummonStrongHold")]
    public partial class MapBossSummonStrongHold : IExtensible
    {
        #region Standard Class Members
        /// <summary>
        /// Null until the library or a caller asks for it.
        /// </summary>
        private IExtension extensionObject;

        public MapBossSummonStrongHold()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private string _allianceId;
        private string _bossId;
        private uint _x;
        private uint _y;
        private long _createAt;
        private string _allianceFlag;
        private string _allianceTag;
        private uint _monsterId;
        #endregion User Member Field

        #region User Member Property
        [ProtoMember(1, IsRequired = true, Name = "allianceId", DataFormat = DataFormat.Default)]
        public string allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = "bossId", DataFormat = DataFormat.Default)]
        public string bossId
        {
            get { return _bossId; }
            set { _bossId = value; }
        }

        /// <summary>
        /// x and y are unsigned, so only non-negative coordinates fit; as varints, a value below
        /// 128 takes one byte.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "x", DataFormat = DataFormat.TwosComplement)]
        public uint x
        {
            get { return _x; }
            set { _x = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = "y", DataFormat = DataFormat.TwosComplement)]
        public uint y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// createAt is a signed long written as a plain varint, so a negative value takes ten
        /// bytes.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = "createAt", DataFormat = DataFormat.TwosComplement)]
        public long createAt
        {
            get { return _createAt; }
            set { _createAt = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = "allianceFlag", DataFormat = DataFormat.Default)]
        public string allianceFlag
        {
            get { return _allianceFlag; }
            set { _allianceFlag = value; }
        }

        [ProtoMember(7, IsRequired = true, Name = "allianceTag", DataFormat = DataFormat.Default)]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        /// <summary>
        /// monsterId is a uint here, while BossSummonStrongHold carries its monsterId as a string,
        /// so the two types do not store it the same way.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = "monsterId", DataFormat = DataFormat.TwosComplement)]
        public uint monsterId
        {
            get { return _monsterId; }
            set { _monsterId = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
