/*
 * Protobuf-net message with an RpData block, an IdleRewardType value typ, four unsigned 64-bit
 * amounts named food, silver, wood and generalexp, and a repeated list of Reward entries, as
 * fields 1 to 7. The four amounts default to zero and are skipped when zero. The rewards list is
 * created with the object and filled in place during decoding.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpIdleRewardList")]
    public class RpIdleRewardList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The enum is sent as its underlying number in TwosComplement varint form. Unlike the
        /// ulong fields below, it carries no DefaultValue attribute.
        /// </summary>
        private IdleRewardType _typ;
        private ulong _food;
        private ulong _silver;
        private ulong _wood;
        private ulong _generalexp;
        private readonly List<Reward> _rewards = new List<Reward>();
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

        [ProtoMember(2, IsRequired=false, Name="typ", DataFormat=DataFormat.TwosComplement)]
        public IdleRewardType typ
        {
            get
            {
                return this._typ;
            }
            set
            {
                this._typ = value;
            }
        }

        /// <summary>
        /// food, silver, wood and generalexp are independent fields 3 to 6. The class does not
        /// total them or relate them to the rewards list.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="food", DataFormat=DataFormat.TwosComplement)]
        public ulong food
        {
            get
            {
                return this._food;
            }
            set
            {
                this._food = value;
            }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="silver", DataFormat=DataFormat.TwosComplement)]
        public ulong silver
        {
            get
            {
                return this._silver;
            }
            set
            {
                this._silver = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="wood", DataFormat=DataFormat.TwosComplement)]
        public ulong wood
        {
            get
            {
                return this._wood;
            }
            set
            {
                this._wood = value;
            }
        }

        [DefaultValue(0L), ProtoMember(6, IsRequired=false, Name="generalexp", DataFormat=DataFormat.TwosComplement)]
        public ulong generalexp
        {
            get
            {
                return this._generalexp;
            }
            set
            {
                this._generalexp = value;
            }
        }

        /// <summary>
        /// Getter-only: protobuf-net calls Add on this list for each Reward it reads, so the list
        /// must exist before decoding starts, which the field initializer guarantees.
        /// </summary>
        [ProtoMember(7, Name="rewards", DataFormat=DataFormat.Default)]
        public List<Reward> rewards
        {
            get
            {
                return this._rewards;
            }
        }
    }
}
