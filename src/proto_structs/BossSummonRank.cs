/*
 * Carries one player's row in a boss ranking as a protobuf-net message: rank position, player id,
 * display name, icon, dps and level. Every field is required and written on each serialization.
 * The class does no ordering or validation, so rank values come out exactly as set by whoever
 * fills the object.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "BossSummonRank")]
    public partial class BossSummonRank : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public BossSummonRank()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private uint _rank;
        private string _playerId;
        private string _name;
        private string _playerIcon;
        private uint _dps;
        private uint _playerLevel;
        #endregion User Member Field

        #region User Member Property
        /// <summary>
        /// Field numbers 1 to 6 identify the values on the wire and the Name strings do not, so
        /// renaming a property is harmless but renumbering breaks other readers.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "rank", DataFormat = DataFormat.TwosComplement)]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = "playerId", DataFormat = DataFormat.Default)]
        public string playerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = "playerIcon", DataFormat = DataFormat.Default)]
        public string playerIcon
        {
            get { return _playerIcon; }
            set { _playerIcon = value; }
        }

        /// <summary>
        /// dps is a uint, so nothing above 4294967295 can be held here; values are stored and sent
        /// as given, with no clamping.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = "dps", DataFormat = DataFormat.TwosComplement)]
        public uint dps
        {
            get { return _dps; }
            set { _dps = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = "playerLevel", DataFormat = DataFormat.TwosComplement)]
        public uint playerLevel
        {
            get { return _playerLevel; }
            set { _playerLevel = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
