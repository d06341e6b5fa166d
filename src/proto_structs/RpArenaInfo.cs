/*
 * Protobuf-net message with arena standing: an RpData block, Rank and Score as ints, UpdatedAt and
 * LastFightAt as signed longs, and a repeated list of ArenaOpponent entries, as fields 1 to 6.
 * Numeric members equal to zero are left out when written and come back as zero when read, so a
 * zero Rank and a missing Rank look the same.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpArenaInfo")]
    public class RpArenaInfo : IExtensible
    {
        private RpData _rpData;
        private int _Rank;
        private int _Score;
        private long _UpdatedAt;
        private long _LastFightAt;
        /// <summary>
        /// Never null. Decoding appends each opponent to this instance, and reusing an object for a
        /// second decode keeps the earlier entries as well.
        /// </summary>
        private readonly List<ArenaOpponent> _opponents = new List<ArenaOpponent>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="rpData", DataFormat=DataFormat.Default)]
        public RpData rpData
        {
            get
            {
                return this._rpData;
            }
            set
            {
                this._rpData = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="Rank", DataFormat=DataFormat.TwosComplement)]
        public int Rank
        {
            get
            {
                return this._Rank;
            }
            set
            {
                this._Rank = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="Score", DataFormat=DataFormat.TwosComplement)]
        public int Score
        {
            get
            {
                return this._Score;
            }
            set
            {
                this._Score = value;
            }
        }

        /// <summary>
        /// The class imposes no unit or range on UpdatedAt and LastFightAt; it only stores the
        /// number and encodes it as a plain varint.
        /// </summary>
        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="UpdatedAt", DataFormat=DataFormat.TwosComplement)]
        public long UpdatedAt
        {
            get
            {
                return this._UpdatedAt;
            }
            set
            {
                this._UpdatedAt = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="LastFightAt", DataFormat=DataFormat.TwosComplement)]
        public long LastFightAt
        {
            get
            {
                return this._LastFightAt;
            }
            set
            {
                this._LastFightAt = value;
            }
        }

        [ProtoMember(6, Name="opponents", DataFormat=DataFormat.Default)]
        public List<ArenaOpponent> opponents
        {
            get
            {
                return this._opponents;
            }
        }
    }
}
