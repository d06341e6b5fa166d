/*
 * A protobuf-net message with three strings (id, name, icon), an unsigned level, a CampType and an
 * unsigned 64-bit login stamp under tags 1 to 6. protobuf-net fills the public properties by tag
 * number, so renaming a property leaves the wire format unchanged while changing a tag number
 * breaks it. Unknown fields are held in the extension object and written back on the next
 * serialize.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// One of the user's players in a realm, as the realm list shows it.
    /// </summary>
    [Serializable, ProtoContract(Name="PlayerInRealm")]
    public class PlayerInRealm : IExtensible
    {
        private string _playerId = "";
        private string _playerName = "";
        private string _playerIcon = "";
        private uint _playerLevel;
        private CampType _camp;
        private ulong _lastLoginAt;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="playerId", DataFormat=DataFormat.Default)]
        public string playerId
        {
            get
            {
                return this._playerId;
            }
            set
            {
                this._playerId = value;
            }
        }

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="playerName", DataFormat=DataFormat.Default)]
        public string playerName
        {
            get
            {
                return this._playerName;
            }
            set
            {
                this._playerName = value;
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="playerIcon", DataFormat=DataFormat.Default)]
        public string playerIcon
        {
            get
            {
                return this._playerIcon;
            }
            set
            {
                this._playerIcon = value;
            }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="playerLevel", DataFormat=DataFormat.TwosComplement)]
        public uint playerLevel
        {
            get
            {
                return this._playerLevel;
            }
            set
            {
                this._playerLevel = value;
            }
        }

        /// <summary>
        /// camp is sent as the CampType's integer, 0 to 4 for the declared members; a new instance
        /// starts at 0, CAMP_TYPE_N, because no DefaultValue or initializer sets another.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
        public CampType camp
        {
            get
            {
                return this._camp;
            }
            set
            {
                this._camp = value;
            }
        }

        /// <summary>
        /// lastLoginAt starts at zero and is left off the wire while zero, so a reader cannot tell
        /// an unset stamp from a stored zero.
        /// </summary>
        [DefaultValue(0L), ProtoMember(6, IsRequired=false, Name="lastLoginAt", DataFormat=DataFormat.TwosComplement)]
        public ulong lastLoginAt
        {
            get
            {
                return this._lastLoginAt;
            }
            set
            {
                this._lastLoginAt = value;
            }
        }
    }
}
