/*
 * Protocol-buffer message describing one player: id, name and icon strings, a level, a ulong
 * power, an AllianceTitle, uint x and y coordinates and a ulong lastActiveAt. protobuf-net maps
 * them from ProtoMember tags 1 through 9. Each property passes straight through to its field, so
 * the object keeps whatever values the stream or the caller supplied, with no range checks.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceMember")]
    public class AllianceMember : IExtensible
    {
        /// <summary>
        /// The string fields start as "" to match DefaultValue(""). An object read from a stream
        /// that omits them holds empty strings, not null.
        /// </summary>
        private string _playerId = "";
        private string _playerName = "";
        private string _playerIcon = "";
        private uint _playerLevel;
        private ulong _power;
        private AllianceTitle _title;
        private uint _x;
        private uint _y;
        private ulong _lastActiveAt;
        /// <summary>
        /// Collects incoming fields with no matching member so protobuf-net can write them back on
        /// re-serialization. GetExtensionObject creates it lazily when createIfMissing is true.
        /// </summary>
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

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="power", DataFormat=DataFormat.TwosComplement)]
        public ulong power
        {
            get
            {
                return this._power;
            }
            set
            {
                this._power = value;
            }
        }

        /// <summary>
        /// title carries no DefaultValue, unlike its neighbours. When it is absent from the stream,
        /// it stays at the zero value of AllianceTitle.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="title", DataFormat=DataFormat.TwosComplement)]
        public AllianceTitle title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }

        /// <summary>
        /// x and y are unsigned varints at tags 7 and 8. A coordinate of 0 equals the default and
        /// is not written, so a point at (0, 5) sends only the y field.
        /// </summary>
        [DefaultValue(0L), ProtoMember(7, IsRequired=false, Name="x", DataFormat=DataFormat.TwosComplement)]
        public uint x
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
            }
        }

        [DefaultValue(0L), ProtoMember(8, IsRequired=false, Name="y", DataFormat=DataFormat.TwosComplement)]
        public uint y
        {
            get
            {
                return this._y;
            }
            set
            {
                this._y = value;
            }
        }

        [DefaultValue(0L), ProtoMember(9, IsRequired=false, Name="lastActiveAt", DataFormat=DataFormat.TwosComplement)]
        public ulong lastActiveAt
        {
            get
            {
                return this._lastActiveAt;
            }
            set
            {
                this._lastActiveAt = value;
            }
        }
    }
}
