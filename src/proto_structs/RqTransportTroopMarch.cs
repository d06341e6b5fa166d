/*
 * Request to move troops between two map cells. Tags 2 to 5 hold the from and to coordinates as
 * unsigned varints. Tags 6 to 9 hold one nested Unit message per troop kind. Each Unit starts null
 * and a null member is not written, so only the kinds a caller fills in reach the wire.
 * Coordinates of 0 are defaults and are skipped as well, so they read back as 0.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqTransportTroopMarch")]
    public class RqTransportTroopMarch : IExtensible
    {
        private RqData _rqData;
        /// <summary>
        /// Start cell of the march; fields start at 0 like any uint.
        /// </summary>
        private uint _fromX;
        private uint _fromY;
        /// <summary>
        /// Target cell; set separately from the start, with no check here that the two differ.
        /// </summary>
        private uint _toX;
        private uint _toY;
        private Unit _infantry;
        private Unit _pikeman;
        private Unit _cavalry;
        private Unit _archer;
        /// <summary>
        /// Holds fields from the wire that this class has no member for, so they can be written
        /// back out again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="rqData", DataFormat=DataFormat.Default)]
        public RqData rqData
        {
            get
            {
                return this._rqData;
            }
            set
            {
                this._rqData = value;
            }
        }

        /// <summary>
        /// A start of (0, 0) writes neither tag 2 nor tag 3. A start of (0, 7) writes only tag 3
        /// with value 7.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="fromX", DataFormat=DataFormat.TwosComplement)]
        public uint fromX
        {
            get
            {
                return this._fromX;
            }
            set
            {
                this._fromX = value;
            }
        }

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="fromY", DataFormat=DataFormat.TwosComplement)]
        public uint fromY
        {
            get
            {
                return this._fromY;
            }
            set
            {
                this._fromY = value;
            }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="toX", DataFormat=DataFormat.TwosComplement)]
        public uint toX
        {
            get
            {
                return this._toX;
            }
            set
            {
                this._toX = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="toY", DataFormat=DataFormat.TwosComplement)]
        public uint toY
        {
            get
            {
                return this._toY;
            }
            set
            {
                this._toY = value;
            }
        }

        /// <summary>
        /// The DefaultValue of null marks absence. A null infantry is skipped when writing and
        /// stays null after reading a message without tag 6.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(6, IsRequired=false, Name="infantry", DataFormat=DataFormat.Default)]
        public Unit infantry
        {
            get
            {
                return this._infantry;
            }
            set
            {
                this._infantry = value;
            }
        }

        /// <summary>
        /// Same rule as infantry: when null, tag 7 is not sent and the property stays null after
        /// reading.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(7, IsRequired=false, Name="pikeman", DataFormat=DataFormat.Default)]
        public Unit pikeman
        {
            get
            {
                return this._pikeman;
            }
            set
            {
                this._pikeman = value;
            }
        }

        /// <summary>
        /// Tag 8 follows the same null-means-absent rule.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(8, IsRequired=false, Name="cavalry", DataFormat=DataFormat.Default)]
        public Unit cavalry
        {
            get
            {
                return this._cavalry;
            }
            set
            {
                this._cavalry = value;
            }
        }

        /// <summary>
        /// Tag 9 follows the same null-means-absent rule; all four troop kinds may be null at once.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(9, IsRequired=false, Name="archer", DataFormat=DataFormat.Default)]
        public Unit archer
        {
            get
            {
                return this._archer;
            }
            set
            {
                this._archer = value;
            }
        }
    }
}
