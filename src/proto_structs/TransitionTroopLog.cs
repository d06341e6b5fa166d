/*
 * Records one troop transition for an alliance stronghold as a protobuf-net message: when it
 * happened, which player, the kind of transition and the units involved. The player and unit list
 * are nested messages written under tags 2 and 4. Unknown tags are kept in the extension object,
 * so they survive a read followed by a write.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="TransitionTroopLog")]
    public class TransitionTroopLog : IExtensible
    {
        private ulong _createdAt;
        private RpPlayerInfo _playerInfo;
        private AllianceStrongHoldTroopTransitionType _transType;
        private RpUnitList _unitList;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="createdAt", DataFormat=DataFormat.TwosComplement)]
        public ulong createdAt
        {
            get
            {
                return this._createdAt;
            }
            set
            {
                this._createdAt = value;
            }
        }

        /// <summary>
        /// A null playerInfo or unitList equals the DefaultValue of null and is left out of the
        /// bytes, so a reader must allow either to be null.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="playerInfo", DataFormat=DataFormat.Default)]
        public RpPlayerInfo playerInfo
        {
            get
            {
                return this._playerInfo;
            }
            set
            {
                this._playerInfo = value;
            }
        }

        /// <summary>
        /// The enum is written under tag 3 as its underlying number, so both sides must give each
        /// transition type the same number.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="transType", DataFormat=DataFormat.TwosComplement)]
        public AllianceStrongHoldTroopTransitionType transType
        {
            get
            {
                return this._transType;
            }
            set
            {
                this._transType = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="unitList", DataFormat=DataFormat.Default)]
        public RpUnitList unitList
        {
            get
            {
                return this._unitList;
            }
            set
            {
                this._unitList = value;
            }
        }
    }
}
