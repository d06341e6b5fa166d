/*
 * Protobuf-net message with an optional RpData (tag 1), an id string (tag 2), an isDelete flag
 * (tag 3) and an optional AllianceTerritory sub-message terr (tag 4). Each field is written only
 * when it differs from its default.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpAllianceTerritoryInfo")]
    public class RpAllianceTerritoryInfo : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The field starts as empty rather than null, so id is non-null even when tag 2 is absent.
        /// </summary>
        private string _id = "";
        private bool _isDelete;
        private AllianceTerritory _terr;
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
        /// Sent as varint 1 when true. False is the default and is omitted.
        /// </summary>
        [DefaultValue(false), ProtoMember(3, IsRequired=false, Name="isDelete", DataFormat=DataFormat.TwosComplement)]
        public bool isDelete
        {
            get
            {
                return this._isDelete;
            }
            set
            {
                this._isDelete = value;
            }
        }

        /// <summary>
        /// terr defaults to null, so it may be null after deserialization and is not written when
        /// null. Check it before reading its members.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="terr", DataFormat=DataFormat.Default)]
        public AllianceTerritory terr
        {
            get
            {
                return this._terr;
            }
            set
            {
                this._terr = value;
            }
        }
    }
}
