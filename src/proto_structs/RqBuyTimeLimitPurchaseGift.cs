/*
 * Sends a required rqData message with an optional id string and an optional level number, as
 * fields 1 to 3. The two optional fields carry defaults of "" and 0, so unset values are left off
 * the wire.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// Buys the gift of one level of the time-limit purchase activity id.
    /// </summary>
    [Serializable, ProtoContract(Name="RqBuyTimeLimitPurchaseGift")]
    public class RqBuyTimeLimitPurchaseGift : IExtensible
    {
        private RqData _rqData;
        /// <summary>
        /// Starts as "" to match its DefaultValue. It is written only when non-empty, and it reads
        /// back as "" when field 2 is absent.
        /// </summary>
        private string _id = "";
        private uint _level;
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="id", DataFormat=DataFormat.Default)]
        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Level 0 equals the default and is dropped, so level 0 and an unset level read back the
        /// same. Level 5 costs one varint byte after the tag.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
        public uint level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }
    }
}
