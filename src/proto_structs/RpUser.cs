/*
 * Wraps an optional rpData message and an optional User message as fields 1 and 2. Field numbers
 * not declared here are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpUser")]
    public class RpUser : IExtensible
    {
        private RpData _rpData;
        private User _user;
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

        /// <summary>
        /// The DefaultValue of null means a null user is left off the wire. A payload without field
        /// 2 leaves this property null, so callers must check it.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="user", DataFormat=DataFormat.Default)]
        public User user
        {
            get
            {
                return this._user;
            }
            set
            {
                this._user = value;
            }
        }
    }
}
