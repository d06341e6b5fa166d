/*
 * Combines a required rqData message, an ApplicationManagementType value and a repeated playerIds
 * list of strings as fields 1 to 3. Unknown field numbers are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqAllianceApplicationManagement")]
    public class RqAllianceApplicationManagement : IExtensible
    {
        private RqData _rqData;
        private ApplicationManagementType _type;
        /// <summary>
        /// Never null, and filled only through Add on the list the getter returns. Each id becomes
        /// one field-3 record, so order and duplicates are kept.
        /// </summary>
        private readonly List<string> _playerIds = new List<string>();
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
        /// The enum is sent as its integer value in a varint. Unlike the optional string and number
        /// fields in this group, it declares no DefaultValue.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public ApplicationManagementType type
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

        [ProtoMember(3, Name="playerIds", DataFormat=DataFormat.Default)]
        public List<string> playerIds
        {
            get
            {
                return this._playerIds;
            }
        }
    }
}
