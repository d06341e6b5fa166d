/*
 * Protocol-buffer message linking a donateScore count to a player's id and name, read and written
 * by protobuf-net through the ProtoMember tags. The score comes first as tag 1, and the tags, not
 * the property names, decide how the peer reads each value.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceDonateScore")]
    public class AllianceDonateScore : IExtensible
    {
        private uint _donateScore;
        private string _playerId = "";
        private string _playerName = "";
        /// <summary>
        /// Keeps any incoming fields that have no matching member, so re-serializing this object
        /// does not drop them. GetExtensionObject creates it lazily.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="donateScore", DataFormat=DataFormat.TwosComplement)]
        public uint donateScore
        {
            get
            {
                return this._donateScore;
            }
            set
            {
                this._donateScore = value;
            }
        }

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="playerId", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="playerName", DataFormat=DataFormat.Default)]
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
    }
}
