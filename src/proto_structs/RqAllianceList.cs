/*
 * Holds a required rqData message and three optional fields numbered 2 to 4: an AllianceListType,
 * a page number and a searchTag string. protobuf-net drives serialization from the ProtoMember
 * attributes, and unknown fields go to extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqAllianceList")]
    public class RqAllianceList : IExtensible
    {
        private RqData _rqData;
        private AllianceListType _type;
        private uint _page;
        /// <summary>
        /// Starts as "", the declared default. A request with no search text therefore sends no
        /// field 4, and it reads back as "" rather than null.
        /// </summary>
        private string _searchTag = "";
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

        [ProtoMember(2, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public AllianceListType type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        /// <summary>
        /// Page 0 matches the default and is omitted. Page 3 takes one byte and page 200 takes two,
        /// since each varint byte carries seven bits.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="page", DataFormat=DataFormat.TwosComplement)]
        public uint page
        {
            get
            {
                return this._page;
            }
            set
            {
                this._page = value;
            }
        }

        [DefaultValue(""), ProtoMember(4, IsRequired=false, Name="searchTag", DataFormat=DataFormat.Default)]
        public string searchTag
        {
            get
            {
                return this._searchTag;
            }
            set
            {
                this._searchTag = value;
            }
        }
    }
}
