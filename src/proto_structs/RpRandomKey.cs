/*
 * protobuf-net contract with an optional RpData at tag 1, a string key at tag 2 and a signed
 * 64-bit nanoseconds value at tag 3. A zero clock equals its default and is not written, so a
 * reply without tag 3 decodes to 0.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// Reply to H_GET_CLIENT_RANDOM_KEY: the session's random key and the server clock in nanoseconds.
    /// </summary>
    [Serializable, ProtoContract(Name="RpRandomKey")]
    public class RpRandomKey : IExtensible
    {
        private RpData _rpData;
        private string _key = "";
        private long _nanoSecs;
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="key", DataFormat=DataFormat.Default)]
        public string key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }

        /// <summary>
        /// A long holds about 292 years of nanoseconds. Converting to milliseconds divides by
        /// 1,000,000, so 1,500,000,000 ns is 1,500 ms.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="nanoSecs", DataFormat=DataFormat.TwosComplement)]
        public long nanoSecs
        {
            get
            {
                return this._nanoSecs;
            }
            set
            {
                this._nanoSecs = value;
            }
        }
    }
}
